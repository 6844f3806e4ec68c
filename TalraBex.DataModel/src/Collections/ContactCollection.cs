using System;
using System.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;

namespace TalraBex.DataModel.Collections
{
	/// <summary>
	/// The Contact objects of one parent, or a free list of them when made without a parent.
	/// </summary>
	[Serializable]
	public class ContactCollection : TalraBexCollectionBase, IContactCollectionRO
	{
		public ContactCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public ContactCollection()
		{
		}

		public new Contact this [int index]
		{
			get { return (Contact) InnerList[index]; }
			set { base[index] = value; }
		}

		IContactRO IContactCollectionRO.this[int index]
		{
			get { return this[index]; }
		}

		IContactCollectionRO IContactCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			return (IContactCollectionRO) Sort(xiComparer);
		}

		IContactCollectionRO IContactCollectionRO.Sort(IComparer xiComparer)
		{
			return (IContactCollectionRO) Sort(xiComparer);
		}

		IContactCollectionRO IContactCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (IContactCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		IContactCollectionRO IContactCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (IContactCollectionRO) Filter(xiFilter);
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
