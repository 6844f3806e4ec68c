using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using TalraBex.Commands;
using TalraBex.Commands.Helpers;
using TalraBex.Common;
using TalraBex.ControlLib.Events;
using TalraBex.Controller;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.PageControlLib;
using TalraBex.Pagination;
using TalraBex.ViewController;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The view controllers: a control's change to an item turned into an UpdateCommand by the
	/// controller's handler, and copied actions offered to PasteCommandHelper with the view's
	/// paste callback. The actions sit in the new project's own activity group and carry no dates.
	/// </summary>
	[Collection("DataModel")]
	public class ViewControllerTests : IDisposable
	{
		private readonly Project mProject;
		private readonly IActivityGroupRO mGroup;

		public ViewControllerTests()
		{
			mProject = Interface.Instance.CreateNewProject(true, null);
			CommandManager.Instance.ClearUndoStacks();
			mGroup = mProject.ActivityGroups.Cast<IActivityGroupRO>().Single(xiGroup => xiGroup.Type == eActivityGroupType.ProjectProcess);
		}

		public void Dispose()
		{
			CommandManager.Instance.ClearUndoStacks();
			Interface.Instance.CloseFile();
		}

		private Event AddAction(string xiText)
		{
			Event lEvent = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
			lEvent.EventType = eEventType.Action;
			lEvent.Comment = xiText;
			lEvent.ResponsibleContact = mProject.Contacts[0];
			((SubActivityGroup) mGroup.SubActivityGroups[0]).Events.Add(lEvent);
			return lEvent;
		}

		[Fact]
		public void ItemChangedByAControlIsAnUndoableUpdate()
		{
			Event lAction = AddAction("Order bricks");
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ActionList);

			lController.ChangeEventHandler(this, new ControlChangedEventArgs(lAction, typeof(Event).GetProperty("Comment"), "Order roof tiles"));

			Assert.Equal("Order roof tiles", lAction.Comment);
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal("Order bricks", lAction.Comment);
		}

		[Fact]
		public void ActionSetAtRiskGetsTheAlertInItsCommentInTheSameUndoStep()
		{
			Event lAction = AddAction("Order bricks");
			eStatus lStatusBefore = lAction.Status;
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ActionList);

			lController.ChangeEventHandler(this, new ControlChangedEventArgs(lAction, typeof(Event).GetProperty("Status"), eStatus.At_Risk));

			Assert.Equal(eStatus.At_Risk, lAction.Status);
			Assert.StartsWith("Order bricks" + Environment.NewLine, lAction.Comment);
			Assert.True(lAction.Comment.Length > ("Order bricks" + Environment.NewLine).Length);

			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal("Order bricks", lAction.Comment);
			Assert.Equal(lStatusBefore, lAction.Status);
		}

		[Fact]
		public void ActionsCopiedInAnotherViewAreNotPasted()
		{
			Event lFirst = AddAction("Order bricks");
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ActionList);
			Func<ePasteContext, Type, object, object> lCallback = lController.PasteContextCallback;

			TalraBexClipboardItem[] lCopied = { new TalraBexClipboardItem(Guid.NewGuid(), eViewType.Timeline, lFirst) };

			Assert.Null(PasteCommandHelper.CreatePasteCommand(lCopied, eViewType.ActionList, lCallback, null));
		}

		[Fact]
		public void AContactCopiedInTheContactListIsPastedThereAsANewContactUndoably()
		{
			Contact lAnn = GridCsvExportTests.NewContact(mProject, "Ann Other", "Works Ltd");
			int lBefore = mProject.Contacts.Count;
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ContactList);
			TalraBexClipboardItem[] lCopied = { new TalraBexClipboardItem(Guid.NewGuid(), eViewType.ContactList, lAnn) };

			Assert.True(CommandManager.Instance.ExecuteCommand(PasteCommandHelper.CreatePasteCommand(lCopied, eViewType.ContactList, lController.PasteContextCallback, null)));

			Assert.Equal(lBefore + 1, mProject.Contacts.Count);
			Assert.Equal(2, mProject.Contacts.Cast<Contact>().Count(xiContact => xiContact.Name == "Ann Other"));
			Assert.True(CommandManager.Instance.Undo());
			Assert.Equal(lBefore, mProject.Contacts.Count);
		}

		[Fact]
		public void ANewProjectsTimelineKeepsItsProjectProcessRowAndPaginatesUpToTheILOGCheck()
		{
			NoBackgroundPaginationAttribute.StopBackgroundPagination();
			ViewControllerBase lTimeline = ViewControllerFactory.Instance.CreateController(eViewType.Timeline);

			lTimeline.Repaginate(true);

			Hashtable lData = (Hashtable) typeof(ViewControllerBase).GetField("mDataCache", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(lTimeline);
			Assert.Contains(((ITimelineRowCollectionRO) lData[eControlType.Timeline]).Cast<ITimelineRowRO>(), xiRow => xiRow.Type == eTimelineRowType.ProjectProcess);
			Assert.True(lTimeline.PageCount > 0);
			// Its page's timeline is an ILOG schedule chart, refused where it is built without a key
			// (the page, TimelinePageControl, is kept from its finalizer: its Dispose expects a timeline).
			object lPage = FormatterServices.GetUninitializedObject(typeof(TimelinePageControl));
			GC.SuppressFinalize(lPage);
			TargetInvocationException lRefused = Assert.Throws<TargetInvocationException>(() =>
				typeof(TimelinePageControl).GetConstructor(new[] { typeof(IViewState) }).Invoke(lPage, new object[] { lTimeline.State }));
			Assert.IsType<System.ComponentModel.LicenseException>(lRefused.InnerException);
		}

		[Fact]
		public void AFilterSetForTheFirstTimeOnTheActionListOverTimeOrTimelineStateRepaginatesTheView()
		{
			NoBackgroundPaginationAttribute.StopBackgroundPagination();
			// The action list over time also follows the timeline's state (ActionListOverTimeViewController.RegisterDataModelHandlers).
			Hashtable lViews = (Hashtable) typeof(ViewControllerManager).GetField("mViewControllers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ViewControllerManager.Instance);
			lViews[eViewType.Timeline] = ViewControllerFactory.Instance.CreateController(eViewType.Timeline);
			try
			{
				foreach (eViewType lView in new[] { eViewType.ActionListOverTime, eViewType.Timeline })
				{
					ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(lView);
					lController.Repaginate(true);
					ControlState lState = lController.GetBodyControlState();
					Assert.Null(lState.Filter);
					Assert.False(lController.RepaginationRequired);

					lState.AddFilter(new TalraBexCollectionFilter(new TalraBexPropertyFilter(eEventType.Action, "EventType", typeof(Event))));

					// The view is not shown, so its repagination waits for the data update to end.
					Assert.True(lController.RepaginationRequired);
				}
			}
			finally
			{
				lViews.Remove(eViewType.Timeline);
			}
		}

		[Fact]
		public void NothingIsFoundAtAPointWhileTheViewsPagesAreNotBuiltYet()
		{
			NoBackgroundPaginationAttribute.StopBackgroundPagination();
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ProjectDirection);
			lController.Repaginate(true);
			Assert.True(lController.PageCount > 0);
			Assert.Null(lController.Pages[0]);

			System.Drawing.Point lPoint = new System.Drawing.Point(20, 20);
			Assert.Null(lController.GetDataObjectFromPosition(lPoint));
			Assert.Null(lController.GetControlFromPosition(lPoint));
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static WeakReference DiscardedController(eViewType xiView)
		{
			// Made on a thread that then ends, so that no stale slot of a live stack can keep it.
			WeakReference lController = null;
			System.Threading.Thread lThread = new System.Threading.Thread(() => lController = new WeakReference(ViewControllerFactory.Instance.CreateController(xiView)));
			lThread.Start();
			lThread.Join();
			return lController;
		}

		[Fact]
		public void ADiscardedControllerIsNotKeptByTheStaticCreationEvents()
		{
			foreach (eViewType lView in new[] { eViewType.ContactList, eViewType.ActionList })
			{
				WeakReference lController = DiscardedController(lView);
				GC.Collect();
				GC.WaitForPendingFinalizers();
				GC.Collect();

				Assert.False(lController.IsAlive, lView.ToString());
			}
		}

		[Fact]
		public void APageQueuedForTheBackgroundIsBuiltOnTheHelpersThread()
		{
			Hashtable lViews = (Hashtable) typeof(ViewControllerManager).GetField("mViewControllers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ViewControllerManager.Instance);
			ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ProjectDirection);
			lViews[eViewType.ProjectDirection] = lController;
			FieldInfo lQueued = typeof(WorkQueueManager).GetField("mQueueCount", BindingFlags.NonPublic | BindingFlags.Static);
			try
			{
				lController.Repaginate(true);
				// As the main form makes it at start; the page is built when this thread pumps its messages.
				ViewControllerManager.Instance.CreatePageThreadingHelper();
				Assert.True(WorkQueueManager.Instance.AddPageToQueue(eViewType.ProjectDirection, 0));
				for (int i = 0; i < 50 && lController.Pages[0] == null; i++)
				{
					System.Windows.Forms.Application.DoEvents();
					System.Threading.Thread.Sleep(10);
				}
				Assert.NotNull(lController.Pages[0]);
				Assert.Equal(0, lQueued.GetValue(null));
			}
			finally
			{
				lViews.Remove(eViewType.ProjectDirection);
			}
		}

		[Fact]
		public void TheStatusReportsControllerIsCreatedForAProjectWithAReport()
		{
			NoBackgroundPaginationAttribute.StopBackgroundPagination();
			// Made as the new report wizard makes it.
			ProjectStatusReportTemplate lTemplate = new ProjectStatusReportTemplate
			{
				ReportDate = DateTime.Today, PreviousReportDate = DateTime.Today.AddDays(-7), ExpectedNextReportDate = DateTime.Today.AddDays(7),
				TeamLeaders = "", Sponsors = "", Summary = new BulletCollection(), Issues = new BulletCollection(),
				ActivityGroups = new ActivityGroupCollection(), DueMilestones = new EventCollection(), FutureMilestones = new EventCollection()
			};
			StatusReport lReport = (StatusReport) CommandManager.Instance.CreateReport(lTemplate);
			Assert.Same(mProject, lReport.Project);
			((ProjectStatusReportViewState) mProject.ViewState(eViewType.ProjectStatusReport)).StatusReport = lReport;
			// The report follows the timeline view, which the manager creates first of all the views
			// (ChangeActiveViewController); that call stops at a hidden string before the report.
			Hashtable lViews = (Hashtable) typeof(ViewControllerManager).GetField("mViewControllers", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(ViewControllerManager.Instance);
			lViews[eViewType.Timeline] = ViewControllerFactory.Instance.CreateController(eViewType.Timeline);
			try
			{
				ViewControllerBase lController = ViewControllerFactory.Instance.CreateController(eViewType.ProjectStatusReport);

				Assert.Same(lReport, ((ProjectStatusReportControlState) lController.GetBodyControlState()).StatusReport);
			}
			finally
			{
				lViews.Remove(eViewType.Timeline);
			}
		}
	}

	/// <summary>
	/// The action list over time grouped by activity group: the events and the groups with no event
	/// in the timescale take their rows in the sort order the user chose.
	/// </summary>
	[Collection("DataModel")]
	public class ActionListOverTimePaginationTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		private static ActivityGroup NewGroup(Project xiProject, string xiTitle, ITimelineRowRO xiRow)
		{
			ActivityGroup lGroup = xiProject.ActivityGroupsRoot.CreateItem(Guid.NewGuid());
			lGroup.Title = xiTitle;
			lGroup.Type = eActivityGroupType.Normal;
			lGroup.ResponsibleContact = xiProject.Contacts[0];
			lGroup.TimelineRow = (TimelineRow) xiRow;
			SubActivityGroup lSub = xiProject.SubActivityGroupsRoot.CreateItem(Guid.NewGuid());
			lSub.Title = xiTitle + " activities";
			lGroup.SubActivityGroups.Add(lSub);
			xiProject.ActivityGroups.Add(lGroup);
			return lGroup;
		}

		[Fact]
		public void InTimelineOrderAGroupWithNoEventsFollowsTheGroupAboveItOnTheTimeline()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			// Made first, so first in the custom order, but on the lower timeline row.
			ActivityGroup lLower = NewGroup(lProject, "Fit out", lProject.TimelineRows[2]);
			ActivityGroup lUpper = NewGroup(lProject, "Build", lProject.TimelineRows[1]);
			Event lAction = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
			lAction.EventType = eEventType.Action;
			lAction.Comment = "Pour the slab";
			// Dated as a saved project dates it on loading: the DueDate setter reaches for the
			// project's own activity group by a hidden string.
			lAction.DueDateString = DateTime.Today.AddDays(3).ToString("yyyyMMdd");
			lAction.ResponsibleContact = lProject.Contacts[0];
			((SubActivityGroup) lUpper.SubActivityGroups[0]).Events.Add(lAction);

			ActionListOverTimeControlState lState = (ActionListOverTimeControlState) lProject.ViewState(eViewType.ActionListOverTime).GetControlState(eControlType.ActionListOverTime);
			lState.GroupBy = eColumn.ActivityGroup;
			lState.SortOrderType = eALoTSortOrder.Timeline;
			ActionListOverTimeHelper lHelper = new ActionListOverTimeHelper(lState, eViewType.ActionListOverTime);
			lHelper.AddViewData(lProject.Events.Filter(lState.Filter));
			List<object> lRows = lHelper.Paginate().Cast<ControlItemAssignment>().Select(xiItem => (object) xiItem.DataItem).ToList();

			Assert.InRange(lRows.IndexOf(lAction), 0, lRows.IndexOf(lLower) - 1);
		}
	}

	/// <summary>
	/// The standard and the interlaced timeline with more rows than fit on their first page: the
	/// project process section takes room only on the pages that show it. In an interlaced text
	/// row, text boxes that would cover the same day go in different overlap rows.
	/// </summary>
	[Collection("DataModel")]
	public class TimelinePaginationTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		private static int[] RowsPerPage(eShowProjectProcess xiShow)
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			TimelineControlState lState = (TimelineControlState) lProject.ViewState(eViewType.Timeline).GetControlState(eControlType.Timeline);
			lState.ShowProjectProcess = xiShow;
			lState.ActivityGroupRowsOnFirstPage = 2;
			return RowsPerPage(lProject, lState);
		}

		private static int[] RowsPerPage(Project xiProject, TimelineControlState xiState)
		{
			TimelineHelper lHelper = new TimelineHelper(xiState, eViewType.Timeline);
			lHelper.AddViewData(xiProject.TimelineRows);
			int[] lRows = lHelper.Paginate().Cast<ControlItemAssignment>().Where(xiItem => xiItem.PageNumber > 0)
				.GroupBy(xiItem => xiItem.PageNumber).OrderBy(xiPage => xiPage.Key).Select(xiPage => xiPage.Count()).ToArray();
			Interface.Instance.CloseFile();
			return lRows;
		}

		[Fact]
		public void PagesAfterTheFirstHoldMoreRowsOnlyWhenTheSectionIsShownOnTheFirstPageAlone()
		{
			int[] lFirstPageOnly = RowsPerPage(eShowProjectProcess.FirstPageOnly);
			int[] lAllPages = RowsPerPage(eShowProjectProcess.AllPages);

			Assert.True(lFirstPageOnly[1] > lFirstPageOnly[0], string.Join(",", lFirstPageOnly));
			Assert.True(lAllPages[1] <= lAllPages[0], string.Join(",", lAllPages));
		}

		private static int[] InterlacedRowsPerPage(eShowProjectProcess xiShow)
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			// Twelve activity rows at the tallest minimum row height the layout page offers.
			for (int lSortOrder = lProject.TimelineRows.Count - 1; lSortOrder < 12; lSortOrder++)
			{
				TimelineRow lRow = lProject.TimelineRowsRoot.CreateItem(Guid.NewGuid());
				lRow.Type = eTimelineRowType.MainTimeline;
				lRow.SortOrder = lSortOrder;
				lProject.TimelineRows.Add(lRow);
			}
			TimelineControlState lState = (TimelineControlState) lProject.ViewState(eViewType.Timeline).GetControlState(eControlType.Timeline);
			lState.ShowProjectProcess = xiShow;
			lState.TimelineMode = eTimelineViewMode.InterlacedMeetings;
			lState.MinActivityGroupRowHeightInterlaced = 0.08f;
			return RowsPerPage(lProject, lState);
		}

		[Fact]
		public void InterlacedPagesAfterTheFirstHoldMoreRowsOnlyWhenTheSectionIsShownOnTheFirstPageAlone()
		{
			int[] lFirstPageOnly = InterlacedRowsPerPage(eShowProjectProcess.FirstPageOnly);
			int[] lAllPages = InterlacedRowsPerPage(eShowProjectProcess.AllPages);

			Assert.True(lFirstPageOnly[1] > lFirstPageOnly[0], string.Join(",", lFirstPageOnly));
			Assert.True(lAllPages[1] <= lAllPages[0], string.Join(",", lAllPages));
		}

		[Fact]
		public void OneDayTextBoxesOnTheSameDayTakeDifferentOverlapRows()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			DateTime lDay = DateTime.Today.AddDays(3);
			TimelineRow lTimelineRow = lProject.TimelineRows[1];
			for (int lGroupNdx = 0; lGroupNdx < 2; lGroupNdx++)
			{
				ActivityGroup lGroup = lProject.ActivityGroupsRoot.CreateItem(Guid.NewGuid());
				lGroup.Title = "Review " + lGroupNdx;
				lGroup.Type = eActivityGroupType.Normal;
				// Dated as a saved project dates it on loading: the StartDate and EndDate setters
				// reach for the project's own activity group by a hidden string.
				lGroup.StartDateString = lDay.ToString("yyyyMMdd");
				lGroup.EndDateString = lDay.ToString("yyyyMMdd");
				lGroup.ResponsibleContact = lProject.Contacts[0];
				lGroup.TimelineRow = lTimelineRow;
				lProject.ActivityGroups.Add(lGroup);
			}
			// A week-long timeline, on which one day is at least as wide as the narrowest text box.
			TimelineControlState lState = (TimelineControlState) lProject.ViewState(eViewType.Timeline).GetControlState(eControlType.Timeline);
			lState.StartDate = DateTime.Today;
			lState.EndDate = DateTime.Today.AddDays(7);
			lState.TimelineMode = eTimelineViewMode.InterlacedOutputs;
			TimelineHelper lHelper = new TimelineHelper(lState, eViewType.Timeline);
			lHelper.AddViewData(lProject.TimelineRows);
			TimelineControlItemAssignment lAssignment = lHelper.Paginate().OfType<TimelineControlItemAssignment>().Single(xiItem => xiItem.DataItem == lTimelineRow);

			int[] lOverlapRows = lAssignment.InterlacedItemDetails.Cast<TalraBex.ControlLib.TimelineDetails.InterlacedText>()
				.Where(xiText => !xiText.Hidden).Select(xiText => xiText.Row).OrderBy(xiRow => xiRow).ToArray();
			Assert.Equal(new[] { 0, 1 }, lOverlapRows);
		}
	}

	/// <summary>
	/// The project status report of a report made with no next report date: its future milestones
	/// section is left out of the pages.
	/// </summary>
	[Collection("DataModel")]
	public class StatusReportPaginationTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		[Fact]
		public void WithoutANextReportDateNoFutureMilestoneIsLaidOut()
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			IActivityGroupRO lGroup = lProject.ActivityGroups.Cast<IActivityGroupRO>().First();
			Event lMilestone = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
			lMilestone.EventType = eEventType.Milestone;
			lMilestone.Comment = "Handover";
			lMilestone.ResponsibleContact = lProject.Contacts[0];
			((SubActivityGroup) lGroup.SubActivityGroups[0]).Events.Add(lMilestone);
			// As the new report wizard makes it when no next report date is given.
			EventCollection lFuture = new EventCollection();
			lFuture.Add(lMilestone);
			ProjectStatusReportTemplate lTemplate = new ProjectStatusReportTemplate
			{
				ReportDate = DateTime.Today, PreviousReportDate = DateTime.Today.AddDays(-7), ExpectedNextReportDate = DateFormat.GlobalMinDate,
				TeamLeaders = "", Sponsors = "", Summary = new BulletCollection(), Issues = new BulletCollection(),
				ActivityGroups = new ActivityGroupCollection(), DueMilestones = new EventCollection(), FutureMilestones = lFuture
			};
			StatusReport lReport = (StatusReport) CommandManager.Instance.CreateReport(lTemplate);
			Assert.NotEmpty(lReport.FutureMilestones);

			ProjectStatusReportControlState lState = (ProjectStatusReportControlState) lProject.ViewState(eViewType.ProjectStatusReport).GetControlState(eControlType.ProjectStatusReport);
			lState.StatusReport = lReport;
			ProjectStatusReportHelper lHelper = new ProjectStatusReportHelper(lState, eViewType.ProjectStatusReport);
			FilterableCollection lItems = lHelper.Paginate();

			Assert.DoesNotContain(lItems.OfType<ProjectStatusReportControlItemAssignment>(), xiItem => xiItem.SubControlType == ProjectStatusReportControlItemAssignment.eSubControlType.FutureMilestones);
			Assert.Equal(1, lHelper.ViewHeight);
		}
	}
}
