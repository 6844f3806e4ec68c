/*
 * Models one row of the project timeline: it holds a sort order, a row type and a parent, and
 * keeps two activity-group collections, one for main-timeline and one for review-timeline
 * placement, of which ActivityGroups exposes the one matching the row's type. The read-only event,
 * meeting and milestone views are built on demand by walking those groups. Static helpers find the
 * row an event or group sits on, and search the current project's rows for one whose time span is
 * free for a group, with CheckOverlapForActivityGroup as the clash test. Creation and deletion
 * notices go through static handlers shared by every row, and rows compare by sort order.
 */
namespace TalraBex.DataModel.Objects
{
    // .Net Base Classes
    using System;
	using System.Collections;
	using System.Collections.Specialized;
    using System.Reflection;
	using Trace = TalraBex.Utils.Trace;

	[Serializable]
	[System.Xml.Serialization.XmlType( "TimelineRow" )]
	public class TimelineRow : ProjectDataObjectBase, IProjectDataObjectBaseRO, ReadOnly.ITimelineRowRO
	{
		#region Fields
		/// <summary>
		/// Static, so one relationship cache is shared by every TimelineRow; the RelationshipCache
		/// override hands it to the base class.
		/// </summary>
		protected static System.Collections.Specialized.HybridDictionary mRelationshipCache;
		[NonSerialized]
		protected static DataObjectBase.ObjectCreatedEventHandler mOnObjectCreated;
		[NonSerialized]
		protected static DataObjectBase.ObjectCreatedEventHandler mOnObjectDeleted;
		private int mSortOrder;
		private eTimelineRowType mType;
		// The names that the change events carry are the names of the properties.
		public const string SortOrderEvent = "SortOrder";
		public const string TypeEvent = "Type";
		private const string TraceCategoryDescription = "TimelineRow";
		private const string UnableToCompareDifferentTypes = "A timeline row can only be compared with another timeline row.";
		private ProjectDataObjectBase mParent;
		protected TalraBex.DataModel.Collections.ActivityGroupCollection mMainActivityGroups;
		protected TalraBex.DataModel.Collections.ActivityGroupCollection mReviewActivityGroups;
		#endregion Fields

		#region Constructors

		public TimelineRow() : this( Guid.Empty )
		{
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public TimelineRow( Guid xiGuid ) : base( xiGuid )
		{
			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			// Each collection is bound to this row under its own relationship, so main-timeline
			// and review-timeline placements are tracked apart.
			mMainActivityGroups = new DataModel.Collections.ActivityGroupCollection( eRelationship.ActivityGroupHasMainTimelineRow
				, this );
			mReviewActivityGroups = new DataModel.Collections.ActivityGroupCollection( eRelationship.ActivityGroupHasReviewTimelineRow
				, this );

			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );
		}
		#endregion

		#region Properties
		protected override System.Collections.Specialized.HybridDictionary RelationshipCache
		{
			get
			{
				return mRelationshipCache;
			}

			set
			{
				mRelationshipCache = value;
			}
		}

		/// <summary>
		/// Convenienence to set Row sort order to highest value 
		/// </summary>
		public void MoveRowToBottom()
		{
			// Writes the field directly, so no SortOrder change event fires; HighestRowSortOrder
			// will then report int.MaxValue for the project.
			this.mSortOrder = int.MaxValue;
		}

