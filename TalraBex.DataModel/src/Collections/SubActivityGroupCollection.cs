using System;
using System.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Collections
{
	/// <summary>
	/// The SubActivityGroup objects of one parent, or a free list of them when made without a parent.
	/// </summary>
	[Serializable]
	public class SubActivityGroupCollection : TalraBexCollectionBase, ISubActivityGroupCollectionRO
	{
		public SubActivityGroupCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public SubActivityGroupCollection()
		{
		}

		public new SubActivityGroup this [int index]
		{
			get { return (SubActivityGroup) InnerList[index]; }
			set { base[index] = value; }
		}

		ISubActivityGroupRO ISubActivityGroupCollectionRO.this[int index]
		{
			get { return this[index]; }
		}

		ISubActivityGroupCollectionRO ISubActivityGroupCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			return (ISubActivityGroupCollectionRO) Sort(xiComparer);
		}

		ISubActivityGroupCollectionRO ISubActivityGroupCollectionRO.Sort(IComparer xiComparer)
		{
			return (ISubActivityGroupCollectionRO) Sort(xiComparer);
		}

		ISubActivityGroupCollectionRO ISubActivityGroupCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (ISubActivityGroupCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		ISubActivityGroupCollectionRO ISubActivityGroupCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (ISubActivityGroupCollectionRO) Filter(xiFilter);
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
	}
}
