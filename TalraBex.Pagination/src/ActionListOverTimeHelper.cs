/*
 * Turns the project's events into page placements for an action-list-over-time view. Paginate
 * first filters events to the visible timescale and sorts them with the nested comparer, so that
 * they fall under their activity group or responsible contact. It then inserts placeholder items
 * for visible groups that have no events and binds the whole list to a grid that is kept between
 * calls. Next it walks the grid rows, splitting them into vertical bands that each fit the slide
 * height, and builds a second list whose assignments carry a page column, a pixel height and a
 * height fraction. The comparer orders events, contacts and activity groups by the control state's
 * sort order and grouping column.
 */
using System;
using System.Collections;

using Infragistics.Win.UltraWinGrid;
using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Filters;
using TalraBex.ControlLib;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;

namespace TalraBex.Pagination
{
	public class ActionListOverTimeHelper : HelperBase
	{
		/// <summary>
		/// Created on the first Paginate call and kept for later calls, which only move its
		/// timescale dates. Paginate reads row heights and column counts from it.
		/// </summary>
		private ActionListOverTimeGrid mGrid = null;

		/// <summary>
		/// Only hands the state and view type to HelperBase and writes entry and exit traces.
		/// </summary>
		public ActionListOverTimeHelper( ControlState xiControlState, eViewType xiView ) : base( xiControlState, xiView )
		{
			Trace.Write( eTraceLevel.Verbose, "MilestonesHelper::MilestonesHelper()" );
			Trace.Write( eTraceLevel.Verbose, "MilestonesHelper::MilestonesHelper() - Exit" );
		}

