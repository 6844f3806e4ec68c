using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;



namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all ActivityGroup objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// This has to be a collection as the ActivityGroups are not alone in the DataModel
	/// </summary>
	public interface IActivityGroupCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		/// <summary>
		/// The indexer is get-only and yields IActivityGroupRO, so items cannot be changed through
		/// this collection.
		/// </summary>
		IActivityGroupRO this[int index] { get; }

		IActivityGroupCollectionRO Sort(System.Collections.IComparer xiComparer);
	
		/// <summary>
		/// Accepts either a plain IComparer or a TalraBexCollectionComparer. Both overloads return
		/// the interface type, so calls can be chained.
		/// </summary>
		IActivityGroupCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		IActivityGroupCollectionRO Filter( TalraBexCollectionFilter xiFilter );

		IActivityGroupCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );

	}
}
