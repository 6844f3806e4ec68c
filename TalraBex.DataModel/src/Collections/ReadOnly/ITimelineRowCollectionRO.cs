using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;



namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all TimelineRow objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// This has to be a collection as the TimelineRows are not alone in the DataModel
	/// </summary>
	public interface ITimelineRowCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		ITimelineRowRO this[int index] { get; }

		ITimelineRowCollectionRO Sort(System.Collections.IComparer xiComparer);
	
		ITimelineRowCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		ITimelineRowCollectionRO Filter( TalraBexCollectionFilter xiFilter );
	
		ITimelineRowCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );

		/// <summary>
		/// Maps a row seen in review mode to its corresponding main row.
		/// </summary>
		ITimelineRowRO MainRowFromReviewRow( ITimelineRowRO xiReviewRow );

		/// <summary>
		/// Does the same mapping by sort order, turning a review sort order into the main sort
		/// order.
		/// </summary>
		int MainSortOrderFromReview( int xiReviewSortOrder );
	}
}
