/*
 * Typed collection of ActivityGroup objects on TalraBexCollectionBase. Replacing an item through
 * the indexer moves the relationship link from the outgoing group to the incoming one, relative to
 * the parent given at construction. Every read-only interface member delegates to the base Sort,
 * Filter or the public ICollection members and casts the result to the requested interface.
 */
using System;
using System.Collections;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Collections
{
	/// <summary>
	/// Summary description for ActivityGroupCollection.
	/// </summary>
	[Serializable]
	public class ActivityGroupCollection : TalraBexCollectionBase, IActivityGroupCollectionRO
	{
		/// <summary>
		/// mRelationship and mParent, set by the base from these arguments, drive the link changes
		/// made in the indexer setter.
		/// </summary>
		public ActivityGroupCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
            Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(933));
			Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(934));
		}

		public ActivityGroupCollection()
		{
            Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(935));
			Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(936));
		}

		# region Accessors
		public new ActivityGroup this [int index]
		{
			get
			{
				// Throws InvalidCastException if the slot holds something other than an
				// ActivityGroup; null comes back as null.
				return (ActivityGroup) InnerList[index];
			}
			set
			{
                Trace.Write(eTraceLevel.DEBUG, EncryptedStringManager.GetString(937));

				// The outgoing group is captured first, because after the assignment its slot no
				// longer refers to it. Re-assigning the same group removes and then restores its
				// link. A null value only unlinks.
				ActivityGroup lExistingPoint = InnerList[index] as ActivityGroup;
				InnerList[index] = value;
				
				if (lExistingPoint != null)
					lExistingPoint.DeleteLink(mRelationship, mParent);
				
				if (value != null)
					value.AddLink(mRelationship, mParent);

                Trace.Write(eTraceLevel.DEBUG, EncryptedStringManager.GetString(938));
			}
		}

		IActivityGroupRO IActivityGroupCollectionRO.this[int index]
		{
			get{return this[index];}
		}

		IActivityGroupCollectionRO IActivityGroupCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			// Works only when the base Sort result implements IActivityGroupCollectionRO; any
			// other result makes the cast throw.
			return (IActivityGroupCollectionRO) Sort(xiComparer);
		}

		IActivityGroupCollectionRO IActivityGroupCollectionRO.Sort(IComparer xiComparer)
		{
			return (IActivityGroupCollectionRO) Sort(xiComparer);
		}

		IActivityGroupCollectionRO IActivityGroupCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (IActivityGroupCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		IActivityGroupCollectionRO IActivityGroupCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (IActivityGroupCollectionRO) Filter(xiFilter);
		}

		#endregion

		#region Interface ITalraBexCollectionBaseRO
		IProjectDataObjectBaseRO ITalraBexCollectionBaseRO.this [int index]
		{
			get{return (IProjectDataObjectBaseRO) this[index];}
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
		#endregion

		#region Interface ICollection

		void ICollection.CopyTo(Array xiArray, int xiIndex)
		{
			CopyTo(xiArray, xiIndex);
		}

		int ICollection.Count
		{
			// Resolves to the inherited public Count rather than this explicit implementation, so
			// there is no recursion.
			get {return this.Count;}
		}

		object ICollection.SyncRoot
		{
			get {return this.SyncRoot;}
		}

		bool ICollection.IsSynchronized
		{
			get {return this.IsSynchronized;}
		}
		#endregion
	}
}
