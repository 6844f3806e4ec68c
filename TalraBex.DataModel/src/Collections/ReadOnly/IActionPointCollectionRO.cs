using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;



namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all ActionPoint objects that can be
	/// accessed from a certain point in the DataModelObject, e.g. ActionPoints on one Issue,
	/// etc. ActionPoints are never added to a project unless associated with an Issue
	/// </summary>
	public interface IActionPointCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		IActionPointRO this[int index] { get; }

		/// <summary>
		/// Sort returns the read-only collection type, so a sorted result can be sorted or filtered
		/// again. This interface does not say whether the receiver itself is reordered.
		/// </summary>
		IActionPointCollectionRO Sort(System.Collections.IComparer xiComparer);
		
		IActionPointCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		IActionPointCollectionRO Filter( TalraBexCollectionFilter xiFilter );
	
		/// <summary>
		/// Differs from the one-argument Filter only by the xiFirstOccurrence flag, which is passed
		/// to the implementation.
		/// </summary>
		IActionPointCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );
	}
}
