using System;
using System.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Collections
{
	/// <summary>
	/// The Issue objects of one parent, or a free list of them when made without a parent.
	/// </summary>
	[Serializable]
	public class IssueCollection : TalraBexCollectionBase, IIssueCollectionRO
	{
		public IssueCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public IssueCollection()
		{
		}

		public new Issue this [int index]
		{
			get { return (Issue) InnerList[index]; }
			set { base[index] = value; }
		}

		IIssueRO IIssueCollectionRO.this[int index]
		{
			get { return this[index]; }
		}

		IIssueCollectionRO IIssueCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			return (IIssueCollectionRO) Sort(xiComparer);
		}

		IIssueCollectionRO IIssueCollectionRO.Sort(IComparer xiComparer)
		{
			return (IIssueCollectionRO) Sort(xiComparer);
		}

		IIssueCollectionRO IIssueCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (IIssueCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		IIssueCollectionRO IIssueCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (IIssueCollectionRO) Filter(xiFilter);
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