		/// <summary>
		/// Lays the events in the timescale out over pages. Returns null if 
		/// the grid has no rows or no timescale columns.
		/// </summary>
		public override FilterableCollection Paginate()
		{
			Trace.Write( eTraceLevel.Verbose, "FilterableCollection DesignerDrawingSetHelper::Paginate - Entry" );
			FilterableCollection rc = new FilterableCollection(); 
			ActionListOverTimeControlState lControlState = mControlState as ActionListOverTimeControlState;

			// Snaps the stored start date to the start of its week before the timescale bounds are
			// read. On a one-week scale the week starts on Sunday when the weekend starts on
			// Friday, and on Monday otherwise. Other scale types use the project's own week start.
			if( lControlState.TimeScaleType == eTimeScaleType.OneWeek )
			{
				if( lControlState.WeekendStartDay==DayOfWeek.Friday )
				{
					lControlState.TimescaleStartDateStored = Interface.Instance.CurrentProject.StartDateOfWeek( lControlState.TimescaleStartDateStored, DayOfWeek.Sunday );
				}
				else
				{
					lControlState.TimescaleStartDateStored = Interface.Instance.CurrentProject.StartDateOfWeek( lControlState.TimescaleStartDateStored, DayOfWeek.Monday );
				}
			}
			else
			{
				lControlState.TimescaleStartDateStored = Interface.Instance.CurrentProject.StartDateOfWeek( lControlState.TimescaleStartDateStored );
			}
			DateTime lTimelineStartDate = lControlState.TimescaleStartDate;
			DateTime lTimelineEndDate = lControlState.TimescaleEndDate;

			// Keeps events whose due date falls on or between the start and end dates, compared by
			// date only, and that are not hidden from this view. Each Filter call narrows the
			// previous result.
			GenericPropertyFilter lDueDateFilter = new GenericPropertyFilter( typeof( Event ).GetProperty( "DueDate" ), lTimelineStartDate.Date, GenericPropertyFilter.eFilterType.NotLessThan );
			IEventCollectionRO lEvents = Interface.Instance.CurrentProject.Events.Filter( new TalraBexCollectionFilter( lDueDateFilter ) );
			lDueDateFilter = new GenericPropertyFilter( typeof( Event ).GetProperty( "DueDate" ), lTimelineEndDate.Date, GenericPropertyFilter.eFilterType.NotGreaterThan );
			lEvents = lEvents.Filter( new TalraBexCollectionFilter( lDueDateFilter ) );
			GenericPropertyFilter lHidden = new GenericPropertyFilter( typeof( Event ).GetProperty( "ActionListOverTimeHidden" ), false, GenericPropertyFilter.eFilterType.Equals );
			lEvents = lEvents.Filter( new TalraBexCollectionFilter( lHidden ) );

			// A stable sort keeps tied events in their collection order. The comparer orders by
			// group before due date, so that events of one group fall together, which the
			// end-of-group checks below depend on.
			ArrayList lEventArray = StableSort.Sort( lEvents, new ALoTSortOrderComparer( lControlState.SortOrderType, lControlState.GroupBy ) );
			// Grouping items that have at least one event. Both lists are reused by the row walk
			// further down, so items added here already count as placed there.
			ArrayList lGroupsOnPage = new ArrayList();
			ArrayList lContactsOnPage = new ArrayList();

			// Maps each visible grouping item to the index in rc where its placeholder would go if
			// it has no events. Each value starts as the item's rank among visible items and is
			// shifted as groups with several events are closed.
			Hashtable lGroupingItemOrder = new Hashtable();

			ArrayList lGroups = new ArrayList();
			int lInOrderCount = 0;

			// Any grouping other than activity group uses the project's contacts as grouping
			// items. Hidden items stay in lGroups but get no order entry.
			if( lControlState.GroupBy != eColumn.ActivityGroup )
			{
				lGroups = StableSort.Sort( Interface.Instance.CurrentProject.Contacts, new ALoTSortOrderComparer( lControlState.SortOrderType, lControlState.GroupBy ) );
				foreach( IContactRO lThisContact in lGroups )
				{
					if(!lThisContact.ActionListOverTimeHidden)
					{
						lGroupingItemOrder.Add( lThisContact, lInOrderCount++ );
					}
				}

			}
			else
			{
				lGroups = StableSort.Sort( Interface.Instance.CurrentProject.ActivityGroups, new ALoTSortOrderComparer( lControlState.SortOrderType, lControlState.GroupBy ) );
				foreach( IActivityGroupRO lThisGroup in lGroups )
				{
					if(!lThisGroup.ActionListOverTimeHidden)
					{
						lGroupingItemOrder.Add( lThisGroup, lInOrderCount++ );
					}
				}

			}

			// Counts the current group's events beyond its first one, because the first event
			// takes the slot that the group's own index stands for.
			int lRowCount = 0;

			// Events without a sub-activity group or activity group are skipped. A hidden activity
			// group excludes its events only when grouping by activity group, and a hidden contact
			// only when grouping by responsible contact. An event with no contact is kept.
			foreach( IEventRO lEvent in lEventArray )
			{
				if( lEvent.SubActivityGroup != null && lEvent.SubActivityGroup.ActivityGroup != null )
				{
					if( !lEvent.SubActivityGroup.ActivityGroup.ActionListOverTimeHidden ||
						lControlState.GroupBy != eColumn.ActivityGroup )
					{
						if( lEvent.ResponsibleContact == null || !lEvent.ResponsibleContact.ActionListOverTimeHidden ||
							lControlState.GroupBy != eColumn.ResponsibleContact )
						{
								// First-pass assignment in column 1 with zero height. It only
								// feeds the grid binding.
								ActionListOverTimeControlItemAssignment lEventAssignment = new ActionListOverTimeControlItemAssignment( lEvent, eViewType.Page, mControlState, 1, DimensionsChangedHandler, RepaginationRequiredHandler, ControlRefreshRequiredHandler, ControlDeletedHandler, 0, 0 );
								lRowCount++;

								// For the two named groupings, the first event seen for a group
								// cancels its own increment, so lRowCount ends at the group's
								// event count minus one.
								if( lControlState.GroupBy == eColumn.ActivityGroup )
								{
									if( !lGroupsOnPage.Contains( lEvent.SubActivityGroup.ActivityGroup ) )
									{
										lGroupsOnPage.Add( lEvent.SubActivityGroup.ActivityGroup );
										lRowCount--;
									}
								}
								else if( lControlState.GroupBy == eColumn.ResponsibleContact )
								{
									if( !lContactsOnPage.Contains( lEvent.ResponsibleContact ) )
									{
										lContactsOnPage.Add( lEvent.ResponsibleContact );
										lRowCount--;
									}
								}
								rc.Add( lEventAssignment );

								// When the current event closes its group, every later visible
								// group's insertion index moves on by the extra rows. Example:
								// visible groups A, B and C start at 0, 1 and 2. If A has three
								// events, lRowCount is 2 at A's end, so B becomes 3 and C becomes
								// 4, the positions right after A's three rows in rc.
								if( lControlState.GroupBy == eColumn.ActivityGroup )
								{
									// Need to collapse the all auto grouping rows for units that have no devices, to make the 
									// bar row numbers work out
									object lNext = null;
									// The next entry is read only when the index is below Count -
									// 2; otherwise lNext stays null and the current event is
									// treated as the end of its group. A next event with no
									// sub-activity group or a different activity group also ends
									// it.
									int lEventIndex = lEventArray.IndexOf( lEvent );
									if( lEventIndex < lEventArray.Count - 2 )
									{
										lNext = lEventArray[ lEventIndex + 1 ];
									}
									IEventRO lNextEvent = lNext as IEventRO;
									if( ( lNextEvent == null && lNext == null ) ||
										( lNextEvent.SubActivityGroup == null ||
										lNextEvent.SubActivityGroup.ActivityGroup != lEvent.SubActivityGroup.ActivityGroup ) )
									{
										bool lPassedProcess = false;
										foreach( IActivityGroupRO lThisActivityGroup in lGroups )
										{
											if( lPassedProcess && !lThisActivityGroup.ActionListOverTimeHidden )
											{
												lGroupingItemOrder[ lThisActivityGroup ] = ( int )lGroupingItemOrder[ lThisActivityGroup ] + lRowCount;
											}
											if( lThisActivityGroup == lEvent.SubActivityGroup.ActivityGroup )
											{
												lPassedProcess = true;
											}
										}
										lRowCount = 0;
									}
								}
								else
								{
									// Need to collapse the all auto grouping rows for Responsible Contacts with no events, to make the 
									// bar row numbers work out
									object lNext = null;
									// Same end-of-group rule as above, with a change of
									// responsible contact marking the end.
									int lEventIndex = lEventArray.IndexOf( lEvent );
									if( lEventIndex < lEventArray.Count - 2 )
									{
										lNext = lEventArray[ lEventIndex + 1 ];
									}
									IEventRO lNextEvent = lNext as IEventRO;
									if( ( lNextEvent == null && lNext == null ) ||
										( lNextEvent.ResponsibleContact !=lEvent.ResponsibleContact ) )
									{
										// lGroups holds contacts here, since this branch runs only
										// when not grouping by activity group.
										bool lPassedContact = false;
										foreach( IContactRO lThisContact in lGroups )
										{
											if( lPassedContact && !lThisContact.ActionListOverTimeHidden )
											{
												lGroupingItemOrder[ lThisContact ] = ( int )lGroupingItemOrder[ lThisContact ] + lRowCount;
											}
											if( lThisContact == lEvent.ResponsibleContact )
											{
												lPassedContact = true;
											}
										}
										lRowCount = 0;
									}
								}
						}
					}
				}
			}

			// After creation the grid only has its dates moved, and then its state and size are
			// refreshed from the control state.
			if( mGrid == null )
			{
				mGrid = new ActionListOverTimeGrid( lTimelineStartDate, lTimelineEndDate, null );
			}
			else
			{
				mGrid.TimescaleStartDate = lTimelineStartDate;
				mGrid.TimescaleEndDate = lTimelineEndDate;
			}

			ActionListOverTimeControlState lGridState = mControlState as ActionListOverTimeControlState;
			mGrid.UpdateControlState( lGridState as ControlState );
			mGrid.SizeControlFromState();
			// to take control off divider height
			mGrid.Height -= LabelHeight;

			// Inserts a placeholder for each visible grouping item that has no events, at its
			// computed index. Walking lGroups in sorted order inserts lower indices first, so each
			// later index already allows for the placeholders inserted before it.
			for (int i=0;i<lGroups.Count;i++)
			{
				IProjectDataObjectBaseRO lThisObject = ( IProjectDataObjectBaseRO )lGroups[ i ];

				// Grouping by anything other than activity group or responsible contact matches
				// neither test, so no placeholders are added then.
				if( lControlState.GroupBy == eColumn.ActivityGroup && 
					!lGroupsOnPage.Contains( lThisObject ) ||
					lControlState.GroupBy == eColumn.ResponsibleContact && 
					!lContactsOnPage.Contains( lThisObject ) 
					)
				{
						if( lThisObject is IActivityGroupRO && !( ( IActivityGroupRO )lThisObject ).ActionListOverTimeHidden ||
							lThisObject is IContactRO && !( ( IContactRO )lThisObject ).ActionListOverTimeHidden )
						{
							rc.Insert( ( int ) lGroupingItemOrder[ lThisObject ], new ActionListOverTimeControlItemAssignment( lThisObject, eViewType.Page, mControlState, 1, null, null, null, null, 0, 0 ) );
						}
				}
			}
			mGrid.BindData( rc );

			// Check for empty grid click and return if nothing
			if( mGrid.GetGridRow( 0 )==null ||
				mGrid.GetGridRow( 0 ).Band.Columns.All.Length<2)
			{
				return null;
			}
			// The first column holds the grouping item, and the rest are timescale columns.
			float lTotalTermInPages = mGrid.GetGridRow( 0 ).Band.Columns.All.Length - 1;

			float lUnitWidthInPages = 0;
			// Number of timescale columns that share one page column: 4 for a four-week scale, 7
			// for a seven-day week, and 6 for one week or any other type.
			switch( lGridState.TimeScaleType )
			{
				case eTimeScaleType.FourWeek:
					lUnitWidthInPages = 4f;
					break;
				case eTimeScaleType.SevenDayWeek:
					lUnitWidthInPages = 7f;
					break;
				default:
				case eTimeScaleType.OneWeek:
					lUnitWidthInPages = 6f;
					break;
			}

			// Page columns per band, rounded up. Example: 26 timescale columns on a one-week scale
			// give ceil(26 / 6) = 5, so band 1 starts at page column 6.
			int lColumnsPerPage = ( int ) System.Math.Ceiling( lTotalTermInPages / lUnitWidthInPages );
			{
				int lHeaderHeightInPixels = mGrid.HeaderHeight;
				int lTotalWidthInPages = 0;
				int lTotalHeightInPixels = 0;
				int lUsedHeightInPixels = lHeaderHeightInPixels;

				// Usable band height is the fixed slide height scaled by the grid's height ratio,
				// less the label height.
				int lMaxHeightInPixels = ( int ) ( 
					ResizeManager.FixedSlideSize.Height * mGrid.ControlState.HeightRatio ) 
					- LabelHeight;

				// starting row for current Page
				int lCurrentRow = 0;				

				// Arrow mode applies only when grouping by activity group.
				bool lActivityGroupColumnArrows = lGridState.ShowActivityGroupArrows && lGridState.GroupBy == eColumn.ActivityGroup;	

				UltraGridRow lNextRow = mGrid.GetGridRow( lCurrentRow );
				FilterableCollection lResult = new FilterableCollection();
				// Non-group rows placed in the current band. Group rows are not counted.
				int lCurrinRowInPage = 0;
				while (lNextRow!=null)
				{
					int lThisHeight = lNextRow.Height;
					// A row counts as a group row when its second cell holds an activity group.
					bool lIsGroup = lNextRow.Cells[ 1 ].Value is IActivityGroupRO;
					if( lCurrinRowInPage > 0 )
					{
						lThisHeight--; // Capture 1 pixel row spacing
					}
					if( lIsGroup )
					{
						// Group rows are capped at a fifth of the band height. Other rows are
						// capped to the space left after the header and the latest group row.
						// Example: with max 500, header 40 and a latest group row of 25, an event
						// row is capped at 435.
						if( lThisHeight > lMaxHeightInPixels * 0.2 )
						{
							lThisHeight = ( int )( lMaxHeightInPixels * 0.2 );
						}
					}
					else
					{
						if( lThisHeight > lMaxHeightInPixels - lTotalHeightInPixels - lHeaderHeightInPixels )
						{
							lThisHeight = lMaxHeightInPixels - lTotalHeightInPixels - lHeaderHeightInPixels;
						}
						lCurrinRowInPage++;
					}

					// New row required?
					int lProposedTotalHeightInPixels = lUsedHeightInPixels + lThisHeight;
					// Overflow starts a new band only when this is at least the second non-group
					// row in the band. The new band's used height is the header plus this row plus
					// the latest group row's height, which is left out for a group row in arrow
					// mode. Example: max 500, header 40, used 480, row 30 and group row 25 give
					// 510, so the band count rises and used becomes 95.
					if( lProposedTotalHeightInPixels > lMaxHeightInPixels &&
						lCurrinRowInPage > 1 ) 
					{
						lProposedTotalHeightInPixels = lHeaderHeightInPixels + ( lThisHeight + ( lIsGroup && lActivityGroupColumnArrows ? 0 : lTotalHeightInPixels ) );
						lTotalWidthInPages++;
						lCurrinRowInPage = 1;
					}

					// Now set all the cell positions and collect the event placements.
					// On a timescale where the interval between points is 1 week, there will be 6 columns per unit page
					for( int i = 1; i < lNextRow.Cells.Count; i++ )
					{
						// Page column is the band index times columns per band, plus this cell's
						// page column within the band, counting from 1. Example: with 6 timescale
						// columns per page column and 5 per band, cell 8 in band 1 gives 5 + 1 + 1
						// = 7.
						int lThisColumn = ( lTotalWidthInPages * lColumnsPerPage ) + ( int )( ( i - 1 ) / lUnitWidthInPages ) + 1;
						if( lNextRow.Cells[ i ].Value is IEventRO )
						{
							// Carries the row's capped pixel height and its fraction of the band
							// height. The row's first-cell value is then marked as placed in both
							// lists.
							ActionListOverTimeControlItemAssignment lEventAssignment = new ActionListOverTimeControlItemAssignment( lNextRow.Cells[ i ].Value as IEventRO, eViewType.Page, mControlState, lThisColumn, DimensionsChangedHandler, RepaginationRequiredHandler, ControlRefreshRequiredHandler, ControlDeletedHandler, lThisHeight, lThisHeight / ( float )lMaxHeightInPixels );
							lResult.Add( lEventAssignment );
							if( !lGroupsOnPage.Contains( lNextRow.Cells[ 0 ].Value ) )
							{
								lGroupsOnPage.Add( lNextRow.Cells[ 0 ].Value );
								lContactsOnPage.Add( lNextRow.Cells[ 0 ].Value );
							}
						}
					}
					// For auto grouping empty rows, place in first column of page at the right height.
					if( lControlState.GroupBy == eColumn.ActivityGroup && !lActivityGroupColumnArrows && !lGroupsOnPage.Contains( lNextRow.Cells[ 0 ].Value ) ||
						lControlState.GroupBy == eColumn.ResponsibleContact && !lContactsOnPage.Contains( lNextRow.Cells[ 0 ].Value ) ||
						lActivityGroupColumnArrows && !lGroupsOnPage.Contains( lNextRow.Cells[ 0 ].Value ) && !lIsGroup )
					{
						// Rows whose first-cell value was never placed, either in the first pass
						// or by an event cell above, get one placeholder at the band's first page
						// column. In arrow mode, group rows themselves never get one.
						ActionListOverTimeControlItemAssignment lEventAssignment = new ActionListOverTimeControlItemAssignment( ( lNextRow.Cells[ 0 ].Value as IProjectDataObjectBaseRO ), eViewType.Page, mControlState, ( lTotalWidthInPages * lColumnsPerPage ) + 1, DimensionsChangedHandler, RepaginationRequiredHandler, ControlRefreshRequiredHandler, ControlDeletedHandler, lThisHeight, lThisHeight / ( float )lMaxHeightInPixels );
						lResult.Add( lEventAssignment );
						lGroupsOnPage.Add( lNextRow.Cells[ 0 ].Value );
						lContactsOnPage.Add( lNextRow.Cells[ 0 ].Value );
					}
					// Latest group row height, which is reserved at each band break and limits
					// event row heights.
					if( lIsGroup )
					{
						lTotalHeightInPixels = lThisHeight;
					}
					lUsedHeightInPixels = lProposedTotalHeightInPixels;
					lNextRow = mGrid.GetGridRow( ++lCurrentRow );
				}
				mViewWidth = lGridState.WidthInPages;
				// Height counted in bands, which is the number of breaks plus one.
				mViewHeight = lTotalWidthInPages + 1; // in units of grid height
				Trace.Write( eTraceLevel.Verbose, "FilterableCollection MilestonesHelper::Paginate() - Exit" );
				// Returns the placements from the row walk, not the first-pass list that was bound
				// to the grid.
				return lResult;
			}
		}

