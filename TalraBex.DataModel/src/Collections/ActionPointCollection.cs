/*
 * Typed collection of ActionPoint objects built on TalraBexCollectionBase. Its indexer setter
 * keeps relationship links in step with the contents, unlinking a replaced item from the owning
 * parent and linking the new one. The read-only interface members forward to the base Sort and
 * Filter and to the public ICollection members, casting the results to the interface types.
 */
using System;
using System.Collections;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Collections
{
	/// <summary>
	/// Summary description for ActionPointCollection.
	/// </summary>
	[Serializable]
	public class ActionPointCollection : TalraBexCollectionBase, IActionPointCollectionRO
	{
		/// <summary>
		/// The relationship and parent given here are what the indexer setter later passes to
		/// DeleteLink and AddLink.
		/// </summary>
		public ActionPointCollection(eRelationship xiRelationship, ProjectDataObjectBase xiParent)
			: base(xiRelationship, xiParent)
		{
            Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(905));
			Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(906));
		}

		public ActionPointCollection()
		{
            Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(907));
			Trace.Write(eTraceLevel.VERY_VERBOSE, EncryptedStringManager.GetString(908));
		}

		#region Accessors
		public new ActionPoint this [int index]
		{
			get
			{
				// A slot holding another type throws InvalidCastException; a null slot returns
				// null.
				return (ActionPoint) InnerList[index];
			}
			set
			{
                Trace.Write(eTraceLevel.DEBUG, EncryptedStringManager.GetString(909));

				// The old item is read before the slot is overwritten so its link can still be
				// removed. Assigning the same ActionPoint deletes and then re-adds its link.
				// Assigning null clears the slot and only unlinks the old item.
				ActionPoint lExistingPoint = InnerList[index] as ActionPoint;
				InnerList[index] = value;
				
				if (lExistingPoint != null)
					lExistingPoint.DeleteLink(mRelationship, mParent);
				
				if (value != null)
					value.AddLink(mRelationship, mParent);

                Trace.Write(eTraceLevel.DEBUG, EncryptedStringManager.GetString(910));
			}
		}

		IActionPointRO IActionPointCollectionRO.this[int index]
		{
			get{return this[index];}
		}

		IActionPointCollectionRO IActionPointCollectionRO.Sort(TalraBexCollectionComparer xiComparer)
		{
			// The cast succeeds only if the base Sort returns an object implementing
			// IActionPointCollectionRO; otherwise it throws InvalidCastException.
			return (IActionPointCollectionRO) Sort(xiComparer);
		}

		IActionPointCollectionRO IActionPointCollectionRO.Sort(IComparer xiComparer)
		{
			return (IActionPointCollectionRO) Sort(xiComparer);
		}

		IActionPointCollectionRO IActionPointCollectionRO.Filter(TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence)
		{
			return (IActionPointCollectionRO) Filter(xiFilter, xiFirstOccurrence);
		}

		IActionPointCollectionRO IActionPointCollectionRO.Filter(TalraBexCollectionFilter xiFilter)
		{
			return (IActionPointCollectionRO) Filter(xiFilter);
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
			// this.Count binds to the inherited public Count, not to this explicit member, so the
			// call does not recurse.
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
