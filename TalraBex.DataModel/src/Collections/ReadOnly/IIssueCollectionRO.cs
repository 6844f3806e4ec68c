using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;



namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all Issue objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// </summary>
	public interface IIssueCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		IIssueRO this[int index] { get; }

		IIssueCollectionRO Sort(System.Collections.IComparer xiComparer);
	
		IIssueCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		IIssueCollectionRO Filter( TalraBexCollectionFilter xiFilter );
	
		/// <summary>
		/// The xiFirstOccurrence flag is the only difference from the one-argument Filter.
		/// </summary>
		IIssueCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );
	}
}