		/// <summary>
		/// Sort events as appropriate
		/// </summary>
		private class ALoTSortOrderComparer : IComparer
		{
			/// <summary>
			/// Chooses the tie-break chain for activity groups and the key for contacts.
			/// </summary>
			private eALoTSortOrder mSortOrder;
			/// <summary>
			/// Decides whether events are first ordered by activity group, by responsible contact,
			/// or neither.
			/// </summary>
			private eColumn mGroupBy;
			/// <summary>
			/// Constructor
			/// </summary>
			public ALoTSortOrderComparer( eALoTSortOrder xiSortOrder, eColumn xiGroupBy )
			{
				mSortOrder = xiSortOrder;
				mGroupBy = xiGroupBy;
			}

			/// <summary>
			/// Implements the IComparer interface
			/// Returns <0 if x<y
			/// </summary>
			public int Compare( object x, object y )
			{
				// Throws only when at least one argument is not an Event and neither is a Contact
				// or ActivityGroup. Mixed pairs get through and are handled by the type of x.
				if( !( x is Event ) || !( y is Event ) )
				{
					if( !( x is Contact ) && !( y is Contact ) &&
						!( x is ActivityGroup ) && !( y is ActivityGroup ) )
					{
						throw new ArgumentException( "ActionListOverTimeHelper::ALoTSortOrderComparer::Compare(): non-event sent for comparison."
							);
					}
				}

				int lResult = 0;
				// Events compare by parent group, then due date, then event type, then description
				// text and creation date. The last two steps are skipped when x has no description
				// text.
				if( x is Event || x.GetType().IsSubclassOf( typeof( Event ) ) )
				{
					IEventRO lX;
					IEventRO lY;
					lX = x as IEventRO;
					lY = y as IEventRO;


					lResult = CompareParent( lX, lY );

					if( lResult == 0 )
					{
						lResult = lX.DueDate.CompareTo(lY.DueDate);

						if( lResult == 0 )
						{
							lResult = CompareEventType( lX, lY );
							if( lResult == 0 && lX.DescriptionText != null ) //This should never be null!
							{
								lResult = lX.DescriptionText.CompareTo( lY.DescriptionText );

								if( lResult == 0 )
								{
									lResult = lX.CreationDate.CompareTo( lY.CreationDate );
								}
							}
						}
					}
				}
				else if( x is Contact || x.GetType().IsSubclassOf( typeof( Contact ) ) )
				{
					IContactRO lX = x as IContactRO;
					IContactRO lY = y as IContactRO;
					// Returns 0 when either side is not a contact.
					if( lX != null && lY != null )
					{
						lResult = CompareContacts( lX, lY );
					}
				}
				else if( x is ActivityGroup || x.GetType().IsSubclassOf( typeof( ActivityGroup ) ) )
				{
					IActivityGroupRO lX = x as IActivityGroupRO;
					IActivityGroupRO lY = y as IActivityGroupRO;
					if( lX != null && lY != null )
					{
						lResult = CompareActivityGroups( lX, lY );
					}
				}

				return lResult;
			}