		/// <summary>
		/// Gets/Sets the TimelineRowHasParentInternal relationship.
		/// Internal access should only be used for Cut/Copy/Past
		/// </summary>
		[Obsolete]
		[Relationship( eRelationship.TimelineRowHasParent , true )]
        protected ProjectDataObjectBase ParentInternal
		{
			get
			{
				return mParent;
			}
			set
			{
				mParent = value;
			}
		}
		public int SortOrder
		{
			get
			{
				return mSortOrder;
			}
			set
			{
				int	old = mSortOrder;
				mSortOrder = value;
				// The new value is stored either way, but hidden rows raise no change event for
				// it.
				if( Type != eTimelineRowType.Hidden )
				{
					ChangeEventFire( SortOrderEvent , old , mSortOrder );
				}
			}
		}
		public eTimelineRowType Type
		{
			get
			{
				return mType;
			}
			set
			{
				eTimelineRowType	old = mType;
				mType = value;
				// Changing to or from the review type also changes which collection ActivityGroups
				// returns.
				ChangeEventFire( TypeEvent , old , value );
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		public ProjectDataObjectBase Parent
		{
			get
			{
				return mParent;
			}
			set
			{
				// Routed through the base relationship update for TimelineRowHasParent rather than
				// written to mParent here, while the getter reads mParent.
				UpdateRelationship( eRelationship.TimelineRowHasParent , value );
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		IProjectDataObjectBaseRO ReadOnly.ITimelineRowRO.Parent
		{
			get
			{
				return mParent;
			}
		}
		[Relationship( eRelationship.ActivityGroupHasMainTimelineRow , false )]
		[Obsolete]
		protected TalraBex.DataModel.Collections.ActivityGroupCollection MainTimelineActivityGroupsInternal
		{
			get
			{
				return mMainActivityGroups;
			}
		}

		[Relationship( eRelationship.ActivityGroupHasReviewTimelineRow , false )]
		[Obsolete]
		protected TalraBex.DataModel.Collections.ActivityGroupCollection ReviewActivityGroupsInternal
		{
			get
			{
				return mReviewActivityGroups;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public Collections.ReadOnly.IActivityGroupCollectionRO ActivityGroups
		{
			get
			{
				// Only review rows use the review collection; every other type, hidden and
				// project-process included, falls back to the main one.
				if( Type == eTimelineRowType.ReviewTimeline )
				{
					return mReviewActivityGroups;
				}
				else
				{
					return mMainActivityGroups;
				}
			}
		}
		#region IO ILT
		[System.Xml.Serialization.XmlIgnore]
		Collections.ReadOnly.IEventCollectionRO ReadOnly.ITimelineRowRO.Events 
		{
			get
			{
				// A new collection is filled on each read by walking group, then sub-group, then
				// event, so every read repeats the whole walk.
				TalraBex.DataModel.Collections.EventCollection eventColl = new TalraBex.DataModel.Collections.EventCollection();
				foreach( ActivityGroup group in ActivityGroups)
				{
					foreach( SubActivityGroup subGroup in group.SubActivityGroups ) 
					{
						foreach( Event evt in subGroup.Events )
						{
							eventColl.Add( evt );
						}
					}
				}
				return eventColl;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		Collections.ReadOnly.IEventCollectionRO ReadOnly.ITimelineRowRO.Meetings 
		{
			get
			{
				TalraBex.DataModel.Collections.EventCollection meetingColl = new TalraBex.DataModel.Collections.EventCollection();
				foreach( ActivityGroup group in ActivityGroups)
				{
					foreach( SubActivityGroup subGroup in group.SubActivityGroups ) 
					{
						foreach( Event evt in subGroup.Events )
						{
							// Same walk as Events, keeping only meeting events.
							if( evt.EventType == eEventType.Meeting )
							{
								meetingColl.Add( evt );
							}
						}
					}
				}
				return meetingColl;

			}
		}

		[System.Xml.Serialization.XmlIgnore]
		Collections.ReadOnly.IEventCollectionRO ReadOnly.ITimelineRowRO.Milestones 
		{
			get
			{
				TalraBex.DataModel.Collections.EventCollection milestoneColl = new TalraBex.DataModel.Collections.EventCollection();
				foreach( ActivityGroup group in ActivityGroups)
				{
					foreach( SubActivityGroup subGroup in group.SubActivityGroups ) 
					{
						foreach( Event evt in subGroup.Events )
						{
							// Same walk as Events, keeping only milestone events.
							if( evt.EventType == eEventType.Milestone )
							{
								milestoneColl.Add( evt );
							}
						}
					}
				}
				return milestoneColl;
			}
		}
		#endregion IO ILT

		#endregion Properties

		#region Methods
		internal void CreateEventFire()
		{
			if( OnObjectCreated != null )
			{
				OnObjectCreated( this , new DataObjectCreatedEventArgs( this ) );
			}
		}
		protected override void DestroyEventFire()
		{
			// Deletion reuses the created-event argument type, and the static handler runs before
			// the base class's own destroy handling.
			if( OnObjectDeleted != null )
			{
				OnObjectDeleted( this , new DataObjectCreatedEventArgs( this ));
			}
			base.DestroyEventFire();
		}
		[System.Xml.Serialization.XmlIgnore]
		public static DataObjectBase.ObjectCreatedEventHandler OnObjectCreated
		{
			get
			{
				return mOnObjectCreated;
			}
			set
			{
				mOnObjectCreated = value;
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public static DataObjectBase.ObjectCreatedEventHandler OnObjectDeleted
		{
			get
			{
				return mOnObjectDeleted;
			}
			set
			{
				mOnObjectDeleted = value;
			}
		}
		/// <summary>
		/// Determines the timelinerow on which the activitygroup or event will be placed.
		/// </summary>
		/// <param name="xiObject">The Activity Group or Event</param>
		/// <returns>The Timelinerow assigned to the Activity Group or to the Activity Group 
		/// associated with the Event</returns>
		public static ReadOnly.ITimelineRowRO TimelineRowFromObject( IProjectDataObjectBaseRO xiObject )
		{
			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			ReadOnly.ITimelineRowRO	timelineRow = null;
			// An event is traced through its sub-group to that group's main row; a missing
			// sub-group or group, or any other object type, yields null.
			if( xiObject is ReadOnly.IEventRO )
			{
				ReadOnly.IEventRO evt = xiObject as ReadOnly.IEventRO;
				if( evt.SubActivityGroup != null && evt.SubActivityGroup.ActivityGroup != null )
				{
					timelineRow = evt.SubActivityGroup.ActivityGroup.TimelineRow;
				}
			}
			else if( xiObject is ReadOnly.IActivityGroupRO )
			{
				timelineRow = ((ReadOnly.IActivityGroupRO)xiObject).TimelineRow;
			}

			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			return timelineRow;
		}
		/// <summary>
		/// Gets a timelinerow valid for being added to for full activitygroups
		/// </summary>
		/// <param name="xiActivityGroup"></param>
		/// <returns></returns>
		public static ReadOnly.ITimelineRowRO FirstAvailableRow( ReadOnly.IActivityGroupRO xiActivityGroup , Collections.ReadOnly.IActivityGroupCollectionRO xiUnhiddenGroups , eTimelineRowType xiRowType )
		{
			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			ReadOnly.ITimelineRowRO row = null;
			DateTime start = xiActivityGroup.StartDate;
			DateTime end = xiActivityGroup.EndDate;

			ReadOnly.ITimelineRowRO	tempStartRow = null;
			// The search starts from the group's current row for the requested timeline; any other
			// row type returns null at once.
			if( xiRowType == eTimelineRowType.MainTimeline )
			{
				tempStartRow = xiActivityGroup.TimelineRow;
			}
			else if( xiRowType == eTimelineRowType.ReviewTimeline )
			{
				tempStartRow = xiActivityGroup.TimelineReviewRow;
			}
			else
			{
				return null;
			}
			// Passes the group itself, so it is skipped as "self" in the clash
			// check.
			row = FirstAvailableRow( start , end , tempStartRow , xiUnhiddenGroups , xiActivityGroup , xiRowType , null );

			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			return row;
		}

		/// <summary>
		/// Returns the starting row if it is free for the span and of the requested type; otherwise
		/// scans all project rows of that type for a free one, and returns null if none is found.
		/// </summary>
		public static ReadOnly.ITimelineRowRO FirstAvailableRow( DateTime xiStart , DateTime xiEnd
			, ReadOnly.ITimelineRowRO xiCurrentRow 
			, Collections.ReadOnly.IActivityGroupCollectionRO xiUnhiddenGroups
			, ReadOnly.IActivityGroupRO xiActivityGroup
			, eTimelineRowType xiRowType
			, ReadOnly.ITimelineRowRO[] xiRowsToIgnore)
		{
			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			ReadOnly.ITimelineRowRO row = null;
			bool	exitRowLoop = false;
			ReadOnly.ITimelineRowRO	tempRow = xiCurrentRow;
			ArrayList	rowsToIgnore = new ArrayList();
			// Copied into an ArrayList so Contains can test membership; a null array means nothing
			// is ignored.
			if( xiRowsToIgnore != null )
			{
				rowsToIgnore = new ArrayList( xiRowsToIgnore );
			}
			//if first row in project, use that...
			if( tempRow == null )
			{
				// Without a starting row, the first row of the requested type in SortOrderComparer
				// order that is not ignored becomes the start; no rows, none of that type, or all
				// of them ignored ends the search with null.
				if( Interface.Instance.CurrentProject.TimelineRows.Count == 0 )
				{
					exitRowLoop = true;
				}
				else
				{
					Collections.ReadOnly.ITimelineRowCollectionRO	columnRows = Interface.Instance.CurrentProject.TimelineRows.Sort( new SortOrderComparer( false ) );

					// Reflection fetches the Type property so the generic filter can keep only
					// rows whose type equals xiRowType.
					PropertyInfo rowTypeProp = typeof( TimelineRow ).GetProperty( TimelineRow.TypeEvent );

					columnRows = columnRows.Filter( new Filters.TalraBexCollectionFilter( new Filters.GenericPropertyFilter( rowTypeProp , xiRowType , Filters.GenericPropertyFilter.eFilterType.Equals ) ) );

					if( columnRows.Count == 0 )
					{
						exitRowLoop = true;
					}
					else
					{
						foreach( ReadOnly.ITimelineRowRO tempRow2 in columnRows )
						{
							if( !rowsToIgnore.Contains( tempRow2 ) )
							{
								tempRow = tempRow2;
								break;
							}
						}
						if( tempRow == null )
						{
							exitRowLoop = true;
						}
					}
				}
			}

			if( !exitRowLoop )
			{
				// A given starting row is tested without consulting the ignore list, and is kept
				// only if it is both free and of the requested type.
				if( CheckOverlapForActivityGroup( tempRow , xiStart , xiEnd , xiUnhiddenGroups , xiActivityGroup ) && tempRow.Type == xiRowType )
				{
					row = tempRow;
				}
				else
				{
					eTimelineRowType appropriateType = xiRowType;
					if( tempRow.Type == eTimelineRowType.ProjectProcess )
					{
                        appropriateType = xiRowType;
					}
					// The scan below measures every candidate against this starting sort order.
					int	currentSortOder = tempRow.SortOrder;
					// find the first one bigger than last row.
					foreach( ReadOnly.ITimelineRowRO testRow in Interface.Instance.CurrentProject.TimelineRows )
					{
						if( testRow.Type == appropriateType )
						{
							// && binds tighter than ||, so a matching row is considered when none
							// is picked yet, when it is above the current pick while that pick is
							// still below the start, or when it lies between the start and the
							// pick. Starting at order 3 with free rows 1, 5, 4 met in that order:
							// 1 is taken, then 5, then 4, so 4 is returned.
							if( row == null || testRow.SortOrder > row.SortOrder 
								&& row.SortOrder < currentSortOder
							    || testRow.SortOrder < row.SortOrder
							    && testRow.SortOrder > currentSortOder
								)
							{
								if( !rowsToIgnore.Contains( testRow ))
								{
									// Only free rows replace the pick, so if no row of the type is
									// free the result stays null.
									if( CheckOverlapForActivityGroup( testRow , xiStart , xiEnd , xiUnhiddenGroups , xiActivityGroup ) )
									{
										row = testRow;
									}
								}
							}
						}
					}
				}
			}

			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );
			return row;
		}
		public static bool CheckOverlapForActivityGroup( ReadOnly.ITimelineRowRO xiRow , DateTime xiStart , DateTime xiEnd 
													     , Collections.ReadOnly.IActivityGroupCollectionRO xiUnhiddenGroups
			, ReadOnly.IActivityGroupRO xiActivityGroup)
		{
			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );


			bool	overlaps = true;
			// True means the row is free: the flag starts true and turns false at the first
			// clashing group, which also ends the loop.
			foreach( ReadOnly.IActivityGroupRO activityGroup in xiRow.ActivityGroups )
			{
				// allow activitygroupd to overlap unless they are already displayed
				if( !activityGroup.TimelineHidden || xiUnhiddenGroups != null && xiUnhiddenGroups.Contains( activityGroup ) )
				{
					if( xiActivityGroup != activityGroup ) // don't bump against self
					{
						// A clash means the spans share time, and touching ends do not count. With
						// a group from day 10 to day 20, a span from 12 to 15 clashes, while 20 to
						// 25 and 5 to 10 do not.
						if( ( !( xiStart < activityGroup.StartDate ) || ( !( xiEnd <= activityGroup.StartDate ) ) )
						&& ( ( !( xiEnd > activityGroup.EndDate ) ) || ( !( xiStart >= activityGroup.EndDate ) ) ) )
						{                                
							overlaps = false;
							break;
						}
					}
				}
			}

			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );
			return overlaps;
		}
		public static int HighestRowSortOrder( ReadOnly.IProjectRO xiProject )
		{
			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			Collections.ReadOnly.ITimelineRowCollectionRO	rows = xiProject.TimelineRows;
			// Starting at 0 means an empty project, or one with only negative orders, yields 0.
			int	highest = 0;
			foreach( ReadOnly.ITimelineRowRO row in rows )
			{
				if( row.SortOrder > highest )
				{
					highest = row.SortOrder;
				}
			}

			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );
			return highest;
		}
		public static int HighestRowSortOrder()
		{
			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );

			Trace.Trace.Write( Trace.eTraceLevel.Verbose , TraceCategoryDescription );
			// Delegates to the overload with the current project.
			return HighestRowSortOrder( Interface.Instance.CurrentProject );
		}

		#endregion

		#region Overrides from ObjectBase
		#region IComparable
		public override int CompareTo(object obj)
		{
			if( obj is TimelineRow )
			{
				// Orders rows by SortOrder; null or any argument that is not a TimelineRow throws
				// ArgumentException.
				return SortOrder.CompareTo( ((TimelineRow)obj).SortOrder );
			}
			else
			{
				throw new ArgumentException( UnableToCompareDifferentTypes );
			}
		}
		#endregion
		#endregion
	}
}
