using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;



namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all Bullet objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// This has to be a collection as the ActivityGroups are not alone in the DataModel
	/// </summary>
	public interface IBulletCollectionRO : System.Collections.ICollection, ITalraBexCollectionBaseRO
	{
		/// <summary>
		/// Items are reached by position only. This interface offers no lookup by key.
		/// </summary>
		IBulletRO this[int index] { get; }

		IBulletCollectionRO Sort(System.Collections.IComparer xiComparer);
		
		IBulletCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		/// <summary>
		/// Filter returns the same read-only interface, so a filtered result can be sorted or
		/// filtered again.
		/// </summary>
		IBulletCollectionRO Filter( TalraBexCollectionFilter xiFilter );
	
		IBulletCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );
	}
}
