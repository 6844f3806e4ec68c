/*
 * Converts a batch of Gantt-library change notifications for one activity group into the
 * application's control events. The constructor captures the raw event list, the group's data item
 * and the timeline control state. ProcessEvents first checks whether any activity was removed; if
 * none was, it makes a second pass that folds activity and reservation changes into one property
 * table keyed by PropertyInfo. ChangeEventGetDetails, AddEventGetDetails and the reservation
 * branch all write into that shared table. The table ends up in at most one created, changed or
 * destroyed event for the group, which is appended after any per-event due-date moves.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;

using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

using TalraBex.Common;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Timeline.Data;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;

using Trace = TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
	/// <summary>
	/// Translates IlogViews EventArg into ILOGEvents 
	/// </summary>
	public class ActivityGroupEventHelper
	{
		/// <summary>
		/// Raw Gantt-library event args for one batch; ProcessEvents iterates them twice and never
		/// alters the list.
		/// </summary>
		protected ArrayList										mEvents;
		/// <summary>
		/// The activity group every gathered change applies to; it is also the source of the child
		/// events to move and the subject of the final event.
		/// </summary>
		protected IActivityGroupRO								mDataItem;
		/// <summary>
		/// Supplies the view mode, which decides which row property an added reservation sets.
		/// </summary>
		private		TalraBex.DataModel.UIState.TimelineControlState	mControlState;

		public ActivityGroupEventHelper( ArrayList xiILOGEvents
										, IActivityGroupRO xiDataItem
										, TalraBex.DataModel.UIState.TimelineControlState xiControlState)
		{
			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Entry: ActivityGroupEventHelper.ActivityGroupEventHelper()" );

			mEvents = xiILOGEvents;
			mDataItem = xiDataItem;
			mControlState = xiControlState;

			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Exit : ActivityGroupEventHelper.ActivityGroupEventHelper()" );
		}

		/// <summary>
		/// Returns the control events for the batch, with child due-date moves first and the
		/// group's own event last. xoNewActivityGroup is true only when an Added activity event was
		/// seen and no Removed event was present, because a Removed event skips the gathering loop
		/// entirely.
		/// </summary>
		public EventArgs[] ProcessEvents(out bool xoNewActivityGroup)
		{
			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Entry: ActivityGroupEventHelper.ProcessEvents()" );

			xoNewActivityGroup = false;

			// Parse the event list
			ArrayList tEvents = new ArrayList();
			// Changed is the default result; the pre-scan can turn it into Removed, and the
			// gathering loop can turn it into Added.
			ActivitiesAction tActivitiesAction = ActivitiesAction.Changed;
			// Check whether an activity was removed
			foreach (EventArgs y in mEvents)
			{
				// A single Removed event overrides the rest of the batch: gathering is skipped and
				// only a destroy event can result.
				if (y is ActivitiesChangeEventArgs &&
					((ActivitiesChangeEventArgs)(y)).Action == ActivitiesAction.Removed)
				{
					tActivitiesAction = ActivitiesAction.Removed;
					break;
				}
			}
			// Gather the changes
			Hashtable tChangeDetails = new Hashtable();
			if( tActivitiesAction != ActivitiesAction.Removed )
			foreach( EventArgs tEvent in mEvents )
			{
				if( tEvent is ActivitiesChangeEventArgs)
				{
					ActivitiesChangeEventArgs tActivitiesEvent =
						tEvent as ActivitiesChangeEventArgs;
					if( tActivitiesEvent.Action == ActivitiesAction.Changed )
					{
						ChangeEventGetDetails( tActivitiesEvent,
							tChangeDetails );
						// Direct cast, so a Changed activity that is not an ILOGActivityGroup
						// throws InvalidCastException here.
						ILOGActivityGroup lIL = 
							(ILOGActivityGroup)tActivitiesEvent.Activity;

						//Move the Events
						if (lIL.MoveChildEvents)
						{
							PropertyInfo tProp =
								typeof(Event).GetProperty("DueDate");

							// Each open child event gets its own change event that shifts DueDate
							// by ChildEventMoveDelta days; with a delta of 3, a due date on the
							// 10th becomes the 13th. Abandoned, Closed and Pending events keep
							// their dates. This runs for every Changed event with MoveChildEvents
							// set, so several such events in one batch each emit their own shift.
							foreach (Event tEvent2 in mDataItem.Events)
							{
								if (tEvent2.Status !=  eStatus.Abandoned &&
									tEvent2.Status !=  eStatus.Closed &&
									tEvent2.Status !=  eStatus.Pending)
								{
									DateTime dt = tEvent2.DueDate.AddDays(lIL.ChildEventMoveDelta);
									Hashtable htab = new Hashtable();
									htab.Add(tProp, dt);
									tEvents.Add(
										new ControlChangedEventArgs(
										tEvent2, 
										htab));
								}
							}

						}



					}
					else if( tActivitiesEvent.Action == ActivitiesAction.Added)
					{
						// Sets Parent on the new group; the loop may still add row properties, and
						// the final switch turns the table into a create event.
						AddEventGetDetails( tActivitiesEvent,
							tChangeDetails );
						xoNewActivityGroup = true;
						tActivitiesAction = ActivitiesAction.Added;
					}
				}
				else if( tEvent is ReservationsChangeEventArgs )
				{
					//if ADDED Reservation, create accomanying 
					// properties.

					ReservationsChangeEventArgs tReservationEvent = 
						tEvent as ReservationsChangeEventArgs;
					// Only added reservations are handled: they place the group on a row, and
					// which row property is set depends on the view mode.
					if ( tReservationEvent.Action == ReservationsAction.Added )
					{
						ILOGTimelineRow lTR = (ILOGTimelineRow) tReservationEvent.Reservation.Resource;
						PropertyInfo tProp;
						// The review bit takes precedence; GANTT is chosen only when the mode
						// equals GANTT exactly, so GANTT combined with any other bit falls through
						// to TimelineRow.
						if ((mControlState.TimelineMode & eTimelineViewMode.EMBEDDED_REVIEW) != 0)
						{
							tProp =
								typeof(ActivityGroup).GetProperty(
								"TimelineReviewRow");
						}
						else if (mControlState.TimelineMode == eTimelineViewMode.GANTT)
						{
							tProp =
								typeof(ActivityGroup).GetProperty(
								"TimelineGanttRow");
						}
						else
						{
							tProp =
								typeof(ActivityGroup).GetProperty(
								"TimelineRow");
						}
						// An existing row is referenced directly. Add requires that this row
						// property is not already in the table.
						if (lTR.InDataModel)
						{
							TimelineRow tTR = (TimelineRow)lTR.DataItem;
							tChangeDetails.Add(tProp, tTR);
							if ((mControlState.TimelineMode & eTimelineViewMode.EMBEDDED_REVIEW) != 0)
							{
								
								// In review mode the review row is also mapped to its main row,
								// and that main row is written to TimelineRow.
								ITimelineRowRO tTR2 =
									Interface.Instance.CurrentProject.TimelineRows.MainRowFromReviewRow(tTR);

								tChangeDetails[
									typeof(ActivityGroup).GetProperty(
									"TimelineRow")] = tTR2;

							}
						}
						else
						{
							// The row is not yet in the data model, so a new TimelineRow is
							// described instead: tPropertyValues holds the mode-specific row and
							// tAllPropertyValues the matching main timeline row.
							ListDictionary tPropertyValues = new ListDictionary();
							ListDictionary tAllPropertyValues = new ListDictionary();

							PropertyInfo objtype = typeof(TimelineRow).GetProperty("Type");
							eTimelineRowType tRowType;
							if ((mControlState.TimelineMode & eTimelineViewMode.EMBEDDED_REVIEW) != 0)
							{
								tRowType = eTimelineRowType.Review;
							}
							else if (mControlState.TimelineMode == eTimelineViewMode.GANTT)
							{
								tRowType = eTimelineRowType.Gantt;
							}
							else
							{
								tRowType = eTimelineRowType.Timeline;
							}
							
							tPropertyValues.Add( objtype, 
												tRowType);
							tAllPropertyValues.Add(objtype, eTimelineRowType.Timeline);


							objtype = typeof(TimelineRow).GetProperty("Parent");
							tPropertyValues.Add( objtype,
								Interface.Instance.CurrentProject);
							tAllPropertyValues.Add( objtype,
								Interface.Instance.CurrentProject);

							objtype = typeof(TimelineRow).GetProperty("SortOrder");
							tPropertyValues.Add( objtype, lTR.SortOrder );
							
												
							ControlItemCreatedEventArgs tNewTimelineRow2 = new
								ControlItemCreatedEventArgs(typeof(TimelineRow), 
								tPropertyValues);
							// Overwrite-or-add, so a later added reservation in the batch replaces
							// an earlier pending row description.
							if (tChangeDetails.ContainsKey(tProp))
								tChangeDetails[tProp] = tNewTimelineRow2;
							else
								tChangeDetails.Add(tProp, tNewTimelineRow2);

							// In review mode a second new main row is requested as well, with its
							// sort order mapped from the review row's sort order.
							if ((mControlState.TimelineMode & eTimelineViewMode.EMBEDDED_REVIEW) != 0)
							{
								tAllPropertyValues.Add(typeof(TimelineRow).GetProperty("SortOrder"),
									Interface.Instance.CurrentProject.TimelineRows.MainSortOrderFromReview(lTR.SortOrder));
								tChangeDetails[
									typeof(ActivityGroup).GetProperty(
									"TimelineRow")] = new
									ControlItemCreatedEventArgs(typeof(TimelineRow), 
									tAllPropertyValues);


							}

						}




					}

				}  // else if reservation changes event
				
			} // END foreach

			
			
			switch( tActivitiesAction )
			{
				case ActivitiesAction.Added:
					// The type comes from the data item's runtime type, and the create event
					// carries every gathered property.
					tEvents.Add( new ControlItemCreatedEventArgs( mDataItem.GetType()
						, tChangeDetails ));
					break;

				// Removed emits nothing when the data item is null or its Type is Undefined.
				case ActivitiesAction.Removed:
					if( mDataItem != null &&
						mDataItem.Type != eActivityGroupType.Undefined)
					{
						tEvents.Add( new ControlDestroyedEventArgs( (DataObjectBase) mDataItem));
					}
					break;

				case ActivitiesAction.Changed:
					tEvents.Add( new ControlChangedEventArgs( mDataItem 
						, tChangeDetails ));
					break;
			}

			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Exit : ActivityGroupEventHelper.ProcessEvents()" );

			return (EventArgs[]) tEvents.ToArray(typeof(EventArgs));
		}

		/// <summary>
		/// Maps one changed Gantt property to data-model properties. Entries are overwritten, so
		/// the last change to a property in the batch wins. Property names not listed here add
		/// nothing.
		/// </summary>
		protected void ChangeEventGetDetails( ActivitiesChangeEventArgs xiChangeArgs 
			, Hashtable xbProperties )
		{
			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Entry: ActivityGroupEventHelper.ChangeEventGetDetails()" );

			PropertyInfo				tProperty;

			switch( xiChangeArgs.Property )
			{
				case "Name":
					// An empty name is ignored and leaves Title unchanged.
					if( xiChangeArgs.Activity.Name != "" )
					{
						tProperty = mDataItem.GetType().GetProperty("Title");
						if(xbProperties.ContainsKey(tProperty) )
						{
							xbProperties[tProperty] = xiChangeArgs.Activity.Name;
						}
						else
							xbProperties.Add(tProperty, xiChangeArgs.Activity.Name);
					}
					break;

				case "TimeInterval":
				case "Duration":
					// DateTime.MinValue marks an unset bound, so start and end are each copied
					// only when set.
					if( xiChangeArgs.Activity.StartTime != DateTime.MinValue )
					{
						tProperty = typeof(ActivityGroup).GetProperty("StartDate");
						if(xbProperties.ContainsKey(tProperty) )
						{
							xbProperties[tProperty] = xiChangeArgs.Activity.StartTime;
						}
						else
							xbProperties.Add(tProperty, xiChangeArgs.Activity.StartTime);
					}
					if( xiChangeArgs.Activity.EndTime != DateTime.MinValue )
					{
						tProperty = typeof(ActivityGroup).GetProperty("EndDate");
						if(xbProperties.ContainsKey(tProperty) )
						{
							xbProperties[tProperty] = xiChangeArgs.Activity.EndTime;
						}
						else
							xbProperties.Add(tProperty, xiChangeArgs.Activity.EndTime);
					}
					break;
				case "Hidden":
					tProperty = typeof(ActivityGroup).GetProperty("TimelineHidden");
					if(xbProperties.ContainsKey(tProperty) )
					{
						xbProperties[tProperty] = ((ILOGActivityGroup) xiChangeArgs.Activity).Hidden;
					}
					else
                        xbProperties.Add(tProperty, ((ILOGActivityGroup)xiChangeArgs.Activity).Hidden);

                    // The position is the group's row index among all project rows sorted by sort
                    // order. With rows sorted A, B, C and the group on C, the value is 2; IndexOf
                    // gives -1 when the row is missing.
                    tProperty = typeof(ActivityGroup).GetProperty("TimelineHiddenRowPosition");
                    ArrayList tTL = new ArrayList(Interface.Instance.CurrentProject.TimelineRows);
                    tTL.Sort(new TalraBex.DataModel.Comparers.TimelineRowSortOrderComparer());


                    int row = tTL.IndexOf(((ILOGActivityGroup)xiChangeArgs.Activity).DataItem.TimelineRow);
                    xbProperties[tProperty] = row;



					break;

			}

			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Exit : ActivityGroupEventHelper.ChangeEventGetDetails()" );
		}

		/// <summary>
		/// Only sets Parent to the current project. It uses Add, so Parent must not already be in
		/// the table.
		/// </summary>
		protected void AddEventGetDetails( ActivitiesChangeEventArgs xiChangeArgs 
			, Hashtable xbProperties )
		{
			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Entry: ActivityGroupEventHelper.AddEventGetDetails()" );

			PropertyInfo	tParent 
				= mDataItem.GetType().GetProperty("Parent");

			xbProperties.Add( tParent, Interface.Instance.CurrentProject);
							
			Trace.Trace.Write( Utils.Trace.eTraceLevel.TRACE_DETAIL
				, "Exit : ActivityGroupEventHelper.AddEventGetDetails()" );
		}
	}
}
