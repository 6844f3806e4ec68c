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
	/// The Bullet objects of one parent, or a free list of them when made without a parent.
	/// </summary>
	[Serializable]
	public class BulletCollection : SortedCollectionBase, IBulletCollectionRO
	{
		public BulletCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
		}

		public BulletCollection()
		{
		}

		public new Bullet this [int index]
		{
			get { return (Bullet) InnerList[index]; }
			set { base[index] = value; }
		}

		IBulletRO IBulletCollectionRO.this[int index]
		{
			get { return this[index]; }
		}

		IBulletCollectionRO IBulletCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			return (IBulletCollectionRO) Sort(xiComparer);
		}

		IBulletCollectionRO IBulletCollectionRO.Sort(IComparer xiComparer)
		{
			return (IBulletCollectionRO) Sort(xiComparer);
		}

		IBulletCollectionRO IBulletCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (IBulletCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		IBulletCollectionRO IBulletCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (IBulletCollectionRO) Filter(xiFilter);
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
			get { return typeof(Bullet); }
		}

		public override PropertyInfo SortOrderInfo
		{
			get { return typeof(Bullet).GetProperty("SortOrder"); }
		}

		public override FieldInfo SortOrderFieldInfo
		{
			get { return typeof(Bullet).GetField("mSortOrder", BindingFlags.NonPublic | BindingFlags.Instance); }
		}

		/// <summary>
		/// Each kind of Bullet is numbered on its own.
		/// </summary>
		public override PropertyInfo ObjectTypeInfo
		{
			get { return typeof(Bullet).GetProperty("Type"); }
		}

		/// <summary>
		/// A new sort order moves the item to that place among its kind; a new kind takes it out
		/// of the old kind's numbering and into the new one's.
		/// </summary>
		public override void CollectionObjectChanged(object xiSender, DataObjectUpdatedEventArgs xiArgs)
		{
			Bullet lItem = xiSender as Bullet;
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
	}
}
