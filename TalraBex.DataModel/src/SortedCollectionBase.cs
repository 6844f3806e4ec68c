/*
 * Keeps a running 0-based sort-order number on the items of a collection. When sort-order
 * maintenance is on, each add, insert or remove renumbers the items through reflection. Derived
 * classes supply, through abstract members, the item type, the property read and the field written
 * for the sort order, and an optional property that splits items into groups numbered separately.
 * Each insertion subscribes the collection to the item's value-changed event, and each removal
 * unsubscribes it. While a project is loading, renumbering waits for a single load-complete
 * handler, which renumbers every group in one pass and then detaches itself.
 */
using System;
using System.Collections;
using System.Reflection;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Filters;

namespace TalraBex.DataModel
{
	[Serializable]
	public abstract class SortedCollectionBase : TalraBexCollectionBase
	{
		/// <summary>
		/// Off by default; while false, adds and removes neither renumber nor change item event
		/// subscriptions.
		/// </summary>
		protected bool	mMaintainSortOrders;
		/// <summary>
		/// Stops Instance_LoadComplete being subscribed more than once during one load; the handler
		/// clears it when it runs.
		/// </summary>
		private bool mLoadCompleteHandlerRegistered;

		public abstract System.Type CollectionType { get; }
		public abstract PropertyInfo SortOrderInfo { get; }
		public abstract FieldInfo SortOrderFieldInfo { get; }
		/// <summary>
		/// When null, all items share one numbering sequence; otherwise each distinct value of this
		/// property gets its own sequence.
		/// </summary>
		public abstract PropertyInfo ObjectTypeInfo { get; }

		public abstract void CollectionObjectChanged(object xiSender, DataObjectUpdatedEventArgs xiArgs);

		public SortedCollectionBase(eRelationship xiRelationship, ProjectDataObjectBase xiParent) : base(xiRelationship, xiParent)
		{
		}

		public SortedCollectionBase()
		{
		}

		#region ICollection Members

		public override int Add(ProjectDataObjectBase xiItem)
		{
			int lRetVal;

			lRetVal = base.Add(xiItem);
			ItemInserted(lRetVal, xiItem);

			return lRetVal;
		}

		public override void Insert(int index, object value)
		{
			base.Insert(index, value);
			ItemInserted(index, value);
		}

		public override void Remove(object xiItem)
		{
			int lIndex;

			// The index is read before removal, since the item can no longer be found afterwards.
			lIndex = this.IndexOf(xiItem);

			base.Remove(xiItem);

			ItemRemoved(lIndex, xiItem);
		}

		public override void RemoveAt(int index)
		{
			// The item is fetched before removal so it can still be passed to ItemRemoved.
			object lItem = this[index];

			base.RemoveAt(index);

			ItemRemoved(index, lItem);
		}
		#endregion

		protected void ItemRemoved(int index, object value)
		{
			if (mMaintainSortOrders)
			{
				// Items that are neither the collection type nor a subclass of it are left alone.
				if (value.GetType().Equals(CollectionType) || value.GetType().IsSubclassOf(CollectionType))
				{
					if (value is ProjectDataObjectBase)
					{
						ProjectDataObjectBase lProjectDataObjectBase = (ProjectDataObjectBase) value;
						lProjectDataObjectBase.OnValueChanged -= new DataObjectBase.ValueChangedEventHandler(this.CollectionObjectChanged);
					}

					// The item has already left this collection, so renumbering closes the gap it
					// left among the remaining items of its group.
					this.UpdateCollectionSortOrders(value as IProjectDataObjectBaseRO, (int) SortOrderInfo.GetValue(value, null), true);
				}
			}

		}

		protected void ItemInserted(int index, object value)
		{
			if (mMaintainSortOrders)
			{
				if (value.GetType().Equals(CollectionType) || value.GetType().IsSubclassOf(CollectionType))
				{
					if (value is ProjectDataObjectBase)
					{
						ProjectDataObjectBase lProjectDataObjectBase = (ProjectDataObjectBase) value;
						lProjectDataObjectBase.OnValueChanged += new DataObjectBase.ValueChangedEventHandler(this.CollectionObjectChanged);
					}

					// During loading, sort orders are kept as loaded and renumbered once when
					// loading completes.
					if (Interface.Instance.LoadingProjectFlag)
					{
						if (!mLoadCompleteHandlerRegistered)
						{
							mLoadCompleteHandlerRegistered = true;
							Interface.Instance.LoadComplete += new EventHandler(Instance_LoadComplete);
						}
					}
					else
					{
						this.UpdateCollectionSortOrders(value as IProjectDataObjectBaseRO, (int) SortOrderInfo.GetValue(value, null), false);
					}
				}
			}
		}

		public bool MaintainItemSortOrders
		{
			get
			{
				return mMaintainSortOrders;
			}
			set
			{
				mMaintainSortOrders = value;
			}
		}

