#region Using Directives
using System;
using System.Collections;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.ControlLib.Timeline.Data.DataSetHelpers;
using TalraBex.ControlLib.Timeline.Grids;
using TalraBex.ControlLib.Timeline.Styles;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Pagination;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;
using TimelineLayout = TalraBex.Constants.Settings.PageLayout.MainTimeline;
#endregion

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// The timeline views' control: hosts the schedule chart, builds its rows and items from the
	/// control item assignments, passes the mouse and keys to the input helper and turns the
	/// chart's changes into control events for the page.
	/// </summary>
	public class MainTimeline : TalraBexComplexControlBase
	{
		#region Members
		/// <summary>
		/// The schedule chart showing the rows and items.
		/// </summary>
		protected TalraBexTimeline mTimeline;

		/// <summary>
		/// The chart's data: rows, activities and reservations.
		/// </summary>
		protected TimelineDataSet mILOGDataSet;

		/// <summary>
		/// Builds the rows and items into the data set for the current timeline mode.
		/// </summary>
		protected DataSetHelperBase mDataSetHelper;

		/// <summary>
		/// Handles clicks, drags, resizes and edits on the chart's sheet.
		/// </summary>
		protected TimelineInputHelper mInputHelper;

		/// <summary>
		/// Where the chart sits in this control and how big it is.
		/// </summary>
		protected Point mTimelineLocation = new Point(0, 0);
		protected Size mTimelineSize = new Size(0, 0);

		/// <summary>
		/// The chart's changes made while the input helper updates the data set.
		/// </summary>
		protected ILOGEventCache mEventCache = new ILOGEventCache();

		protected eTimelineViewMode mTimelineMode;

		private ILOGRowFilter mRowFilter;
		private Legend.Legend mLegend;
		private bool mDataUpdateInProgress = false;

		private static IProjectDataObjectBaseRO mItemToEdit = null;
		private static IProjectDataObjectBaseRO[] mItemsToSelect = null;
		#endregion

		#region Constructor
		/// <summary>
		/// The schedule chart meets the component licence check when it is built here.
		/// </summary>
		public MainTimeline(TimelineInputHelper.AssignEvent xiAssignEvent, FormatDialogueDisplay xiDialogueDisplay) : base(xiDialogueDisplay)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.MainTimeline()");

			mTimeline = new TalraBexTimeline();
			// Only the sheet shows: the rows carry their own labels.
			mTimeline.SplitterPosition = 0;
			mILOGDataSet = CreateNewDataSet();
			mTimeline.GanttModel = mILOGDataSet;

			mInputHelper = new TimelineInputHelper(xiAssignEvent, PageNumber);
			mInputHelper.OnDataUpdateStarting += new TimelineInputHelper.DataUpdateStarting(ClickHandler_OnDataUpdateStarting);
			mInputHelper.OnDataUpdateComplete += new TimelineInputHelper.DataUpdateComplete(ClickHandler_OnDataUpdateComplete);
			mInputHelper.OnSelectedItemChanged += new TimelineInputHelper.SelectedItemChanged(SelectedItemChangedHandler);

			ScheduleSheet lSheet = mTimeline.GanttSheet;
			lSheet.MouseDown += new MouseEventHandler(Sheet_MouseDown);
			lSheet.MouseMove += new MouseEventHandler(Sheet_MouseMove);
			lSheet.MouseUp += new MouseEventHandler(Sheet_MouseUp);
			lSheet.KeyDown += new KeyEventHandler(Sheet_KeyDown);
			lSheet.Paint += new PaintEventHandler(Sheet_Paint);
			lSheet.AllowDrop = true;
			lSheet.DragOver += new DragEventHandler(Sheet_DragOver);
			lSheet.DragDrop += new DragEventHandler(Sheet_DragDrop);

			mILOGDataSet.ReservationsChanged += new ReservationsChangeEventHandler(this.TimelineItems_Changed);
			mILOGDataSet.ResourcesChanged += new ResourcesChangeEventHandler(this.TimelineRows_Changed);
			mILOGDataSet.ActivitiesChanged += new ActivitiesChangeEventHandler(this.TimelineDataItems_Changed);

			this.Controls.Add(mTimeline);

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.MainTimeline()");
		}
		#endregion

		#region Data set
		/// <summary>
		/// Builds the data set the chart shows.
		/// </summary>
		protected virtual TimelineDataSet CreateNewDataSet()
		{
			Trace.Write(eTraceLevel.low, "Entry:  MainTimeline.CreateNewDataSet()");
			Trace.Write(eTraceLevel.low, "Exit:  MainTimeline.CreateNewDataSet()");
			return new TimelineDataSet();
		}

		/// <summary>
		/// The filter showing the rows of this control's page.
		/// </summary>
		protected virtual ILOGRowFilter RowFilter
		{
			get
			{
				TimelineControlState lState = mControlState as TimelineControlState;
				if (mRowFilter == null)
				{
					mRowFilter = new ILOGRowFilter(PageNumber, (lState != null) ? lState.ShowProjectProcess : eShowProjectProcess.FirstPageOnly);
				}
				return mRowFilter;
			}
			set
			{
				mRowFilter = value;
			}
		}

		/// <summary>
		/// Creates the data set helper for the current timeline mode: interlaced meetings and
		/// milestones, interlaced text, or the standard rows.
		/// </summary>
		protected virtual void CreateDataSetHelper()
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.CreateDataSetHelper()");

			TimelineControlState lState = (TimelineControlState)this.mControlState;
			eTimelineViewMode lViewMode = lState.TimelineMode & eTimelineViewMode.InterlacedOptions;

			if ((lState.TimelineMode & eTimelineViewMode.Interlaced) != 0)
			{
				if (lViewMode == eTimelineViewMode.MeetingsMilestones || lViewMode == eTimelineViewMode.Meetings || lViewMode == eTimelineViewMode.Milestones)
				{
					mDataSetHelper = new InterlacedEventsDataSetHelper(mILOGDataSet);
				}
				else
				{
					mDataSetHelper = new InterlacedTextDataSetHelper(mILOGDataSet);
				}
			}
			else
			{
				mDataSetHelper = new StandardDataSetHelper(mILOGDataSet);
			}
			mDataSetHelper.StoreControlState(lState);
			mInputHelper.DataSetHelper = mDataSetHelper;

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.CreateDataSetHelper()");
		}

		/// <summary>
		/// Fills the data set with a row section for each timeline row assignment of this page:
		/// the project process section, or an activity group row with its gutter.
		/// </summary>
		protected virtual void CreateILOGDataSet(FilterableCollection xiData)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.CreateILOGDataSet");

			mILOGDataSet.ReservationsChanged -= new ReservationsChangeEventHandler(this.TimelineItems_Changed);
			mILOGDataSet.ResourcesChanged -= new ResourcesChangeEventHandler(this.TimelineRows_Changed);
			mILOGDataSet.ActivitiesChanged -= new ActivitiesChangeEventHandler(this.TimelineDataItems_Changed);

			mILOGDataSet.Clear();
			mDataSetHelper.StoreControlState((TimelineControlState)this.mControlState);
			mILOGDataSet.DataSetHelper = mDataSetHelper;

			bool lFirstAGRow = true;
			foreach (ControlItemAssignment lAssignment in xiData)
			{
				TimelineControlItemAssignment lCIA = lAssignment as TimelineControlItemAssignment;
				ITimelineRowRO lRow = (lCIA != null) ? lCIA.DataItem as ITimelineRowRO : null;
				if (lRow == null)
				{
					continue;
				}
				if (lRow.Type == eTimelineRowType.ProjectProcessRow)
				{
					mDataSetHelper.CreateProjectProcessSection(lRow, lCIA, lCIA.PageNumber);
				}
				else
				{
					mDataSetHelper.CreateActivityGroupRow(lCIA, lCIA.RowHeightRatio, lFirstAGRow, lCIA.PageNumber);
					lFirstAGRow = false;
				}
			}

			mILOGDataSet.ReservationsChanged += new ReservationsChangeEventHandler(this.TimelineItems_Changed);
			mILOGDataSet.ResourcesChanged += new ResourcesChangeEventHandler(this.TimelineRows_Changed);
			mILOGDataSet.ActivitiesChanged += new ActivitiesChangeEventHandler(this.TimelineDataItems_Changed);

			Trace.Write(eTraceLevel.low, "Exit:  MainTimeline.CreateILOGDataSet");
		}

		/// <summary>
		/// Rebuilds the chart from the control item assignments of this page.
		/// </summary>
		public override void BindData(FilterableCollection xiData)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.BindData()");

			if (mControlState is TimelineControlState)
			{
				mInputHelper.PageNumber = PageNumber;
				CreateDataSetHelper();
				CreateILOGDataSet(xiData);
				UpdateTimelineProperties(mControlState);
				mTimeline.SetRowFilter(RowFilter);
				mTimeline.SortRows(new TimelineSort(true));
				SetRowHeights();
			}
			base.BindData(xiData);

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.BindData()");
		}

		/// <summary>
		/// Each row's height is its ratio of the slide height.
		/// </summary>
		private void SetRowHeights()
		{
			int lSlideHeight = ResizeManager.SlideSize.Height;
			foreach (IResource lResource in mILOGDataSet.Resources)
			{
				ILOGTimelineRow lRow = lResource as ILOGTimelineRow;
				if (lRow != null && lRow.RowHeight > 0)
				{
					mTimeline.SetRowHeight(lRow, Math.Max(1, (int)(lRow.RowHeight * lSlideHeight)));
				}
			}
		}
		#endregion

		#region Control state
		/// <summary>
		/// The timeline mode the rows are built for.
		/// </summary>
		public eTimelineViewMode TimelineMode
		{
			get { return mTimelineMode; }
			set { mTimelineMode = value; }
		}

		public override int PageNumber
		{
			get { return base.PageNumber; }
			set
			{
				base.PageNumber = value;
				if (mRowFilter != null)
				{
					mRowFilter.PageNumberToDisplay = value;
				}
			}
		}

		public override void UpdateControlState(ControlState xiState)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.UpdateControlState()");

			base.UpdateControlState(xiState);
			TimelineControlState lState = xiState as TimelineControlState;
			if (lState != null)
			{
				mTimelineMode = lState.TimelineMode;
				mRowFilter = new ILOGRowFilter(PageNumber, lState.ShowProjectProcess);
			}

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.UpdateControlState()");
		}

		public override void SizeControlFromState()
		{
			base.SizeControlFromState();
			if (mControlState is TimelineControlState && !(mControlState is ActivityGroupDetailTimelineControlState))
			{
				UpdateTimelineProperties(mControlState);
			}
		}

		/// <summary>
		/// Applies the state's period, timescale rows, fonts and legend to the chart.
		/// </summary>
		protected void UpdateTimelineProperties(ControlState xiState)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.UpdateTimelineProperties()");

			TimelineControlState lState = xiState as TimelineControlState;
			if (lState != null)
			{
				mTimeline.TimeScaleRows.Clear();
				DateTime lWeekOneDate = lState.StartDate;
				DayOfWeek lFirstDay = (Interface.Instance.CurrentProject != null) ? Interface.Instance.CurrentProject.FirstDayInWorkingWeek : DayOfWeek.Monday;
				foreach (eTimeScaleRowType lRowType in lState.TimescaleRows)
				{
					TimeScaleRow lRow = null;
					switch (lRowType)
					{
						case eTimeScaleRowType.Daily:
							lRow = new TimeScaleRow(TimeUnit.Day, 1);
							break;
						case eTimeScaleRowType.Weekly:
							lRow = new TalraBexWeekRow(lState.TimescaleWeekDateFormat, lState.TimescaleWeekDatePrefix, lWeekOneDate, lFirstDay);
							break;
						case eTimeScaleRowType.Monthly:
							lRow = new TimeScaleRow(TimeUnit.Month, 1);
							break;
						case eTimeScaleRowType.Quarterly:
							lRow = new TimeScaleRow(TimeUnit.Quarter, 1);
							break;
						case eTimeScaleRowType.Yearly:
							lRow = new TalraBexYearRow(lState.TimescaleYearDateFormat, lState.TimescaleYearDatePrefix, lWeekOneDate);
							break;
					}
					if (lRow != null)
					{
						if (lState.TimescaleRowFont != null)
						{
							lRow.TextFont = ResizeManager.GetFont(lState.TimescaleRowFont);
						}
						mTimeline.TimeScaleRows.Add(lRow);
					}
				}

				if (lState.EndDate > lState.StartDate)
				{
					mTimeline.VisibleTimeInterval = new DateTimeInterval(lState.StartDate, lState.EndDate);
				}

				SetBarStylesAndGrids(lState);

				if (lState.ShowTimelineLegend && ControlType == eControlType.TIMELINE)
				{
					if (mLegend == null)
					{
						mLegend = new Legend.Legend();
						this.Controls.Add(mLegend);
					}
					mLegend.Visible = true;
				}
				else if (mLegend != null)
				{
					mLegend.Visible = false;
				}
				LayoutTimeline();
			}

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.UpdateTimelineProperties()");
		}

		/// <summary>
		/// Each kind of timeline entry is drawn by its own bar style, picked by the entry's Type;
		/// today is shaded and, when the state asks for it, the non-working days too.
		/// </summary>
		private void SetBarStylesAndGrids(TimelineControlState xiState)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			bool lReviewMode = (xiState.TimelineMode & eTimelineViewMode.Review) != 0;

			ActivityBarStyle lActivityGroupStyle = new ActivityGroupStyle(lSheet, lReviewMode, xiState.ShowBaselineAGText,
				xiState.ProgressBallsEnabled, xiState.ProgressBallsColourByPerformance, ControlType == eControlType.TIMELINE,
				xiState.ActivityGroupMaxText, xiState.ActivityGroupMinText);
			lActivityGroupStyle.StyleFor = "Type == \"" + eTimelineItemType.ActivityGroup + "\"";
			ActivityBarStyle lMeetingStyle = new MeetingStyle(lSheet, xiState.MeetingMaxText, xiState.MeetingMinText);
			lMeetingStyle.StyleFor = "Type == \"" + eTimelineItemType.Meeting + "\"";
			ActivityBarStyle lMilestoneStyle = new MilestoneStyle(lSheet, xiState.MilestoneMaxText, xiState.MilestoneMinText);
			lMilestoneStyle.StyleFor = "Type == \"" + eTimelineItemType.Milestone + "\"";
			ActivityBarStyle lBulletBoxStyle = new BulletBoxStyle(lSheet, mControlFont);
			lBulletBoxStyle.StyleFor = "Type == \"" + eTimelineItemType.BulletBox + "\"";

			mTimeline.ActivityBarStyles.Clear();
			mTimeline.ActivityBarStyles.Add(lActivityGroupStyle);
			mTimeline.ActivityBarStyles.Add(lMeetingStyle);
			mTimeline.ActivityBarStyles.Add(lMilestoneStyle);
			mTimeline.ActivityBarStyles.Add(lBulletBoxStyle);

			mTimeline.TimeGrids.Clear();
			if (xiState.HighlightNonWorkingDays)
			{
				mTimeline.TimeGrids.Add(new TimelineTimeGrid());
			}
			mTimeline.TimeGrids.Add(new ShadeTodayGrid());
		}

		/// <summary>
		/// Lays the legend text out again, after its text or font has changed.
		/// </summary>
		public void LegendTextChanged(bool xiForceRefresh)
		{
			if (mLegend != null && mLegend.Visible)
			{
				mLegend.LayoutForTimeline(xiForceRefresh);
			}
		}
		#endregion

		#region Layout
		/// <summary>
		/// By default the chart takes the whole control; derived controls set the chart's place in
		/// OnResize before calling the base.
		/// </summary>
		protected override void OnSizeChanged(EventArgs e)
		{
			mTimelineLocation = new Point(0, 0);
			mTimelineSize = this.Size;
			base.OnSizeChanged(e);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			LayoutTimeline();
		}

		/// <summary>
		/// Places the chart, with the legend under it when it is shown.
		/// </summary>
		private void LayoutTimeline()
		{
			if (mTimeline == null)
			{
				return;
			}
			Size lSize = mTimelineSize;
			if (mLegend != null && mLegend.Visible)
			{
				int lLegendHeight = (int)(lSize.Height * TimelineLayout.LEGENDHEIGHTRATIO);
				lSize.Height -= lLegendHeight;
				mLegend.Bounds = new Rectangle(mTimelineLocation.X, mTimelineLocation.Y + lSize.Height, lSize.Width, lLegendHeight);
				mLegend.LayoutForTimeline(false);
			}
			mTimeline.Bounds = new Rectangle(mTimelineLocation, lSize);
		}

		/// <summary>
		/// Attaches a handler to the chart's row painting.
		/// </summary>
		protected void AttachPaintEventHandler(DrawGanttSheetRowEventHandler xiHandler)
		{
			mTimeline.DrawGanttSheetRow += xiHandler;
		}
		#endregion

		#region Positions
		/// <summary>
		/// The entry under a screen position, or null.
		/// </summary>
		protected ILOGTimelineEntry GetTimelineEntryFromPosition(Point xiPosition)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			return mInputHelper.GetTimelineItem(lSheet, lSheet.PointToClient(xiPosition));
		}

		/// <summary>
		/// The row under a screen position, or null.
		/// </summary>
		public ILOGTimelineRow GetTimelineRowFromPosition(Point xiPosition)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			return mInputHelper.GetTimelineRow(lSheet, lSheet.PointToClient(xiPosition));
		}

		/// <summary>
		/// Makes the entry the only selected one; with no entry the selection is cleared.
		/// </summary>
		protected void ClearSelectionAndSelectEntry(ILOGTimelineEntry xiEntry)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			if (xiEntry == null || !mInputHelper.SelectedItems.Contains(xiEntry))
			{
				mInputHelper.ClearSelection(lSheet, xiEntry == null);
				if (xiEntry != null)
				{
					mInputHelper.SelectItem(lSheet, xiEntry);
				}
			}
			ItemToEdit = (xiEntry != null && xiEntry.Activity is ITimelineItem) ? ((ITimelineItem)xiEntry.Activity).DataItem : null;
			ItemsToSelect = mInputHelper.CurrentDataSelection();
		}

		public override IProjectDataObjectBaseRO DataObjectAtPosition(Point xiMousePosition)
		{
			ILOGTimelineEntry lEntry = GetTimelineEntryFromPosition(xiMousePosition);
			if (lEntry != null && lEntry.Activity is ITimelineItem)
			{
				return ((ITimelineItem)lEntry.Activity).DataItem;
			}
			return null;
		}

		/// <summary>
		/// In add mode an item can go where the input helper's row accepts it.
		/// </summary>
		protected override bool CanAcceptAddItemAtPosition(Point xiPosition)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			return mInputHelper.CanAcceptItemAtPosition(lSheet, lSheet.PointToClient(xiPosition));
		}

		/// <summary>
		/// Adds the palette's item on the row and at the date under the screen position, inside
		/// the item under it when there is one.
		/// </summary>
		public override void AddObjectRequested(Point xiPosition, IProjectDataObjectBaseRO xiItemToAdd)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.AddObjectRequested()");

			ScheduleSheet lSheet = mTimeline.GanttSheet;
			Point lPoint = lSheet.PointToClient(xiPosition);
			ILOGTimelineRow lRow = mInputHelper.GetTimelineRow(lSheet, lPoint);
			if (lRow != null)
			{
				ILOGTimelineEntry lParent = mInputHelper.GetTimelineItem(lSheet, lPoint);
				mInputHelper.PerformBatchedAdd(lSheet, lParent, lRow, lSheet.GetTime(lPoint.X), xiItemToAdd, true, true,
					(mTimelineMode & eTimelineViewMode.Review) != 0);
			}

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.AddObjectRequested()");
		}

		protected override eCursorType CursorTypeFromPosition(Point xiPosition)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			return mInputHelper.CursorTypeFromPosition(lSheet, lSheet.PointToClient(this.PointToScreen(xiPosition)));
		}
		#endregion

		#region Timeline rows
		/// <summary>
		/// Asks for a new timeline row in the data model just above the row at the screen position.
		/// </summary>
		public void AddTimelineRowAtPosition(Point xiPosition)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.AddTimelineRowAtPosition()");

			ILOGTimelineRow lRow = GetTimelineRowFromPosition(xiPosition);
			if (lRow != null && lRow.InDataModel && lRow.DataItem != null)
			{
				Hashtable lProperties = new Hashtable();
				lProperties.Add(typeof(TimelineRow).GetProperty("Parent"), Interface.Instance.CurrentProject);
				lProperties.Add(typeof(TimelineRow).GetProperty("Type"), lRow.DataItem.Type);
				lProperties.Add(typeof(TimelineRow).GetProperty("SortOrder"), lRow.DataItem.SortOrder);
				FireOnControlItemCreated(this, new ControlItemCreatedEventArgs(typeof(TimelineRow), lProperties));
			}

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.AddTimelineRowAtPosition()");
		}

		/// <summary>
		/// Asks for the data model row at the screen position to be destroyed.
		/// </summary>
		public void DeleteTimelineRowAtPosition(Point xiPosition)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.DeleteTimelineRowAtPosition()");

			ILOGTimelineRow lRow = GetTimelineRowFromPosition(xiPosition);
			if (lRow != null && lRow.InDataModel && lRow.DataItem is DataObjectBase)
			{
				FireOnControlDestroyed(this, new ControlDestroyedEventArgs((DataObjectBase)lRow.DataItem));
			}

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.DeleteTimelineRowAtPosition()");
		}
		#endregion

		#region Chart changes
		protected void ClickHandler_OnDataUpdateStarting(object sender, EventArgs e)
		{
			mEventCache.Clear();
			mDataUpdateInProgress = true;
		}

		/// <summary>
		/// Turns the chart changes cached during the update into one batch of control events,
		/// item by item.
		/// </summary>
		protected void ClickHandler_OnDataUpdateComplete(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.ClickHandler_OnDataUpdateComplete()");

			mDataUpdateInProgress = false;
			if (mEventCache.ItemsAffected.Count > 0)
			{
				FireOnBatchStart(this, new ControlBatchEventArgs());
				foreach (IProjectDataObjectBaseRO lItem in new ArrayList(mEventCache.ItemsAffected))
				{
					ArrayList lEvents = mEventCache.GetEventsByDataItem(lItem);
					EventArgs[] lArgs = null;
					bool lNew;
					if (lItem is IActivityGroupRO)
					{
						lArgs = new ActivityGroupEventHelper(lEvents, (IActivityGroupRO)lItem, mControlState as TimelineControlState).ProcessEvents(out lNew);
					}
					else if (lItem is IEventRO)
					{
						lArgs = new MeetingMilestoneEventHelper(lEvents, (IEventRO)lItem, ControlType).ProcessEvents(out lNew);
					}
					if (lArgs != null)
					{
						foreach (EventArgs lArg in lArgs)
						{
							if (lArg is ControlChangedEventArgs)
							{
								FireOnControlChanged(this, (ControlChangedEventArgs)lArg);
							}
							else if (lArg is ControlItemCreatedEventArgs)
							{
								FireOnControlItemCreated(this, (ControlItemCreatedEventArgs)lArg);
							}
							else if (lArg is ControlDestroyedEventArgs)
							{
								FireOnControlDestroyed(this, (ControlDestroyedEventArgs)lArg);
							}
						}
					}
				}
				FireOnBatchEnd(this, new ControlBatchEventArgs());
			}
			mEventCache.Clear();

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.ClickHandler_OnDataUpdateComplete()");
		}

		protected void SelectedItemChangedHandler(object sender, EventArgs e)
		{
			SetSelectionChanged();
		}

		protected void TimelineItems_Changed(object sender, ReservationsChangeEventArgs e)
		{
			if (mDataUpdateInProgress)
			{
				mEventCache.AddEventToCache(e);
			}
		}

		protected void TimelineRows_Changed(object sender, ResourcesChangeEventArgs e)
		{
			if (mDataUpdateInProgress)
			{
				mEventCache.AddEventToCache(e);
			}
		}

		protected void TimelineDataItems_Changed(object sender, ActivitiesChangeEventArgs e)
		{
			if (mDataUpdateInProgress)
			{
				mEventCache.AddEventToCache(e);
			}
		}
		#endregion

		#region Sheet input
		private void Sheet_MouseDown(object sender, MouseEventArgs e)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			if (e.Button != MouseButtons.Left)
			{
				return;
			}
			// In add mode the click places the item being added, where the row under it takes it.
			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.AddWithDrag)
			{
				if (mInputHelper.CanAcceptItemAtPosition(lSheet, e.Location))
				{
					AddObjectRequested(lSheet.PointToScreen(e.Location), (IProjectDataObjectBaseRO)ApplicationStateManager.Instance.CurrentAddObject);
				}
				return;
			}
			ILOGTimelineEntry lEntry = mInputHelper.GetTimelineItem(lSheet, e.X, e.Y);
			if (lEntry == null)
			{
				mInputHelper.ClearSelection(lSheet, true);
				return;
			}
			if ((Control.ModifierKeys & Keys.Control) == 0 && !mInputHelper.SelectedItems.Contains(lEntry))
			{
				mInputHelper.ClearSelection(lSheet, false);
			}
			mInputHelper.SelectItem(lSheet, lEntry);
			mInputHelper.HandleItemClick(lSheet, lEntry, e.X, e.Y, mControlFont, mTimelineMode);
		}

		private void Sheet_MouseMove(object sender, MouseEventArgs e)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			switch (mInputHelper.CurrentAction)
			{
				case eTimelineAction.DragAndDropStart:
					if (e.Button == MouseButtons.Left)
					{
						mInputHelper.BeginDragDrop(lSheet);
					}
					break;
				case eTimelineAction.ResizeE:
				case eTimelineAction.ResizeW:
					lSheet.Invalidate();
					break;
				default:
					mInputHelper.CursorTypeFromPosition(lSheet, new Point(e.X, e.Y));
					break;
			}
		}

		private void Sheet_MouseUp(object sender, MouseEventArgs e)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			if (mInputHelper.CurrentAction == eTimelineAction.ResizeE || mInputHelper.CurrentAction == eTimelineAction.ResizeW)
			{
				mInputHelper.EndResize(lSheet, e.X, (mTimelineMode & eTimelineViewMode.Review) != 0);
				lSheet.Invalidate();
			}
			else if (mInputHelper.CurrentAction == eTimelineAction.DragAndDropStart)
			{
				mInputHelper.ResetCurrentAction();
			}
		}

		private void Sheet_Paint(object sender, PaintEventArgs e)
		{
			if (mInputHelper.CurrentAction == eTimelineAction.ResizeE || mInputHelper.CurrentAction == eTimelineAction.ResizeW)
			{
				ScheduleSheet lSheet = mTimeline.GanttSheet;
				Point lMouse = lSheet.PointToClient(Control.MousePosition);
				mInputHelper.DrawResizeGraphic(lSheet, e.Graphics, lMouse.X, lMouse.Y);
			}
		}

		private void Sheet_KeyDown(object sender, KeyEventArgs e)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			switch (e.KeyCode)
			{
				case Keys.Delete:
				case Keys.Back:
					mInputHelper.DeleteSelection(lSheet, true);
					e.Handled = true;
					break;
				case Keys.Left:
				case Keys.Right:
					mInputHelper.MoveSelection(lSheet, e.KeyCode == Keys.Right, ControlType == eControlType.ActivityGroupDetailControl);
					e.Handled = true;
					break;
				case Keys.Escape:
					CancelAction();
					e.Handled = true;
					break;
			}
		}

		private void Sheet_DragOver(object sender, DragEventArgs e)
		{
			e.Effect = e.Data.GetDataPresent(typeof(IProjectDataObjectBaseRO[])) ? DragDropEffects.Move : DragDropEffects.None;
		}

		private void Sheet_DragDrop(object sender, DragEventArgs e)
		{
			ScheduleSheet lSheet = mTimeline.GanttSheet;
			IProjectDataObjectBaseRO[] lData = e.Data.GetData(typeof(IProjectDataObjectBaseRO[])) as IProjectDataObjectBaseRO[];
			if (lData != null)
			{
				Point lPoint = lSheet.PointToClient(new Point(e.X, e.Y));
				mInputHelper.EndDragDrop(lSheet, lData, lPoint.X, lPoint.Y, (mTimelineMode & eTimelineViewMode.Review) != 0);
			}
		}
		#endregion

		#region Selection and edits
		/// <summary>
		/// The item the context menu edits.
		/// </summary>
		protected virtual IProjectDataObjectBaseRO ItemToEdit
		{
			get { return mItemToEdit; }
			set { mItemToEdit = value; }
		}

		/// <summary>
		/// The items the context menu acts on.
		/// </summary>
		protected virtual IProjectDataObjectBaseRO[] ItemsToSelect
		{
			get
			{
				if (mItemsToSelect == null)
				{
					mItemsToSelect = new IProjectDataObjectBaseRO[0];
				}
				return mItemsToSelect;
			}
			set { mItemsToSelect = value; }
		}

		/// <summary>
		/// True while a text or bullet edit is open on the chart.
		/// </summary>
		public bool TextEditInProgress
		{
			get { return mInputHelper.TextEditInProgress; }
		}

		public override IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
		{
			return mInputHelper.CurrentDataSelection();
		}

		public override void DeleteSelection(bool xiShowConfirmation)
		{
			mInputHelper.DeleteSelection(mTimeline.GanttSheet, xiShowConfirmation);
		}

		public override void HideSelection()
		{
			mInputHelper.HideSelection(mTimeline.GanttSheet);
		}

		public override void CancelAction()
		{
			mInputHelper.CancelAction = true;
			mInputHelper.ResetCurrentAction();
			mTimeline.GanttSheet.Invalidate();
		}

		public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiPosition)
		{
			Trace.Write(eTraceLevel.low, "Entry: MainTimeline.GetContextMenuItemsFromPosition");

			ArrayList lMenu = new ArrayList();
			ILOGTimelineEntry lEntry = GetTimelineEntryFromPosition(xiPosition);
			ILOGTimelineRow lRow = GetTimelineRowFromPosition(xiPosition);
			ClearSelectionAndSelectEntry(lEntry);

			lMenu.Add(new ContextMenuItem(@"ContextMenuCut", eMenuEnabledType.DependsOnState));
			lMenu.Add(new ContextMenuItem(@"ContextMenuCopy", eMenuEnabledType.DependsOnState));
			lMenu.Add(new ContextMenuItem(@"ContextMenuPaste", eMenuEnabledType.DependsOnState));
			lMenu.Add(new ContextMenuItem(@"ContextMenuDelete", eMenuEnabledType.DependsOnState));
			if (lRow != null)
			{
				lMenu.Add(new ContextMenuItem(@"ContextMenuAddTimelineRow", eMenuEnabledType.True));
				lMenu.Add(new ContextMenuItem(@"ContextMenuDeleteTimelineRow", (lRow.InDataModel && lRow.RowType == eILOGTimelineRowType.ActivityGroupRow) ? eMenuEnabledType.True : eMenuEnabledType.False));
			}
			lMenu.Add(new ContextMenuItem(@"ContextMenuFormatBodyDialogue", eMenuEnabledType.True));
			lMenu.Add(new ContextMenuItem(@"ContextMenuHide", eMenuEnabledType.DependsOnState));
			lMenu.Add(new ContextMenuItem(@"ContextMenuUnhide", eMenuEnabledType.DependsOnState));
			lMenu.AddRange(GetStandardContextMenuItems());

			Trace.Write(eTraceLevel.low, "Exit : MainTimeline.GetContextMenuItemsFromPosition");
			return (ContextMenuItem[])(lMenu.ToArray(typeof(ContextMenuItem)));
		}
		#endregion

		#region TalraBexComplexControlBase members
		protected override void SetControlAccepts()
		{
			ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.ActivityGroup | eDataModelItemType.Event;
		}

		public override bool TextualPastePermitted
		{
			get { return mInputHelper.TextEditInProgress; }
		}

		protected override void SetActiveControlType()
		{
			ApplicationStateManager.Instance.ActiveControl = ControlType;
		}

		public override eControlType ControlType
		{
			get { return eControlType.TIMELINE; }
		}

		/// <summary>
		/// The rows are fitted to the page by the pagination when they are assigned.
		/// </summary>
		public override void FitDataToSpaceAvailable()
		{
			SetRowHeights();
		}

		/// <summary>
		/// The timeline always keeps its rows in their sort order, so there is nothing to change.
		/// </summary>
		public override UpdateCommand ChangeToUserSort()
		{
			return null;
		}

		public override PropertyInfo GetSortOrderProperty()
		{
			return typeof(TimelineRow).GetProperty("SortOrder");
		}

		public override PropertyInfo GetHiddenProperty()
		{
			return typeof(ActivityGroup).GetProperty("TimelineHidden");
		}

		public override void ReceiveFocus(bool xiStart)
		{
			mTimeline.GanttSheet.Focus();
		}

		/// <summary>
		/// Draws the chart as it stands into the target rectangle.
		/// </summary>
		public override void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
		{
			if (mTimeline.Width <= 0 || mTimeline.Height <= 0)
			{
				return;
			}
			using (Bitmap lBitmap = new Bitmap(mTimeline.Width, mTimeline.Height))
			{
				mTimeline.DrawToBitmap(lBitmap, new Rectangle(0, 0, lBitmap.Width, lBitmap.Height));
				xiGraphics.DrawImage(lBitmap, xiTarget);
			}
		}

		public override void TidyUp()
		{
			mInputHelper.Dispose();
			base.TidyUp();
		}
		#endregion
	}
}
