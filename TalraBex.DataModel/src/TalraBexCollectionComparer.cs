using System;
using System.Collections;

namespace TalraBex.DataModel
{
	/// <summary>
	/// A comparer for sorting a collection of data objects: the relationship names the collection
	/// (when a data object sorts one of its own), the inner comparer gives the order, and the
	/// child comparers order the related collections beneath.
	/// </summary>
	[Serializable]
	public class TalraBexCollectionComparer : IComparer
	{
		protected eRelationship mRelationship;
		protected IComparer mComparer;
		protected TalraBexCollectionComparer[] mChildComparers;

		public TalraBexCollectionComparer(eRelationship xiRelationship, IComparer xiComparer)
			: this(xiRelationship, xiComparer, null)
		{
		}

		public TalraBexCollectionComparer(eRelationship xiRelationship, IComparer xiComparer, TalraBexCollectionComparer[] xiChildComparers)
		{
			mRelationship = xiRelationship;
			mComparer = xiComparer;
			mChildComparers = xiChildComparers;
		}

		public eRelationship Relationship
		{
			get { return mRelationship; }
		}

		public IComparer Comparer
		{
			get { return mComparer; }
		}

		public TalraBexCollectionComparer[] ChildComparers
		{
			get { return mChildComparers; }
		}

		public virtual int Compare(object x, object y)
		{
			return mComparer.Compare(x, y);
		}
	}
}