			/// <summary>
			/// Point events sort before all other types, and boundary events before the remaining
			/// types. Equal types return 0.
			/// </summary>
			private int CompareEventType( IEventRO xiX, IEventRO xiY )
			{
				int lResult=0;
				if(xiX.EventType!=xiY.EventType)
				{
					if( xiX.EventType==eEventType.PointEvent)
					{
						lResult = -1;
					}
					else if( xiY.EventType == eEventType.PointEvent )
					{
						lResult = 1;
					}
					else if( xiX.EventType == eEventType.BoundaryEvent )
					{
						lResult = -1;
					}
					else
					{
						lResult = 1;
					}
				}
				return lResult;
			}

			/// <summary>
			/// When grouping by activity group, an event lacking one ties with any other event
			/// here, which leaves the order to the due date. Grouping by contact puts events
			/// without a contact first, and any other grouping returns 0.
			/// </summary>
			private int CompareParent( IEventRO xiX, IEventRO xiY )
			{
				int lResult = 0;
				if( mGroupBy == eColumn.ActivityGroup )
				{

					IActivityGroupRO lLeftActivityGroup = null;
					IActivityGroupRO lRightActivityGroup = null;

					if( xiX.SubActivityGroup != null &&
						xiX.SubActivityGroup.ActivityGroup != null )
					{
						lLeftActivityGroup = xiX.SubActivityGroup.ActivityGroup;
					}
					if( xiY.SubActivityGroup != null &&
						xiY.SubActivityGroup.ActivityGroup != null )
					{
						lRightActivityGroup = xiY.SubActivityGroup.ActivityGroup;
					}

					if( lLeftActivityGroup == null || lRightActivityGroup == null )
					{
						return 0;
					}

					lResult = CompareActivityGroups( lLeftActivityGroup, lRightActivityGroup );
				}
				else if( mGroupBy == eColumn.ResponsibleContact )
				{
					IContactRO lLeftContact = xiX.ResponsibleContact;
					IContactRO lRightContact = xiY.ResponsibleContact;

					lResult = CompareContacts( lLeftContact, lRightContact );
				}
				return lResult;
			}

