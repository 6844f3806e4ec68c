using System;
using System.Collections;
using System.Reflection;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Collections
{
	/// <summary>
	/// The TimelineRow objects of one parent, or a free list of them when made without a parent.
	/// </summary>
	[Serializable]
	public class TimelineRowCollection : SortedCollectionBase, ITimelineRowCollectionRO
	{
		public TimelineRowCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public TimelineRowCollection()
		{
		}

		public new TimelineRow this [int index]
		{
			get { return (TimelineRow) InnerList[index]; }
			set { base[index] = value; }
		}

		ITimelineRowRO ITimelineRowCollectionRO.this[int index]
		{
			get { return this[index]; }
		}

		ITimelineRowCollectionRO ITimelineRowCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			return (ITimelineRowCollectionRO) Sort(xiComparer);
		}

		ITimelineRowCollectionRO ITimelineRowCollectionRO.Sort(IComparer xiComparer)
		{
			return (ITimelineRowCollectionRO) Sort(xiComparer);
		}

		ITimelineRowCollectionRO ITimelineRowCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (ITimelineRowCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		ITimelineRowCollectionRO ITimelineRowCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (ITimelineRowCollectionRO) Filter(xiFilter);
		}

		IProjectDataObjectBaseRO ITalraBexCollectionBaseRO.this [int index]
		{
			get { return this[index]; }
		}

		ITalraBexCollectionBaseRO ITalraBexCollectionBaseRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			return (ITalraBexCollectionBaseRO) Sort(xiComparer);
		}

		ITalraBexCollectionBaseRO ITalraBexCollectionBaseRO.Sort(IComparer xiComparer)
		{
			return (ITalraBexCollectionBaseRO) Sort(xiComparer);
		}

		ITalraBexCollectionBaseRO ITalraBexCollectionBaseRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (ITalraBexCollectionBaseRO) Filter(xiFilter);
		}

		ITalraBexCollectionBaseRO ITalraBexCollectionBaseRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (ITalraBexCollectionBaseRO) Filter(xiFilter, xiFirstOccurrence);
		}

		public override Type CollectionType
		{
			get { return typeof(TimelineRow); }
		}

		public override PropertyInfo SortOrderInfo
		{
			get { return typeof(TimelineRow).GetProperty("SortOrder"); }
		}

		public override FieldInfo SortOrderFieldInfo
		{
			get { return typeof(TimelineRow).GetField("mSortOrder", BindingFlags.NonPublic | BindingFlags.Instance); }
		}

		/// <summary>
		/// Each kind of TimelineRow is numbered on its own.
		/// </summary>
		public override PropertyInfo ObjectTypeInfo
		{
			get { return typeof(TimelineRow).GetProperty("Type"); }
		}

		/// <summary>
		/// A new sort order moves the item to that place among its kind; a new kind takes it out
		/// of the old kind's numbering and into the new one's.
		/// </summary>
		public override void CollectionObjectChanged(object xiSender, DataObjectUpdatedEventArgs xiArgs)
		{
			TimelineRow lItem = xiSender as TimelineRow;
			if (lItem == null || !Contains(lItem) || xiArgs.UpdatedObject != lItem)
			{
				return;
			}

			if (xiArgs.PropertyName == SortOrderInfo.Name && xiArgs.NewValue is int)
			{
				UpdateCollectionSortOrders(lItem, (int) xiArgs.NewValue, false);
			}
			else if (xiArgs.PropertyName == ObjectTypeInfo.Name && xiArgs.OldValue != null)
			{
				UpdateCollectionSortOrders(lItem, lItem.SortOrder, true, xiArgs.OldValue);
				UpdateCollectionSortOrders(lItem, lItem.SortOrder, false);
			}
		}

		/// <summary>
		/// The main timeline row standing at the same place as the given review row.
		/// </summary>
		public ITimelineRowRO MainRowFromReviewRow(ITimelineRowRO xiReviewRow)
		{
			foreach (TimelineRow lRow in InnerList)
			{
				if (lRow.Type == eTimelineRowType.MainTimeline && lRow.SortOrder == xiReviewRow.SortOrder)
				{
					return lRow;
				}
			}
			return null;
		}

		/// <summary>
		/// The sort order that a main timeline row takes to stand beside the review row of the
		/// given sort order: the same place, or the end of the main rows when they are fewer.
		/// </summary>
		public int MainSortOrderFromReview(int xiReviewSortOrder)
		{
			int lMainRows = 0;
			foreach (TimelineRow lRow in InnerList)
			{
				if (lRow.Type == eTimelineRowType.MainTimeline)
				{
					lMainRows++;
				}
			}
			return Math.Min(xiReviewSortOrder, lMainRows);
		}
	}
}
