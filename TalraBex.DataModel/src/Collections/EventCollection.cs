using System;
using System.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Collections
{
	/// <summary>
	/// The Event objects of one parent, or a free list of them when made without a parent.
	/// </summary>
	[Serializable]
	public class EventCollection : TalraBexCollectionBase, IEventCollectionRO
	{
		public EventCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public EventCollection()
		{
		}

		public new Event this [int index]
		{
			get { return (Event) InnerList[index]; }
			set { base[index] = value; }
		}

		IEventRO IEventCollectionRO.this[int index]
		{
			get { return this[index]; }
		}

		IEventCollectionRO IEventCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			return (IEventCollectionRO) Sort(xiComparer);
		}

		IEventCollectionRO IEventCollectionRO.Sort(IComparer xiComparer)
		{
			return (IEventCollectionRO) Sort(xiComparer);
		}

		IEventCollectionRO IEventCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (IEventCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		IEventCollectionRO IEventCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (IEventCollectionRO) Filter(xiFilter);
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

		/// <summary>
		/// The number of rows needed to show the events due between the two dates without any
		/// two overlapping, each event taking xiEventDuration days from its due date (and, in
		/// review mode, from its baseline due date as well).
		/// </summary>
		public int EventOverlaps(float xiEventDuration, DateTime xiStartDate, DateTime xiEndDate, bool xiReviewMode, bool xiShowBaselineEventText, TalraBex.DataModel.UIState.eControlType xiControlType)
		{
			ArrayList lStarts = new ArrayList();
			foreach (Event lEvent in InnerList)
			{
				if (lEvent.DueDate >= xiStartDate && lEvent.DueDate <= xiEndDate)
				{
					lStarts.Add(lEvent.DueDate);
				}
				if (xiReviewMode && lEvent.BaselineDueDate != lEvent.DueDate &&
					lEvent.BaselineDueDate >= xiStartDate && lEvent.BaselineDueDate <= xiEndDate)
				{
					lStarts.Add(lEvent.BaselineDueDate);
				}
			}
			lStarts.Sort();

			// Each row remembers when its last event ends; an event goes into the first row free
			// by its date, or opens a new row.
			ArrayList lRowEnds = new ArrayList();
			foreach (DateTime lStart in lStarts)
			{
				bool lPlaced = false;
				for (int i = 0; i < lRowEnds.Count; i++)
				{
					if ((DateTime) lRowEnds[i] <= lStart)
					{
						lRowEnds[i] = lStart.AddDays(xiEventDuration);
						lPlaced = true;
						break;
					}
				}
				if (!lPlaced)
				{
					lRowEnds.Add(lStart.AddDays(xiEventDuration));
				}
			}
			return lRowEnds.Count;
		}
	}
}
