using System;
using System.Xml.Serialization;

using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Collections.ReadOnly
{
	/// <summary>
	/// A collection class containing a list of all Event objects that can be
	/// accessed from a certain point in the DataModelObject.
	/// This is very much dependent on the class level hierachy (e.g. you get a different clone for each
	/// type of item (subclass) - a clone of the items attached to the gantt row, clone of items under one
	/// contact, etc).
	/// </summary>
	public interface IEventCollectionRO : System.Collections.ICollection,ITalraBexCollectionBaseRO
	{
		IEventRO this[int index] { get; }

		IEventCollectionRO Sort(System.Collections.IComparer xiComparer);
	
		IEventCollectionRO Sort( TalraBexCollectionComparer xiComparer );
	
		IEventCollectionRO Filter( TalraBexCollectionFilter xiFilter );
	
		IEventCollectionRO Filter( TalraBexCollectionFilter xiFilter, bool xiFirstOccurrence );

		/// <summary>
		/// This is the only member beyond sorting and filtering. It takes a duration, a start/end
		/// window, the review and baseline-text flags and a control type, so the count it returns
		/// can differ by mode and control for the same events.
		/// </summary>
		int EventOverlaps( float xiEventDuration, DateTime xiStartDate, DateTime xiEndDate, bool xiReviewMode, bool xiShowBaselineEventText, TalraBex.DataModel.UIState.eControlType xiControlType );
	}
}
