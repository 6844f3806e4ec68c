using System;
using System.Collections.Generic;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;
using TalraBex.Pagination;
using Xunit;

namespace TalraBex.Tests
{
	/// <summary>
	/// The action list's pagination helper: the action list's view controller hands GridHelper the
	/// project's events through the grid's filter and sort order, and GridHelper lays them out one
	/// control item assignment each, page by page, measuring the rows on an action list grid of its
	/// own. That grid stands on the UltraGrid stand-in, which has no component licence check.
	/// </summary>
	[Collection("DataModel")]
	public class ActionListPaginationTests : IDisposable
	{
		public void Dispose()
		{
			Interface.Instance.CloseFile();
		}

		private static Project ProjectWithActions(int xiCount, out List<Event> xoActions)
		{
			Project lProject = Interface.Instance.CreateNewProject(true, null);
			DateTime lStart = new DateTime(2024, 3, 4);

			ActivityGroup lGroup = lProject.ActivityGroupsRoot.CreateItem(Guid.NewGuid());
			lGroup.Title = "Build";
			lGroup.Type = eActivityGroupType.Normal;
			lGroup.StartDate = lStart;
			lGroup.EndDate = lStart.AddDays(xiCount + 10);
			lGroup.ResponsibleContact = lProject.Contacts[0];
			lGroup.TimelineRow = lProject.TimelineRows[1];
			SubActivityGroup lSub = lProject.SubActivityGroupsRoot.CreateItem(Guid.NewGuid());
			lSub.Title = "Build activities";
			lSub.StartDate = lGroup.StartDate;
			lSub.EndDate = lGroup.EndDate;
			lGroup.SubActivityGroups.Add(lSub);
			lProject.ActivityGroups.Add(lGroup);

			xoActions = new List<Event>();
			for (int i = 0; i < xiCount; i++)
			{
				Event lAction = (Event) Interface.Instance.CreateObjectFromType(typeof(Event), Guid.NewGuid(), false);
				lAction.EventType = eEventType.Action;
				lAction.Comment = "Action " + (i + 1);
				lAction.DueDate = lStart.AddDays(i + 1);
				lSub.Events.Add(lAction);
				xoActions.Add(lAction);
			}
			return lProject;
		}

		/// <summary>
		/// Paginates the action list as ActionListViewController.RetrieveData and Repaginate do.
		/// </summary>
		private static FilterableCollection Paginate(Project xiProject, out GridHelper xoHelper)
		{
			ControlState lState = xiProject.ViewState(eViewType.ActionList).GetControlState(eControlType.ActionList);
			IEventCollectionRO lData = xiProject.Events.Filter(lState.Filter);
			if (lState.SortOrder != null)
			{
				foreach (TalraBexCollectionComparer lComparer in lState.SortOrder)
				{
					lData = lData.Sort(lComparer);
				}
			}

			xoHelper = new GridHelper(lState, eViewType.ActionList);
			xoHelper.RepaginationRequiredHandler += delegate(object xiSender, ControlItemAssignment.RepaginationRequiredEventArgs xiArgs) { };
			xoHelper.AddViewData(lData);
			return xoHelper.Paginate();
		}

		[Fact]
		public void AFewActionsGoOneItemEachOnTheFirstPage()
		{
			List<Event> lActions;
			Project lProject = ProjectWithActions(3, out lActions);

			GridHelper lHelper;
			FilterableCollection lItems = Paginate(lProject, out lHelper);

			Assert.Equal(3, lItems.Count);
			List<object> lPlaced = new List<object>();
			foreach (ControlItemAssignment lItem in lItems)
			{
				Assert.IsType<GridControlItemAssignment>(lItem);
				Assert.Equal(1, lItem.PageNumber);
				Assert.True(lItem.Height > 0);
				lPlaced.Add(lItem.DataItem);
			}
			foreach (Event lAction in lActions)
			{
				Assert.Contains(lAction, lPlaced);
			}
			Assert.Equal(1, lHelper.ViewHeight);
			lHelper.Dispose();
		}

		[Fact]
		public void ActionsThatOverflowAPageRunOnPageByPage()
		{
			List<Event> lActions;
			Project lProject = ProjectWithActions(80, out lActions);

			GridHelper lHelper;
			FilterableCollection lItems = Paginate(lProject, out lHelper);

			Assert.Equal(80, lItems.Count);
			int lPage = 1;
			HashSet<object> lPlaced = new HashSet<object>();
			foreach (ControlItemAssignment lItem in lItems)
			{
				// Each item is on the page of the one before it or on the next one.
				Assert.InRange(lItem.PageNumber, lPage, lPage + 1);
				lPage = lItem.PageNumber;
				Assert.True(lPlaced.Add(lItem.DataItem));
			}
			Assert.True(lPage > 1);
			Assert.Equal(lPage, lHelper.ViewHeight);
			lHelper.Dispose();
		}

		[Fact]
		public void ActionsHiddenFromTheActionListAreLeftOut()
		{
			List<Event> lActions;
			Project lProject = ProjectWithActions(4, out lActions);
			lActions[1].ActionListHidden = true;

			GridHelper lHelper;
			FilterableCollection lItems = Paginate(lProject, out lHelper);

			Assert.Equal(3, lItems.Count);
			foreach (ControlItemAssignment lItem in lItems)
			{
				Assert.NotSame(lActions[1], lItem.DataItem);
			}
			lHelper.Dispose();
		}
	}
}
