using System;
using System.Collections;
using ILOG.Views.Gantt.Data;
using TalraBex.Common.Exceptions;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Timeline;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The timelines stand on ILOG's schedule chart, which meets the component licence check when
	/// it is built: with no key every timeline is refused at construction.
	/// </summary>
	public class TimelineLicenceTests
	{
		[Fact]
		public void TheTimelinesAreRefusedAtConstructionWithoutAKey()
		{
			Assert.Throws<System.ComponentModel.LicenseException>(() => new TalraBexTimeline());
			Assert.Throws<System.ComponentModel.LicenseException>(() => new MainTimeline(null, null));
			Assert.Throws<System.ComponentModel.LicenseException>(() => new ActivityGroupDetailTimeline(null, null));
		}
	}

	/// <summary>
	/// Which rows the timeline's row filter lets onto the page it shows.
	/// </summary>
	public class TimelineRowFilterTests
	{
		private static ILOGTimelineRow Row(int xiPage, bool xiProjectProcess, bool xiHeader)
		{
			ILOGTimelineRow lRow = new ILOGTimelineRow(new SimpleGanttModel());
			lRow.PageNumber = xiPage;
			lRow.ProjectProcessRow = xiProjectProcess;
			lRow.ActivityGroupHeaderRow = xiHeader;
			return lRow;
		}

		private static bool Shows(eShowProjectProcess xiShow, int xiPage, ILOGTimelineRow xiRow)
		{
			return new ILOGRowFilter(xiPage, xiShow).FilterRow(xiRow);
		}

		[Fact]
		public void AnOrdinaryRowShowsOnlyOnItsOwnPage()
		{
			ILOGTimelineRow lRow = Row(2, false, false);
			Assert.True(Shows(eShowProjectProcess.Hide, 2, lRow));
			Assert.False(Shows(eShowProjectProcess.Hide, 1, lRow));
			Assert.False(Shows(eShowProjectProcess.Tasks, 3, lRow));
			Assert.False(new ILOGRowFilter(2, eShowProjectProcess.Hide).FilterRow("not a row"));
		}

		[Fact]
		public void TheProjectProcessRowFollowsTheShowSetting()
		{
			ILOGTimelineRow lRow = Row(5, true, false);
			Assert.True(Shows(eShowProjectProcess.Tasks, 1, lRow));
			Assert.True(Shows(eShowProjectProcess.Tasks, 3, lRow));
			Assert.True(Shows(eShowProjectProcess.ShowAlways, 1, lRow));
			Assert.False(Shows(eShowProjectProcess.ShowAlways, 2, lRow));
			Assert.True(Shows(eShowProjectProcess.Project, 1, lRow));
			Assert.False(Shows(eShowProjectProcess.Project, 2, lRow));
			Assert.False(Shows(eShowProjectProcess.Hide, 1, lRow));
		}

		[Fact]
		public void TheActivityGroupHeaderRowsFollowTheShowSetting()
		{
			ILOGTimelineRow lRow = Row(5, false, true);
			Assert.True(Shows(eShowProjectProcess.Tasks, 4, lRow));
			Assert.True(Shows(eShowProjectProcess.ShowAlways, 1, lRow));
			Assert.False(Shows(eShowProjectProcess.ShowAlways, 2, lRow));
			Assert.False(Shows(eShowProjectProcess.Project, 1, lRow));
			Assert.True(Shows(eShowProjectProcess.Project, 2, lRow));
			Assert.True(Shows(eShowProjectProcess.Hide, 1, lRow));
			Assert.False(Shows(eShowProjectProcess.Hide, 2, lRow));
		}

		[Fact]
		public void ChangingThePageTellsTheListenersOnlyWhenThePageDiffers()
		{
			ILOGRowFilter lFilter = new ILOGRowFilter(1, eShowProjectProcess.Hide);
			int lChanges = 0;
			lFilter.RowFilterChanged += delegate { lChanges++; };

			lFilter.PageNumberToDisplay = 1;
			Assert.Equal(0, lChanges);
			lFilter.PageNumberToDisplay = 2;
			Assert.Equal(1, lChanges);
			Assert.True(lFilter.FilterRow(Row(2, false, false)));
		}
	}

	/// <summary>
	/// The order the timeline puts its rows in: by sort order, ties broken by row type.
	/// </summary>
	public class TimelineSortTests
	{
		private static ILOGTimelineRow Row(int xiSortOrder, eILOGTimelineRowType xiType)
		{
			ILOGTimelineRow lRow = new ILOGTimelineRow(new SimpleGanttModel());
			lRow.SortOrder = xiSortOrder;
			lRow.RowType = xiType;
			return lRow;
		}

		[Fact]
		public void RowsGoBySortOrderThenGutterNormalLabel()
		{
			TimelineSort lAscending = new TimelineSort(true);
			Assert.True(lAscending.Compare(Row(1, eILOGTimelineRowType.LabelRow), Row(2, eILOGTimelineRowType.GutterRow)) < 0);

			ArrayList lRows = new ArrayList();
			ILOGTimelineRow lLabel = Row(3, eILOGTimelineRowType.LabelRow);
			ILOGTimelineRow lNormal = Row(3, eILOGTimelineRowType.NormalRow);
			ILOGTimelineRow lGutter = Row(3, eILOGTimelineRowType.GutterRow);
			lRows.Add(lLabel);
			lRows.Add(lNormal);
			lRows.Add(lGutter);
			lRows.Sort(lAscending);
			Assert.Same(lGutter, lRows[0]);
			Assert.Same(lNormal, lRows[1]);
			Assert.Same(lLabel, lRows[2]);

			lRows.Sort(new TimelineSort(false));
			Assert.Same(lLabel, lRows[0]);
			Assert.Same(lNormal, lRows[1]);
			Assert.Same(lGutter, lRows[2]);
		}

		[Fact]
		public void ComparingSomethingThatIsNoRowIsRefused()
		{
			Assert.Throws<InvalidParameterException>(() => new TimelineSort(true).Compare("x", Row(1, eILOGTimelineRowType.NormalRow)));
		}
	}

	/// <summary>
	/// The timeline row's count of the items hidden on each date.
	/// </summary>
	public class TimelineRowHiddenItemTests
	{
		[Fact]
		public void HiddenItemsAreCountedPerDate()
		{
			ILOGTimelineRow lRow = new ILOGTimelineRow(new SimpleGanttModel());
			Assert.False(lRow.ContainsHiddenItems);

			DateTime lFirst = new DateTime(2026, 3, 2);
			DateTime lSecond = new DateTime(2026, 3, 9);
			lRow.DateContainsHiddenItem(lFirst);
			lRow.DateContainsHiddenItem(lFirst);
			lRow.DateContainsHiddenItem(lSecond);

			Assert.True(lRow.ContainsHiddenItems);
			Assert.Equal(2, lRow.GetHiddenItemCount(lFirst));
			Assert.Equal(1, lRow.GetHiddenItemCount(lSecond));
			Assert.Equal(2, lRow.HiddenItemDates.Count);
		}
	}

	/// <summary>
	/// The cache of chart changes that the timeline turns into data model requests once an edit
	/// ends: changes are filed under the data item they touch.
	/// </summary>
	public class TimelineEventCacheTests
	{
		private static ILOGTimelineRow RowOf(TimelineRow xiDataRow)
		{
			ILOGTimelineRow lRow = new ILOGTimelineRow(new SimpleGanttModel());
			lRow.DataItem = xiDataRow;
			return lRow;
		}

		[Fact]
		public void ChangesAreFiledUnderTheirDataItemInArrivalOrder()
		{
			TimelineRow lDataRow = new TimelineRow();
			TimelineRow lOtherDataRow = new TimelineRow();
			ILOGTimelineRow lRow = RowOf(lDataRow);
			ILOGTimelineRow lOtherRow = RowOf(lOtherDataRow);

			ILOGEventCache lCache = new ILOGEventCache();
			ResourcesChangeEventArgs lFirst = new ResourcesChangeEventArgs(lRow);
			ResourcesChangeEventArgs lOther = new ResourcesChangeEventArgs(lOtherRow);
			ResourcesChangeEventArgs lSecond = new ResourcesChangeEventArgs(lRow);
			lCache.AddEventToCache(lFirst);
			lCache.AddEventToCache(lOther);
			lCache.AddEventToCache(lSecond);

			Assert.Equal(2, lCache.ItemsAffected.Count);
			ArrayList lEvents = lCache.GetEventsByDataItem(lDataRow);
			Assert.Equal(2, lEvents.Count);
			Assert.Same(lFirst, lEvents[0]);
			Assert.Same(lSecond, lEvents[1]);

			lCache.Clear();
			Assert.Equal(0, lCache.ItemsAffected.Count);
			Assert.Empty(lCache.GetEventsByDataItem(lDataRow));
		}

		[Fact]
		public void ChangesWithNoDataItemAreDroppedAndOtherEventsRefused()
		{
			ILOGEventCache lCache = new ILOGEventCache();
			lCache.AddEventToCache(new ResourcesChangeEventArgs(new ILOGTimelineRow(new SimpleGanttModel())));
			lCache.AddEventToCache(new ReservationsChangeEventArgs());
			Assert.Equal(0, lCache.ItemsAffected.Count);

			Assert.Throws<InvalidParameterException>(() => lCache.AddEventToCache(EventArgs.Empty));
		}
	}

	/// <summary>
	/// What the timeline asks of the data model for a batch of chart edits to an activity group.
	/// </summary>
	public class TimelineActivityGroupEventTests
	{
		[Fact]
		public void AGroupAddedOnTheChartIsSentAsACreateRequest()
		{
			ArrayList lEvents = new ArrayList();
			lEvents.Add(new ActivitiesChangeEventArgs(ActivitiesAction.Added, null));
			bool lNew;
			EventArgs[] lArgs = new ActivityGroupEventHelper(lEvents, new ActivityGroup(), null).ProcessEvents(out lNew);
			Assert.True(lNew);
			Assert.IsType<ControlItemCreatedEventArgs>(Assert.Single(lArgs));
		}
	}
}