			/// <summary>
			/// Tries tie-break levels in turn until one gives a difference, the level reports no
			/// further keys, or 101 levels have been tried. A sort order that matches no case never
			/// sets the stop flag, so it reaches that cap and returns 0.
			/// </summary>
			private int CompareActivityGroups( IActivityGroupRO xiX, IActivityGroupRO xiY )
			{
				int lResult = 0;
				bool lStop = false;
				int lDepth = 0;
				while( !lStop )
				{
					lResult = CompareActivityGroups( xiX, xiY, lDepth, out lStop );
					if( lResult != 0 )
					{
						lStop = true;
					}
					lDepth++;
					if( lDepth > 100 )
					{
						lStop = true;
					}
				}
				return lResult;
			}

			private int CompareActivityGroups( IActivityGroupRO xiX, IActivityGroupRO xiY, int xiDepth, out
				bool xoStop )
			{
				xoStop = false;

				// Alphabetical orders use title, then start date, then end date. Ascending date
				// order uses start, end, title, while descending date order leads with end date.
				// Descending variants negate each comparison. Timeline uses only the row order,
				// and user-defined compares ActionListOverTimeCurrentUDSO in a single step.
				switch( mSortOrder )
				{
					case eALoTSortOrder.AlphabeticalAsc:
						switch( xiDepth )
						{
							case 0:
								return CompareActivityGroups_Title( xiX, xiY, true );
							case 1:
								return CompareActivityGroups_StartDate( xiX, xiY, true );
							case 2:
								return CompareActivityGroups_EndDate( xiX, xiY, true );
							default:
								xoStop = true;
								break;
						}
						break;
					case eALoTSortOrder.AlphabeticalDesc:
						switch( xiDepth )
						{
							case 0:
								return CompareActivityGroups_Title( xiX, xiY, false );
							case 1:
								return CompareActivityGroups_StartDate( xiX, xiY, false );
							case 2:
								return CompareActivityGroups_EndDate( xiX, xiY, false );
							default:
								xoStop = true;
								break;
						}
						break;
					case eALoTSortOrder.DateAsc:
						switch( xiDepth )
						{
							case 0:
								return CompareActivityGroups_StartDate( xiX, xiY, true );
							case 1:
								return CompareActivityGroups_EndDate( xiX, xiY, true );
							case 2:
								return CompareActivityGroups_Title( xiX, xiY, true );
							default:
								xoStop = true;
								break;
						}
						break;
					case eALoTSortOrder.DateDesc:
						switch( xiDepth )
						{
							case 0:
								return CompareActivityGroups_EndDate( xiX, xiY, false );
							case 1:
								return CompareActivityGroups_StartDate( xiX, xiY, false );
							case 2:
								return CompareActivityGroups_Title( xiX, xiY, false );
							default:
								xoStop = true;
								break;
						}
						break;
					case eALoTSortOrder.Timeline:
						switch( xiDepth )
						{
							case 0:
								return xiX.TimelineRowOrder.CompareTo( xiY.TimelineRowOrder );
							default:
								xoStop = true;
								break;
						}
						break;
					case eALoTSortOrder.UserDefined:
						xoStop = true;
						return xiX.ActionListOverTimeCurrentUDSO.CompareTo( xiY.ActionListOverTimeCurrentUDSO );
				}

				return 0;
			}