		protected void UpdateCollectionSortOrders(IProjectDataObjectBaseRO xiAffectedItem, int xiValue, bool xiItemDeleted)
		{
			this.UpdateCollectionSortOrders(xiAffectedItem, xiValue, xiItemDeleted, null);
		}

		/// <summary>
		/// Renumbers a copy of the collection that leaves out the affected item. When
		/// ObjectTypeInfo is set, the copy keeps only the item's group, and a non-null xiType
		/// replaces the group value read from the item. Unless the item was deleted, it is put back
		/// at position xiValue, with values below 0 going to the front. Example: sorted A,B with a
		/// new C given 5 gives A0 B1 C2, since 5 &gt;= 2 appends.
		/// </summary>
		protected void UpdateCollectionSortOrders(IProjectDataObjectBaseRO xiAffectedItem, int xiValue, bool xiItemDeleted, object xiType)
		{
			int lLastValue = -1;
			TalraBexCollectionBase lClone;
			lClone = new TalraBexCollectionBase(eRelationship.Null, null);
			lClone.AddRange(this);

			lClone.Remove(xiAffectedItem);

			if (ObjectTypeInfo != null)
			{
				object lType = xiType;
				if (lType == null)
				{
					lType = ObjectTypeInfo.GetValue(xiAffectedItem, null);
				}
				TalraBexCollectionFilter lFilter = new TalraBexCollectionFilter(new GenericPropertyFilter(ObjectTypeInfo, lType, GenericPropertyFilter.eFilterType.Equals));
				lClone = lClone.Filter(lFilter);
			}

			// Sort the list 
			lClone = lClone.Sort(new GenericPropertyComparer(CollectionType, new PropertyInfo[] { SortOrderInfo }, true));

			// Work out the correct position for the item
			int lTargetIndex = xiValue;

			if (!xiItemDeleted)
			{
				if (lTargetIndex < 0)
				{
					lClone.Insert(0, xiAffectedItem);
				}
				else if (lTargetIndex >= lClone.Count)
				{
					lClone.Add(xiAffectedItem);
				}
				else
				{
					lClone.Insert(lTargetIndex, xiAffectedItem);
				}
			}

			foreach (object lItem in lClone)
			{
				int lItemSortOrder = (int) this.SortOrderInfo.GetValue(lItem, null);
				// The new numbers are written through SortOrderFieldInfo, while they are read
				// through SortOrderInfo.
				this.SortOrderFieldInfo.SetValue(lItem, ++lLastValue);
			}
		}

		/// <summary>
		/// Collects the distinct group values, then sorts and renumbers each group from 0. Without
		/// ObjectTypeInfo, the whole collection is renumbered as one sequence.
		/// </summary>
		private void Instance_LoadComplete(object sender, EventArgs e)
		{
			try
			{
				TalraBexCollectionBase lClone;
				lClone = new TalraBexCollectionBase(eRelationship.Null, null);
				lClone.AddRange(this);

				ArrayList lTypeList = new ArrayList();
				if (ObjectTypeInfo != null)
				{
					foreach (IProjectDataObjectBaseRO lItem in lClone)
					{
						object lType = ObjectTypeInfo.GetValue(lItem, null);
						if (!lTypeList.Contains(lType))
						{
							lTypeList.Add(lType);
						}
					}
				}

				// An empty type list, from either an empty collection or no group property, takes
				// the single-sequence branch.
				if (lTypeList.Count > 0)
				{
					foreach (object lType in lTypeList)
					{
						TalraBexCollectionFilter lFilter = new TalraBexCollectionFilter(new GenericPropertyFilter(ObjectTypeInfo, lType, GenericPropertyFilter.eFilterType.Equals));
						TalraBexCollectionBase lTypedClone = lClone.Filter(lFilter);

						// Sort the list 
						lTypedClone = lTypedClone.Sort(new GenericPropertyComparer(CollectionType, new PropertyInfo[] { SortOrderInfo }, true));

						int lLastValue = -1;
						foreach (object lItem in lTypedClone)
						{
							this.SortOrderFieldInfo.SetValue(lItem, ++lLastValue);
						}
					}
				}
				else
				{
					// Sort the list 
					lClone = lClone.Sort(new GenericPropertyComparer(CollectionType, new PropertyInfo[] { SortOrderInfo }, true));

					int lLastValue = -1;
					foreach (object lItem in lClone)
					{
						this.SortOrderFieldInfo.SetValue(lItem, ++lLastValue);
					}
				}
			}
			finally
			{
				// Running in finally, this detaches the handler and clears the flag even if
				// renumbering throws, so a later load can register again.
				Interface.Instance.LoadComplete -= new EventHandler(Instance_LoadComplete);
				mLoadCompleteHandlerRegistered = false;
			}
		}
	}
}
