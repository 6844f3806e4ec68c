using System;
using System.Collections;

using TalraBex.Common;
using TalraBex.DataModel.Filters;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Base of every collection of data objects. A collection made with a relationship and a
	/// parent links each item it takes in to that parent, and unlinks each item it lets go.
	/// Sort and Filter give a new, unlinked collection of the same type.
	/// </summary>
	[Serializable]
	public class TalraBexCollectionBase : IList
	{
		protected ArrayList mInnerList = new ArrayList();
		protected eRelationship mRelationship;
		protected ProjectDataObjectBase mParent;

		public TalraBexCollectionBase(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
		{
			mRelationship = xiRelationship;
			mParent = xiParent;
		}

		public TalraBexCollectionBase() : this(eRelationship.Null, null)
		{
		}

		protected ArrayList InnerList
		{
			get { return mInnerList; }
		}

		public ProjectDataObjectBase this[int index]
		{
			get { return (ProjectDataObjectBase) mInnerList[index]; }
			set
			{
				ProjectDataObjectBase lExisting = mInnerList[index] as ProjectDataObjectBase;
				mInnerList[index] = value;
				UnlinkItem(lExisting);
				LinkItem(value);
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (ProjectDataObjectBase) value; }
		}

		public int Count
		{
			get { return mInnerList.Count; }
		}

		public object SyncRoot
		{
			get { return mInnerList.SyncRoot; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public virtual int Add(ProjectDataObjectBase xiItem)
		{
			Trace.Write(eTraceLevel.VERY_VERBOSE, "TalraBexCollectionBase.Add");
			int lIndex = mInnerList.Add(xiItem);
			LinkItem(xiItem);
			return lIndex;
		}

		public int Add(object xiItem)
		{
			return Add((ProjectDataObjectBase) xiItem);
		}

		public void AddRange(ICollection xiItems)
		{
			if (xiItems != null)
			{
				foreach (object lItem in xiItems)
				{
					Add(lItem);
				}
			}
		}

		public virtual void Insert(int index, object value)
		{
			mInnerList.Insert(index, value);
			LinkItem(value as ProjectDataObjectBase);
		}

		public virtual void Remove(object xiItem)
		{
			int lIndex = mInnerList.IndexOf(xiItem);
			if (lIndex >= 0)
			{
				mInnerList.RemoveAt(lIndex);
				UnlinkItem(xiItem as ProjectDataObjectBase);
			}
		}

		public virtual void RemoveAt(int index)
		{
			object lItem = mInnerList[index];
			mInnerList.RemoveAt(index);
			UnlinkItem(lItem as ProjectDataObjectBase);
		}

		/// <summary>
		/// Takes every item out, unlinking each from the parent.
		/// </summary>
		public void RemoveAll()
		{
			while (mInnerList.Count > 0)
			{
				RemoveAt(mInnerList.Count - 1);
			}
		}

		/// <summary>
		/// Empties the list without touching the items' links.
		/// </summary>
		public void Clear()
		{
			mInnerList.Clear();
		}

		/// <summary>
		/// The collection stops speaking for its parent: later changes link nothing.
		/// </summary>
		public void DeleteParentLink()
		{
			mParent = null;
			mRelationship = eRelationship.Null;
		}

		public bool Contains(object xiItem)
		{
			return mInnerList.Contains(xiItem);
		}

		public int IndexOf(object xiItem)
		{
			return mInnerList.IndexOf(xiItem);
		}

		public void CopyTo(Array xiArray, int xiIndex)
		{
			mInnerList.CopyTo(xiArray, xiIndex);
		}

		public IEnumerator GetEnumerator()
		{
			return mInnerList.GetEnumerator();
		}

		/// <summary>
		/// A new collection of this type, unlinked, holding the items in the comparer's order.
		/// Equal items keep their order, so sorts applied one after another nest.
		/// </summary>
		public TalraBexCollectionBase Sort(IComparer xiComparer)
		{
			TalraBexCollectionBase lResult = NewEmptyCollection();
			lResult.mInnerList.AddRange(StableSort.Sort(mInnerList, xiComparer));
			return lResult;
		}

		public TalraBexCollectionBase Sort(TalraBexCollectionComparer xiComparer)
		{
			return Sort((IComparer) xiComparer);
		}

		public TalraBexCollectionBase Filter(TalraBexCollectionFilter xiFilter)
		{
			return Filter(xiFilter, false);
		}

		/// <summary>
		/// A new collection of this type, unlinked, holding the items that pass the filter; with
		/// xiFirstOccurrence only the first such item.
		/// </summary>
		public TalraBexCollectionBase Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			TalraBexCollectionBase lResult = NewEmptyCollection();
			foreach (object lItem in mInnerList)
			{
				if (xiFilter == null || xiFilter.Filter == null || xiFilter.Filter.Filter(lItem))
				{
					lResult.mInnerList.Add(lItem);
					if (xiFirstOccurrence)
					{
						break;
					}
				}
			}
			return lResult;
		}

		private TalraBexCollectionBase NewEmptyCollection()
		{
			return (TalraBexCollectionBase) Activator.CreateInstance(GetType(), new object[] { eRelationship.Null, null });
		}

		private void LinkItem(ProjectDataObjectBase xiItem)
		{
			if (xiItem != null && mParent != null && mRelationship != eRelationship.Null)
			{
				xiItem.AddLink(mRelationship, mParent);
				xiItem.OnValueChanged += mParent.mChildHandler;
			}
		}

		private void UnlinkItem(ProjectDataObjectBase xiItem)
		{
			if (xiItem != null && mParent != null && mRelationship != eRelationship.Null)
			{
				xiItem.OnValueChanged -= mParent.mChildHandler;
				xiItem.DeleteLink(mRelationship, mParent);
			}
		}
	}
}
