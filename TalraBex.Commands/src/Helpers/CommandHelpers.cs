using System;
using System.Reflection;
using TalraBex.Common;
using TalraBex.Utils.Trace;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.Commands.Helpers
{
	/// <summary>
	/// Helper functions for manipulation of mulitple objects
	/// </summary>
	public class CommandHelpers
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public CommandHelpers()
		{
			Trace.Write(eTraceLevel.DUMP, "In constructor");
			Trace.Write(eTraceLevel.DUMP, "Out constructor");
		}

		/// <summary>
		/// Get the next (scheduled or status) row available within
		/// the specified time period
		/// </summary>
		/// <param name="xiStart">Start time for the proposed event</param>
		/// <param name="xiEnd">End time for the proposed event</param>
		/// <param name="xiCurrentAG">Current Activity Group</param>
		/// <param name="xiRowType">The type of the row to get</param>
		/// <param name="xiRowsToIgnore">Any rows to ignore</param>
		/// <returns>An event if one fits, null otherwise</returns>
		public static object NextTimelineRow(
			DateTime xiStart, 
			DateTime xiEnd, 
			IActivityGroupRO xiCurrentAG, 
			eTimelineRowType xiRowType,
			ITimelineRowRO[] xiRowsToIgnore)
		{
			// Default insert position is one past the current highest row sort order, so a new row
			// goes after every existing row.
			return NextTimelineRow(xiStart, xiEnd, xiCurrentAG, xiRowType, xiRowsToIgnore, TimelineRow.HighestRowSortOrder() + 1);
		}

		/// <summary>
		/// Get the next (scheduled or status) row available within
		/// the specified time period
		/// </summary>
		/// <param name="xiStart">Start time for the proposed event</param>
		/// <param name="xiEnd">End time for the proposed event</param>
		/// <param name="xiCurrentAG">Current Activity Group</param>
		/// <param name="xiRowType">The type of the row to get</param>
		/// <param name="xiRowsToIgnore">Any rows to ignore</param>
		/// <return>An event if one fits, null otherwise</return>
		public static object NextTimelineRow(
			DateTime xiStart, 
			DateTime xiEnd, 
			IActivityGroupRO xiCurrentAG, 
			eTimelineRowType xiRowType, 
			ITimelineRowRO[] xiRowsToIgnore,
			int xiInsertRowAt)
		{
			Trace.Write(eTraceLevel.DUMP, "In NextTimelineRow");
			object lRetVal = null;
			if (xiCurrentAG != null)
			{
				// With a current group, only the ReviewRow and StatusRow types are searched; any
				// other type leaves the result null and falls through to creating a row.
				if (xiRowType == eTimelineRowType.ReviewRow)
				{
					lRetVal = TimelineRow.FirstAvailableRow(xiStart, xiEnd, xiCurrentAG.TimelineReviewRow, 
						null, xiCurrentAG, xiRowType, xiRowsToIgnore);
				}
				else if (xiRowType == eTimelineRowType.StatusRow)
				{
					lRetVal = TimelineRow.FirstAvailableRow(xiStart, xiEnd, xiCurrentAG.TimelineRow, 
						null, xiCurrentAG, xiRowType, xiRowsToIgnore);
				}
			}
			else
			{
				// With no current group, the search runs without a starting row or group.
				lRetVal = TimelineRow.FirstAvailableRow(xiStart, xiEnd, null, null, null, xiRowType, xiRowsToIgnore);
			}

			// if the row is still null then create a new row
			if (lRetVal == null)
			{
				// Nothing is executed here: the caller receives an unexecuted CreateCommand for
				// the new row, so the result is either a row or a CreateCommand and must be
				// type-checked.
				System.Collections.Hashtable lProperties = new System.Collections.Hashtable();
				lProperties.Add(typeof(TimelineRow).GetProperty("Parent"), Interface.Instance.CurrentProject);
				lProperties.Add(typeof(TimelineRow).GetProperty("Type"), xiRowType);
				lProperties.Add(typeof(TimelineRow).GetProperty("SortOrder"), xiInsertRowAt);
				lRetVal = new CreateCommand(typeof(TimelineRow), lProperties);
			}

			Trace.Write(eTraceLevel.DUMP, "Out NextTimelineRow");
			return lRetVal;
		}
	}

	/// <summary>
	/// Helper class for merging ActivityGroups together.
	/// </summary>
	/// <remarks>
	/// Singleton
	/// MergeActivityGroupHelper.MergeActivityGroups is the only way to merge ActivityGroups
	/// together.
	/// </remarks>
	public class MergeActivityGroupHelper
	{
		private MergeActivityGroupHelper()
		{
			Trace.Write(eTraceLevel.DUMP, "In constructor");
			Trace.Write(eTraceLevel.DUMP, "Out constructor");
		}

		private static readonly MergeActivityGroupHelper mInstance = new MergeActivityGroupHelper();

		public static MergeActivityGroupHelper Instance
		{
			get {return mInstance;}
		}

		public IActivityGroupRO MergeActivityGroups(String xiNewGroupName, IActivityGroupRO xiMasterActivityGroup, 
			TalraBex.DataModel.Collections.ReadOnly.IActivityGroupCollectionRO xiGroupsToMerge)
		{
			Trace.Write(eTraceLevel.DUMP, "In MergeActivityGroups");

			// sub activity groups will be located in the Master Activity Group
			// Get access to the first subActivityGroup
			System.Collections.ArrayList lCommandList = new System.Collections.ArrayList();
			System.Reflection.PropertyInfo lActivityNameProperty = typeof(ActivityGroup).GetProperty("Title");

			System.Collections.Specialized.ListDictionary lNameProperties = new System.Collections.Specialized.ListDictionary();
			lNameProperties.Add(lActivityNameProperty, xiNewGroupName);
			// The rename of the master group is queued first; every change below is only queued,
			// and all run together as one CommandGroup.
			lCommandList.Add(new UpdateCommand(xiMasterActivityGroup, lNameProperties));

			// the first ISubActivityGroup of the masterActivityGroup
			ISubActivityGroupRO lMasterSubActivityGroup = null;

			// Indexing position 0 assumes the master has at least one sub group; if it is null,
			// moved events are assigned a null sub group.
			if (xiMasterActivityGroup.SubActivityGroups[0] != null)
			{
				lMasterSubActivityGroup = xiMasterActivityGroup.SubActivityGroups[0];
			}

			System.Collections.Hashtable lMaxSortOrder = null;

			foreach(IActivityGroupRO ag in xiGroupsToMerge)
			{
				// no need to move the info to itself
				if (ag != xiMasterActivityGroup)
				{
					// change bullet association
					IBulletCollectionRO bc = BulletListFromAG(ag);
					foreach(IBulletRO b in bc)
					{
						System.Collections.Specialized.ListDictionary lBatchMasterProjectProperties = new System.Collections.Specialized.ListDictionary();
						PropertyInfo lBatchMasterProjectProperty = typeof(Bullet).GetProperty("Parent");
						lBatchMasterProjectProperties.Add(lBatchMasterProjectProperty, xiMasterActivityGroup);
						lCommandList.Add(new UpdateCommand(b, lBatchMasterProjectProperties));
					}

					// Lazily instantiate maximum sort order table when the first group to merge is encountered
					if (lMaxSortOrder == null)
					{
						lMaxSortOrder = new System.Collections.Hashtable();

						IBulletCollectionRO lCommentBullets = BulletListFromAG(xiMasterActivityGroup);

						foreach(IBulletRO lCommentBullet in lCommentBullets)
						{
							System.Collections.Specialized.ListDictionary bullProperties = new System.Collections.Specialized.ListDictionary();
							PropertyInfo sortProperty = typeof(Bullet).GetProperty("SortOrder");
							bullProperties.Add(sortProperty, lCommentBullet.SortOrder);
							// Rewrites each master bullet with its current sort order, leaving the
							// value unchanged.
							lCommandList.Add(new UpdateCommand(lCommentBullet, bullProperties));

							if (!lMaxSortOrder.ContainsKey(lCommentBullet.Type))
							{
								lMaxSortOrder.Add(lCommentBullet.Type, lCommentBullet.SortOrder);
							}
							else if (lCommentBullet.SortOrder > (System.Int32)lMaxSortOrder[lCommentBullet.Type])
							{
								lMaxSortOrder[lCommentBullet.Type] = lCommentBullet.SortOrder;
							}
						}
					}

					int lBulletSortOrder = 0;
					// update the bullet sort order
					IBulletCollectionRO lBullets = BulletListFromAG(ag);
					foreach (IBulletRO lBullet in lBullets)
					{
						System.Collections.Specialized.ListDictionary lProperties = new System.Collections.Specialized.ListDictionary();
						PropertyInfo lSortProperty = typeof(Bullet).GetProperty("SortOrder");

						if (lMaxSortOrder.ContainsKey(lBullet.Type))
						{
							lBulletSortOrder = (System.Int32)lMaxSortOrder[lBullet.Type];
							lBulletSortOrder++;
							lMaxSortOrder[lBullet.Type] = lBulletSortOrder;
						}
						else
						{
							// A type the master lacks starts at 0 and is then recorded, so the
							// next bullet of that type gets 1.
							lBulletSortOrder = 0;
							lMaxSortOrder.Add(lBullet.Type, lBulletSortOrder);
						}

						lProperties.Add(lSortProperty, lBulletSortOrder);
						lCommandList.Add(new UpdateCommand(lBullet, lProperties));
					}

					// Move events to the first subactivity group
					foreach(ISubActivityGroupRO lSubActivity in ag.SubActivityGroups)
					{
						if(lSubActivity.Events != null)
						{
							foreach(Event e in lSubActivity.Events)
							{
								PropertyInfo lSubActivityGroup = typeof(Event).GetProperty("SubActivityGroup");
								System.Collections.Specialized.ListDictionary lEventProperties = new System.Collections.Specialized.ListDictionary();
								lEventProperties.Add(lSubActivityGroup, lMasterSubActivityGroup);
								lCommandList.Add(new UpdateCommand(e, lEventProperties));
							}
						}
					}
				}
			}

			// delete all other groups that were merged
			foreach(ActivityGroup ag in xiGroupsToMerge)
			{
				if (ag != xiMasterActivityGroup)
				{
					lCommandList.Add(new DestroyCommand(ag));
				}
			}

			// execute the command group
			CommandGroup lC = new CommandGroup(lCommandList);

			// The group runs as one command through the command manager.
			CommandManager.Instance.ExecuteCommand(lC);
			
			Trace.Write(eTraceLevel.DUMP, "Out MergeActivityGroups");
			return xiMasterActivityGroup;
		}

		/// <summary>
		/// Create a master list from the six bullet lists
		/// </summary>
		/// <param name="lActivityGroup">A reference back to the activity group.</param>
		/// <returns>A collection of all the bullets in a list format.</returns>
		private IBulletCollectionRO BulletListFromAG(IActivityGroupRO lActivityGroup)
		{
			Trace.Write(eTraceLevel.DUMP, "In BulletListFromAG");

			// Built in a fixed order: deliverable, key issue, objective, success metric, budget,
			// comment. Each source is cast to BulletCollection, so any other implementation
			// throws.
			BulletCollection lBulletList = new BulletCollection();

			lBulletList.AddRange((BulletCollection)lActivityGroup.DeliverableBullets);
			lBulletList.AddRange((BulletCollection)lActivityGroup.KeyIssueBullets);
			lBulletList.AddRange((BulletCollection)lActivityGroup.ProjectObjectiveBullets);
			lBulletList.AddRange((BulletCollection)lActivityGroup.SuccessMetricBullets);
			lBulletList.AddRange((BulletCollection)lActivityGroup.BudgetBullets);
			lBulletList.AddRange((BulletCollection)lActivityGroup.CommentBullets);
			
			Trace.Write(eTraceLevel.DUMP, "Out BulletListFromAG");
			return lBulletList;
		}
	}
}
