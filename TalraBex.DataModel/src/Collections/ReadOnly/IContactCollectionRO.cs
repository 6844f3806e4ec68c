using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all Contact objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// </summary>
	public interface IContactCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		IContactRO this[int index] { get; }

		/// <summary>
		/// The result is typed IContactCollectionRO. Use the returned value rather than assuming
		/// the receiver was reordered.
		/// </summary>
		IContactCollectionRO Sort(System.Collections.IComparer xiComparer);
	
		IContactCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		IContactCollectionRO Filter( TalraBexCollectionFilter xiFilter );
	
		IContactCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );
	}
}