			private int CompareActivityGroups_Title( IActivityGroupRO xiX, IActivityGroupRO xiY, bool
				xiAscending )
			{
				int lResult = 0;

				lResult = xiX.Title.CompareTo( xiY.Title );

				if (!xiAscending)
					lResult *= -1;

				return lResult;
			}
			private int CompareActivityGroups_StartDate( IActivityGroupRO xiX, IActivityGroupRO xiY, bool
				xiAscending )
			{
				int lResult = 0;

				lResult = xiX.StartDate.CompareTo(xiY.StartDate);

				if (!xiAscending)
					lResult *= -1;


				return lResult;
			}
			private int CompareActivityGroups_EndDate( IActivityGroupRO xiX, IActivityGroupRO xiY, bool
				xiAscending )
			{
				int lResult = 0;

				lResult = xiX.EndDate.CompareTo(xiY.EndDate);

				if( !xiAscending )
					lResult *= -1;


				return lResult;
			}

			/// <summary>
			/// Null contacts sort first. Date and timeline orders fall to the default and sort by
			/// name ascending, while alphabetical descending swaps the operands.
			/// </summary>
			private int CompareContacts( IContactRO xiXContact, IContactRO xiYContact )
			{
				if( xiXContact == null && xiYContact == null )
				{
					return 0;
				}
				if( xiXContact == null )
				{
					return -1;
				}
				else if( xiYContact == null )
				{
					return 1;
				}

				switch( mSortOrder )
				{
					default:
					case eALoTSortOrder.AlphabeticalAsc:
						return xiXContact.Name.CompareTo( xiYContact.Name );
					case eALoTSortOrder.AlphabeticalDesc:
						return xiYContact.Name.CompareTo( xiXContact.Name );

					case eALoTSortOrder.UserDefined:
						return xiXContact.ActionListOverTimeCurrentUDSO.CompareTo( xiYContact.ActionListOverTimeCurrentUDSO );
				}
			}
		}
	}
}
