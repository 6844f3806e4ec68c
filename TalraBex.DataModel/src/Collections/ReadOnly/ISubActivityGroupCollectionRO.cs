using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;



namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all SubActivityGroup objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// A source and a destiniation collection are used to determine how you can get to the items.
	/// </summary>
	public interface ISubActivityGroupCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		ISubActivityGroupRO this[int index] { get; }

		/// <summary>
		/// Both Sort overloads return ISubActivityGroupCollectionRO, so a sorted result can be
		/// filtered without a cast.
		/// </summary>
		ISubActivityGroupCollectionRO Sort(System.Collections.IComparer xiComparer);
	
		ISubActivityGroupCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		ISubActivityGroupCollectionRO Filter( TalraBexCollectionFilter xiFilter );
	
		/// <summary>
		/// The extra flag, xiFirstOccurrence, is what separates this overload from the
		/// single-argument Filter.
		/// </summary>
		ISubActivityGroupCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );
	}
}
