/*
 * Declares the read-only surface the typed collection interfaces build on: indexed access, sorting
 * and filtering that each return a collection, and lookups for membership and position.
 */
using System.Collections;

using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Filters;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel
{
	/// <summary>
	/// Root interface for all collections.
	/// </summary>
	public interface ITalraBexCollectionBaseRO : System.Collections.ICollection
	{
	
		/// <summary>
		/// Each typed collection interface redeclares this indexer with its own item type.
		/// </summary>
		IProjectDataObjectBaseRO this[int index]	{ get; }

		ITalraBexCollectionBaseRO Sort(System.Collections.IComparer xiComparer);
		
		ITalraBexCollectionBaseRO Sort( TalraBexCollectionComparer xiComparer );
	
		ITalraBexCollectionBaseRO Filter( TalraBexCollectionFilter xiFilter );
	
		ITalraBexCollectionBaseRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );

		bool Contains( object xiObject );

		int IndexOf( object xiItem );
	
	}
}
