/*
 * Describes a tree of filters without applying any of them. Each node pairs an ITalraBexFilter
 * with the relationship it goes through and an optional array of child nodes. These are exposed
 * read-only through properties for whatever code walks the tree.
 */
using System;

using TalraBex.Common;
using static TalraBex.Constants;
using TalraBex.Utils.Trace;

namespace TalraBex.DataModel.Filters
{

	[Serializable]
	public class TalraBexCollectionFilter
	{

		protected ITalraBexFilter mFilter;
		protected eRelationship mRelationship;
		protected TalraBexCollectionFilter[] mChildFilters;

		/// <summary>
		/// Chains to the three-argument constructor first, so that constructor's trace lines are
		/// written before these. It leaves Relationship as eRelationship.Null with no child
		/// filters.
		/// </summary>
		public TalraBexCollectionFilter(ITalraBexFilter xiFilter):this(xiFilter,eRelationship.Null,null)
		{
			Trace.Write(eTraceLevel.DEBUG,"Entering TalraBexCollectionFilter.<constructor>");

			Trace.Write(eTraceLevel.DEBUG,"Finished TalraBexCollectionFilter.<constructor>");
		}

		/// <summary>
		/// The filter applied through the relationship, with no child filters.
		/// </summary>
		public TalraBexCollectionFilter(ITalraBexFilter xiFilter, eRelationship xiRelationship):this(xiFilter,xiRelationship,null)
		{
		}

		public TalraBexCollectionFilter(ITalraBexFilter xiFilter, eRelationship xiRelationship, TalraBexCollectionFilter[] xiChildFilters)
		{
			Trace.Write(eTraceLevel.DEBUG,"Entering TalraBexCollectionFilter.<constructor>");

			mChildFilters = xiChildFilters;
			mFilter = xiFilter;
			mRelationship = xiRelationship;


			Trace.Write(eTraceLevel.DEBUG,"Finished TalraBexCollectionFilter.<constructor>");
		}
	
		public ITalraBexFilter Filter
		{
			get
			{	
				return mFilter;
			}
		}

		public eRelationship Relationship
		{
			get
			{	
				return mRelationship;
			}
		}

		/// <summary>
		/// Null unless children were passed to the three-argument constructor, so callers must
		/// check for null before iterating.
		/// </summary>
		public TalraBexCollectionFilter[] ChildFilters
		{
			get	
			{	
				return mChildFilters;
			}
		}
	}
}
