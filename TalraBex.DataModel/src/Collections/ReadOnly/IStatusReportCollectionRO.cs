using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;



namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all StatusReport objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// </summary>
	public interface IStatusReportCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		/// <summary>
		/// Unlike the sibling collections, this one offers no Sort or Filter, only indexed reads
		/// and the ICollection members.
		/// </summary>
		IStatusReportRO this[int index] { get; }
	}
}
