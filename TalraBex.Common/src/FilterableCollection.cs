/*
 * Keeps an ordered list of arbitrary objects in the InnerList of CollectionBase and exposes the
 * usual list operations on it, writing a finest-level trace entry around every method except
 * ToString. Every member reads or writes InnerList directly, so the base class's OnInsert and
 * OnValidate hooks are never raised. Filter builds a new collection of the items a filter accepts
 * and leaves this one unchanged, while AddRange and Sort change this list in place.
 */
using System;
using System.Collections;

using TalraBex.Utils.Trace;

namespace TalraBex.Common
{
	public class FilterableCollection : CollectionBase, IEnumerable
	{
		public FilterableCollection()
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(207));
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(208));
		}

		public int Add(object xiItem)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(209));
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(210));
			// Duplicates are accepted here, unlike Insert, and the returned index is the Count
			// before the add.
			return InnerList.Add(xiItem);
		}

		public new int Count
		{
			get { return InnerList.Count; }
		}

		public object this[int index]
		{
			// An index below zero or not below Count throws ArgumentOutOfRangeException from the
			// underlying ArrayList.
			get { return InnerList[index]; }
			set { InnerList[index] = value; }
		}

		public bool IsReadOnly
		{
			get { return false; }
		}

		public new void RemoveAt(int index)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(211));
			InnerList.RemoveAt(index);
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(212));
		}

		public void Insert(int index, object value)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(213));
			// Contains compares with Equals, so a value equal to one already stored is skipped and
			// nothing tells the caller.
			if (!InnerList.Contains(value))
			{
				InnerList.Insert(index, value);
			}
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(214));
		}

		public bool Contains(object value)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(215));
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(216));
			return InnerList.Contains(value);
		}

		public new void Clear()
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(217));
			InnerList.Clear();
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(218));
		}

		public int IndexOf(object value)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(219));
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(220));
			return InnerList.IndexOf(value);
		}

		public bool IsFixedSize
		{
			get { return false; }
		}

		public bool IsSynchronized
		{
			get { return false; }
		}

		public void CopyTo(Array array, int index)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(221));
			InnerList.CopyTo(array, index);
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(222));
		}

		public object SyncRoot
		{
			// Callers needing thread safety must lock on this object themselves, as the list does
			// no locking.
			get { return InnerList.SyncRoot; }
		}

		/// <summary>
		/// Add an entire collection to this one
		/// </summary>
		/// <param name="xiItems"></param>
		public void AddRange(FilterableCollection xiItems)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(223));

			// A null argument is ignored; otherwise items are appended in the source's order.
			if (xiItems != null)
			{
				this.InnerList.AddRange(xiItems.InnerList);
			}

			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(224));
		}

		/// <summary>
		/// Sort the items
		/// </summary>
		/// <param name="xiComparer"></param>
		public void Sort(IComparer xiComparer)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(225));
			// A null comparer falls back to each item's IComparable, and equal items may change
			// order because the sort is not stable.
			InnerList.Sort(xiComparer);
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(226));
		}

		public FilterableCollection Filter(ITalraBexFilter xiFilter)
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(227));

			FilterableCollection Collection = new FilterableCollection();

			foreach (object o in InnerList)
			{
				// A null filter keeps every item, so Filter(null) gives a shallow copy that holds
				// the same object references.
				if (xiFilter == null || xiFilter.Filter(o))
				{
					Collection.InnerList.Add(o);
				}
			}

			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(228));
			return Collection;

		}

		public override string ToString()
		{
			if ((InnerList == null) || (InnerList.Count == 0))
			{
				// An empty list gives the base type name plus a fixed suffix, with no count.
				return base.ToString() + _garrovel_EncryptedStringManager.GetString(229);
			}

			string strVal = base.ToString() + _garrovel_EncryptedStringManager.GetString(230) +
							InnerList.Count + _garrovel_EncryptedStringManager.GetString(231);
			foreach (object o in InnerList)
			{
				// Each item is followed by the same separator, and a null item throws
				// NullReferenceException here.
				strVal = strVal + o.ToString() + _garrovel_EncryptedStringManager.GetString(18);
			}

			return strVal;
		}

		public new IEnumerator GetEnumerator()
		{
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(232));
			Trace.Write(eTraceLevel.Finest, _garrovel_EncryptedStringManager.GetString(233));
			// Changing the list while enumerating makes the enumerator throw
			// InvalidOperationException on its next step.
			return InnerList.GetEnumerator();
		}
	}
}
