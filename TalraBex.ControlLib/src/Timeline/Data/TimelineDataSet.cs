/*
 * Builds the Gantt model behind a timeline view from read-only project data: rows become
 * resources, activity groups, bullets and events become activities, and each placement of an
 * activity on a row becomes an ILOGTimelineEntry reservation. Callers create rows first with the
 * CreateTimelineRow and CreateLabelRow overloads, then place items on them with
 * CreateActivityGroup, CreateActivityGroupBullets and CreateEvent. mItemCache maps a data object
 * to its entry so GetTimelineEntry can find it; CreateActivityGroup and CreateEvent fill it,
 * OnReservationRemoved and Clear empty it. DataSetHelper must be assigned before CreateEvent, and
 * subclasses change which items are skipped by overriding IsHidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;
using Common=TalraBex.Common;
using Objects=TalraBex.DataModel.Objects;
using ReadOnly=TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Utils.Trace;
using Settings=TalraBex.ConfigLibrary.CustomSettings;
using TalraBex.ControlLib.Timeline.Data.DataSetHelpers;
using TalraBex.DataModel;
using TalraBex.ControlLib.Timeline.Data;

namespace TalraBex.ControlLib.Timeline.Data
{
	public class TimelineDataSet : SimpleGanttModel
	{
		/// <summary>
		/// Supplies the start and end shown for an event from its due date and type; CreateEvent
		/// reads it without a null check, so it must be set through DataSetHelper first.
		/// </summary>
		private DataSetHelperBase mDataSetHelper;
  
		// provides a direct method for getting the timeline item based on the underlying data object
        private Hashtable mItemCache;

		public TimelineDataSet()
        {
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.TimelineDataSet()");
			mItemCache = new Hashtable();
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.TimelineDataSet()");
		}
				
		/// <summary>
		/// Looks the data object up in mItemCache; gives null when it was hidden, never placed on a
		/// row, removed or cleared, or when the cached value is not an ILOGTimelineEntry.
		/// </summary>
		public ILOGTimelineEntry GetTimelineEntry(IProjectDataObjectBaseRO xiDataItem)
		{
			return mItemCache[xiDataItem] as ILOGTimelineEntry;
		}

		/// <summary>
		/// Creates a top-level row bound to a data-model row; its ID is the row type name followed
		/// by the data row's Id, e.g. MeetingRow with Id 7 gives "MeetingRow7".
		/// </summary>
		public ILOGTimelineRow CreateTimelineRow(ReadOnly.ITimelineRowRO xiRow, eILOGTimelineRowType xiRowType,
            float xiHeightRatio, int xiRowPage)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateTimelineRow()");
			ILOGTimelineRow lRow = (ILOGTimelineRow)this.NewResource();
            lRow.Name = "Row" + xiRow.SortOrder.ToString();
			lRow.RowType = xiRowType;
			lRow.RowHeight = xiHeightRatio;
			lRow.SortOrder = xiRow.SortOrder;
            lRow.DataItem = xiRow;

            // check we don't already have this row id
            // if we already have this row id just use a datetime
            string lID = xiRowType.ToString() + xiRow.Id.ToString();

            // A row found under this ID means the ID is taken, so the current time text is
            // appended, again on each pass, until FindResource finds nothing; every
            // CreateTimelineRow overload uses this scheme.
            while (FindResource(lID) != null)
            {
                lID = lID + DateTime.Now.ToString();
            }
            lRow.ID = lID;
            lRow.PageNumber = xiRowPage;
            
			Resources.Add(lRow);
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.CreateTimelineRow()");
			return lRow;
		}


		/// <summary>
		/// Creates a child row not backed by the data model and adds it under xiParent instead of
		/// to the top-level Resources; the ID joins type, parent sort order, own sort order and
		/// page, e.g. MilestoneRow, 3, 2 and page 1 give "MilestoneRow3_2_1".
		/// </summary>
		public ILOGTimelineRow CreateTimelineRow(int xiSortOrder, ILOGTimelineRow xiParent, eILOGTimelineRowType xiRowType,
            float xiHeightRatio, int xiRowPage)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateTimelineRow()");
			ILOGTimelineRow lRow = (ILOGTimelineRow)this.NewResource();
			lRow.Name = "Row" + xiSortOrder.ToString();
			lRow.RowType = xiRowType;
			lRow.RowHeight = xiHeightRatio;
			lRow.SortOrder = xiSortOrder;
			lRow.InDataModel = false;

			string lID = xiRowType.ToString() + xiParent.SortOrder.ToString() + "_" + xiSortOrder.ToString() + "_" + xiRowPage;

            while (FindResource(lID) != null)
            {
                lID = lID + DateTime.Now.ToString();
            }
			lRow.ID = lID;
            lRow.PageNumber = xiRowPage;
			xiParent.ChildResources.Add(lRow);
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.CreateTimelineRow()");
			return lRow;
		}

        /// <summary>
        /// Like the child-row overload above but without the page in the ID, and it records through
        /// IsFirstEventRow whether this is the first event row of its type.
        /// </summary>
        public ILOGTimelineRow CreateTimelineRow(int xiSortOrder, ILOGTimelineRow xiParent, eILOGTimelineRowType xiRowType,
            float xiHeightRatio,bool xiIsFirstOfType, int xiRowPage)
        {
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateTimelineRow()");
            ILOGTimelineRow lRow = (ILOGTimelineRow)this.NewResource();
            lRow.Name = "Row" + xiSortOrder.ToString();
            lRow.RowType = xiRowType;
            lRow.RowHeight = xiHeightRatio;
            lRow.SortOrder = xiSortOrder;
            lRow.InDataModel = false;
            lRow.PageNumber = xiRowPage;
            string lID = xiRowType.ToString() + xiParent.SortOrder.ToString() + "_" + xiSortOrder.ToString(); 

            while (FindResource(lID) != null)
            {
                lID = lID + DateTime.Now.ToString();
            }
            lRow.ID = lID;
            lRow.IsFirstEventRow = xiIsFirstOfType;
            xiParent.ChildResources.Add(lRow);
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.CreateTimelineRow()");
            return lRow;
        }

		/// <summary>
		/// Creates a top-level row with no data item; the ID adds the number of top-level rows so
		/// far, e.g. MeetingRow with sort order 4 when 2 rows exist gives "MeetingRow4_2", so rows
		/// sharing a sort order still get different IDs.
		/// </summary>
		public ILOGTimelineRow CreateTimelineRow(int xiSortOrder, eILOGTimelineRowType xiRowType, float xiHeightRatio)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateTimelineRow()");
			ILOGTimelineRow lRow = (ILOGTimelineRow)this.NewResource();
			lRow.Name = "Row" + xiSortOrder.ToString();
			lRow.RowType = xiRowType;
			lRow.RowHeight = xiHeightRatio;
            lRow.SortOrder = xiSortOrder;

            string lID = xiRowType.ToString() + xiSortOrder.ToString() + "_" + this.Resources.Count;

            while (FindResource(lID) != null)
            {
                lID = lID + DateTime.Now.ToString();
            }
            lRow.ID = lID;
			Resources.Add(lRow);
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.CreateTimelineRow()");
			return lRow;
		}

        /// <summary>
        /// Same as the overload above apart from also setting PageNumber.
        /// </summary>
        public ILOGTimelineRow CreateTimelineRow(int xiSortOrder, eILOGTimelineRowType xiRowType,
            float xiHeightRatio, int xiRowPage)
        {
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateTimelineRow()");
            ILOGTimelineRow lRow = (ILOGTimelineRow)this.NewResource();
            lRow.Name = "Row" + xiSortOrder.ToString();
            lRow.RowType = xiRowType;
            lRow.RowHeight = xiHeightRatio;
            lRow.SortOrder = xiSortOrder;

            string lID = xiRowType.ToString() + xiSortOrder.ToString() + "_" + this.Resources.Count;

            while (FindResource(lID) != null)
            {
                lID = lID + DateTime.Now.ToString();
            }
            lRow.ID = lID;
            lRow.PageNumber = xiRowPage;
            Resources.Add(lRow);
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.CreateTimelineRow()");
            return lRow;
        }

		/// <summary>
		/// Builds the row through NewResource(LabelRow), so the cast to ILOGTimelineLabelRow holds;
		/// unlike the row builders above it sets no ID and makes no duplicate check.
		/// </summary>
		public ILOGTimelineRow CreateLabelRow(int xiSortOrder, string xiLabelText, Font xiFont, Color xiTextColour,
            Color xiBackgroundColour, float xiHeightRatio, int xiRowPage)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateLabelRow()");
			ILOGTimelineLabelRow lRow = (ILOGTimelineLabelRow)NewResource(eILOGTimelineRowType.LabelRow);
			lRow.Name = "Row" + xiSortOrder.ToString();
			lRow.RowType = eILOGTimelineRowType.LabelRow;
			lRow.BackgroundColour = xiBackgroundColour;
            lRow.TextColour = Settings.Colours.GetSuitableTextColour(xiTextColour, xiBackgroundColour);
			lRow.LabelFont = xiFont;
			lRow.LabelText = xiLabelText;
			lRow.RowHeight = xiHeightRatio;
			lRow.SortOrder = xiSortOrder;
			lRow.InDataModel = false;
            lRow.PageNumber = xiRowPage;
			Resources.Add(lRow);
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.CreateLabelRow()");
			return lRow;
		}


		/// <summary>
		/// Decides whether CreateActivityGroup and CreateEvent skip an item: an activity group is
		/// hidden by its own TimelineHidden flag, an event by its own flag or by that of the
		/// activity group above its sub activity group; any other object is never hidden.
		/// </summary>
		protected virtual bool IsHidden(IProjectDataObjectBaseRO xiObject)
		{
			Trace.Write(eTraceLevel.Method, "Entry TimelineDataSet.IsHidden");

			bool lRetVal = false;

			ReadOnly.IActivityGroupRO lRO = xiObject as ReadOnly.IActivityGroupRO;
			ReadOnly.IEventRO lEvt = xiObject as ReadOnly.IEventRO;

			
			if(lRO != null && lRO.TimelineHidden)
			{
				lRetVal = true;
			}
			else if(lEvt != null)
			{
                if (lEvt.TimelineHidden || (lEvt.SubActivityGroup != null && lEvt.SubActivityGroup.ActivityGroup.TimelineHidden))
				{
					lRetVal = true;
				}
			}

			
			Trace.Write(eTraceLevel.Method, "Exit TimelineDataSet.IsHidden");

			return lRetVal;
		}
		

		/// <summary>
		/// Returns null without adding anything when the group is hidden. Otherwise adds an
		/// activity and one entry on xiTimelineRow; a baseline copy takes the baseline dates, the
		/// group colour at alpha 127 of 255 and an ID ending in "Baseline" so it differs from the
		/// normal group's ID.
		/// </summary>
		public ILOGActivityGroup CreateActivityGroup(ReadOnly.IActivityGroupRO xiActivityGroup, ILOGTimelineRow xiTimelineRow,bool xiIsBaselineAG)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateActivityGroup");
			if(IsHidden(xiActivityGroup))
			{
				return null;
			}

			ILOGActivityGroup lAG = new ILOGActivityGroup(this,xiIsBaselineAG);
			lAG.Name = xiActivityGroup.Title;
			lAG.ID = "ActivityGroup" + xiActivityGroup.Id.ToString();
			if(xiIsBaselineAG)
			{
				lAG.StartTime = xiActivityGroup.BaselineStartDate;
				lAG.EndTime = xiActivityGroup.BaselineEndDate;
				lAG.Colour = Color.FromArgb(127, xiActivityGroup.Colour);
				lAG.ID = lAG.ID + "Baseline"; 
			}
			else
			{
				lAG.StartTime = xiActivityGroup.StartDate;
				lAG.EndTime = xiActivityGroup.EndDate;
				lAG.Colour = xiActivityGroup.Colour;
			}
			
			lAG.DataItem = xiActivityGroup;

			lAG.TextColour = Settings.Colours.GetSuitableTextColour(xiActivityGroup.Colour);

			Activities.Add(lAG);

			ILOGTimelineEntry lEntry = new ILOGTimelineEntry(this, lAG, xiTimelineRow);
			lEntry.TextBackgroundColour = lAG.Colour;

			ArrayList lReservationList;
			bool lAddReservation;
			
			// Rebuilding the list puts the new baseline entry at index 0, ahead of every earlier
			// reservation, which keep their relative order.
			if(xiIsBaselineAG)
			{
				lReservationList = new ArrayList();
				lReservationList.Add(lEntry);
				lReservationList.AddRange(Reservations);
				Reservations.Clear();

				// All existing reservations are re-added after the new one. Non-baseline timeline
				// items other than bullets are re-entered in mItemCache unless their data item is
				// already there.
				foreach (IReservation lReservation in lReservationList)
				{
					Reservations.Add(lReservation);
					lAddReservation = false;
					if(lReservation.Activity is ILOGActivityGroup)	
					{
						if(((ILOGActivityGroup)lReservation.Activity).IsBaseline)
						{
							lAddReservation = true;
						}
					}
					else if(lReservation.Activity is ILOGEvent)	
					{
						if(((ILOGEvent)lReservation.Activity).IsBaseline)
						{
							lAddReservation = true;
						}
					}

					if((lReservation.Activity is ITimelineItem) && (lAddReservation==false)
						&& !(lReservation.Activity is ILOGBullets)
						&& !mItemCache.ContainsKey(((ITimelineItem)lReservation.Activity).DataItem))
					{
						mItemCache.Add(((ITimelineItem)lReservation.Activity).DataItem,
							lReservation);
					}
				}
			}
			else
			{
				Reservations.Add(lEntry);
				// Hashtable.Add throws ArgumentException if this group is already cached, so a
				// non-baseline group can be created only once until its entry is removed or Clear
				// runs.
				mItemCache.Add(xiActivityGroup, lEntry);
			}

			Trace.Write(eTraceLevel.Method, "Exit:  TimelineDataSet.CreateActivityGroup");
			return lAG;
		}

		/// <summary>
		/// Places bullets for an activity group on a row over the given dates; it skips IsHidden
		/// and the item cache, so bullets are never found through GetTimelineEntry.
		/// </summary>
		public ILOGBullets CreateActivityGroupBullets(ILOGTimelineRow xiTimelineRow, ReadOnly.IActivityGroupRO xiActivityGroup, 
			Objects.eBulletType xiBulletType, DateTime xiStartDate, DateTime xiEndDate)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateActivityGroupBullets");
			ILOGBullets lBullet = new ILOGBullets(this);
			lBullet.BulletType = xiBulletType;
			lBullet.DataItem = xiActivityGroup;

			lBullet.StartTime = xiStartDate;
			lBullet.EndTime = xiEndDate;

			Activities.Add(lBullet);

			ILOGTimelineEntry lEntry = new ILOGTimelineEntry(this, lBullet, xiTimelineRow);
			Reservations.Add(lEntry);

			Trace.Write(eTraceLevel.Method, "Exit:  TimelineDataSet.CreateActivityGroupBullets");
			return lBullet;
		}

		public void CreateTimelineSubRows(ReadOnly.ITimelineRowRO xiRow, ILOGTimelineRow xiParent)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateTimelineSubRows()");
            Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.CreateTimelineSubRows()");
		}

		/// <summary>
		/// Adds the event, and when asked a baseline copy, as activities, then tries to place them
		/// on a child row of xiParent. Returns null only for a hidden event; otherwise returns the
		/// event even when no row took it, in which case it has no entry and is not cached.
		/// </summary>
		public ILOGEvent CreateEvent(ReadOnly.IEventRO xiEvent,ReadOnly.ISubActivityGroupRO xiParentActivityGroup, 
			ILOGTimelineRow xiParent, DateTime xiDueDate, bool xiShowDate,bool xiBaseline, bool xiShowBaselineEventText)
		{
            Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.CreateEvent");
			#region Check we can add the event.

			if(IsHidden(xiEvent))
			{
				return null;
			}


			#endregion
			#region View Element Capability Settings.
			
			bool bAllowBaselineOverlaps = Settings.Timeline.AllowBaselineOverlaps;
			#endregion  
			

			// The shown span comes from DataSetHelper using the due date and event type; the
			// baseline span below is worked out the same way from BaselineDueDate.
			DateTimeInterval lIntervals = mDataSetHelper.EventTimelineDates(xiDueDate, xiEvent.EventType);
			ILOGEvent lEvent = new ILOGEvent(this, xiEvent, xiParentActivityGroup, lIntervals.Start, lIntervals.End, xiDueDate, false,false);
			if(xiEvent.Description == null)
			{
				lEvent.Name = "";
			}
			else
			{
				lEvent.Name = xiEvent.Description.Text;
			}
			lEvent.ShowDate = xiShowDate;
			lEvent.SubActivityGroup = xiParentActivityGroup;
			lEvent.ID = "Event" + xiEvent.Id.ToString();
			
			Activities.Add(lEvent);

			ILOGEvent lBaseEvent = null; 
			DateTimeInterval lBaselineIntervals = mDataSetHelper.EventTimelineDates(xiEvent.BaselineDueDate, xiEvent.EventType);
			ILOGTimelineRow lRow = null;
			ILOGTimelineRow lFirstRow = null;
			int i = 0;
			
			// The span the event itself takes up; each candidate row is tested against it for
			// other events.
			DateTimeInterval occupiedSpaceInterval = 
				new DateTimeInterval(lEvent.StartTime, 
				lEvent.EndTime);
			

			#region Create a ILOGEvent for the baseline date
			// A baseline copy is made only when requested and the baseline due date lies after
			// Common.DateFormat.GlobalMinDate; otherwise lBaseEvent stays null and every baseline
			// step below is skipped.
			if (xiBaseline && xiEvent.BaselineDueDate > Common.DateFormat.GlobalMinDate)
			{
				lBaseEvent = new ILOGEvent(this, xiEvent, xiParentActivityGroup, lBaselineIntervals.Start, 
					lBaselineIntervals.End, xiEvent.BaselineDueDate, true, xiShowBaselineEventText);
				lBaseEvent.ShowDate = xiShowDate;

				lBaseEvent.SubActivityGroup = xiParentActivityGroup;
				lBaseEvent.ID = "Event" + xiEvent.Id.ToString() + "Baseline";
				lBaseEvent.Name = lEvent.Name;
				Activities.Add(lBaseEvent);

				// When the baseline span overlaps the event's own span, the baseline copy's text
				// is turned off whatever row is chosen.
				if(lBaselineIntervals.Overlaps(occupiedSpaceInterval))
				{
					lBaseEvent.ShowBaselineText = false;
				}
			}
			#endregion

			#region Place ILOGEvent(s) on appropriate timeline row.

			// Starts true and is cleared when, with baseline overlaps not allowed, any examined
			// row already holds a baseline event in the baseline span; once false, the baseline
			// copy gets no entry.
			bool bHideBaselineTextForOverlapingEvents=true;
			ArrayList lBaseEvenList= new ArrayList();
			// Walks the child rows of xiParent from index 0 and stops at the first row free of
			// non-baseline events whose type suits the event, at the end of the list, at a
			// milestone row for a meeting, or at once when there are no child rows.
			while(lRow == null) 
			{
				if(xiParent == null || xiParent.ChildResources == null || xiParent.ChildResources.Count < 1)
				{
					break;
				}
				ILOGTimelineRow lRow2 = (ILOGTimelineRow) xiParent.ChildResources[i];

				// A meeting never looks at or past a milestone row, so lFirstRow stays at the row
				// before it, or null if it is the first.
				if (lRow2.RowType == eILOGTimelineRowType.MilestoneRow 
					&& xiEvent.EventType == Objects.eEventType.Meeting)
				{
					break;
				}
				
				lFirstRow = lRow2;
				bool bPlaceOnRow = true;
				lBaseEvenList.Clear();
				// Any non-baseline event in the event's span rules the row out; baseline events
				// there are collected so their text can be turned off if this row is free.
				foreach(IReservation lRes in lFirstRow.GetReservations(occupiedSpaceInterval))
				{
					if(lRes.Activity is ILOGEvent)
					{
						if(!((ILOGEvent)lRes.Activity).IsBaseline)
						{
							bPlaceOnRow = false;
							break;
						}
						else
						{
							lBaseEvenList.Add((ILOGEvent)lRes.Activity);
						}
						
					}
				}

				// With baseline text shown, the new baseline copy is added to the list once for
				// each event already in its baseline span on this row, so a free row turns the
				// copy's text off.
				if(xiShowBaselineEventText)
				{
					foreach(IReservation lRes in lFirstRow.GetReservations(lBaselineIntervals))
					{
						if(lRes.Activity is ILOGEvent)
						{
							if(lBaseEvent != null && (!((ILOGEvent)lRes.Activity).IsBaseline || xiShowBaselineEventText))
							{
								lBaseEvenList.Add((ILOGEvent)lBaseEvent);
							}
						}
					}
				}

					if(!bAllowBaselineOverlaps && lBaseEvent != null)
					{
						if(bHideBaselineTextForOverlapingEvents)
						{
							foreach(IReservation lRes in lFirstRow.GetReservations(lBaselineIntervals))
							{
								if(lRes.Activity is ILOGEvent)
								{
									if(((ILOGEvent)lRes.Activity).IsBaseline)
									{
										bHideBaselineTextForOverlapingEvents=false;
										break;
									}
								
								}
							}
						}
					}

				// A free row turns off the collected baseline text even when its type does not
				// match and the search goes on to the next row.
				if (bPlaceOnRow)
				{
					foreach(ILOGEvent lEve in lBaseEvenList)
					{
						lEve.ShowBaselineText = false;
					}

					// Only meetings on meeting rows and decisions on milestone rows end the
					// search; other event types never get a row.
					if ((lFirstRow.RowType == eILOGTimelineRowType.MeetingRow 
						&& xiEvent.EventType == Objects.eEventType.Meeting)
						|| (lFirstRow.RowType == eILOGTimelineRowType.MilestoneRow
						&& xiEvent.EventType == Objects.eEventType.Decision))
					{
						lRow = lFirstRow;
					}
				}


				i++;
				if(i == xiParent.ChildResources.Count) break;
			}

			
			#region Check Row has been chosen
			// No row was chosen: if the last row examined is of the event's kind, it is told its
			// date holds a hidden item, at the due date plus 12 hours, and the event is returned
			// without an entry.
			if(lRow == null)
			{
				if(lFirstRow != null)
				{
					if(lFirstRow.RowType == eILOGTimelineRowType.MeetingRow
						&& lEvent.Type == Objects.eEventType.Meeting
						||(lFirstRow.RowType == eILOGTimelineRowType.MilestoneRow
						&& lEvent.Type == Objects.eEventType.Decision))
					{
						lFirstRow.DateContainsHiddenItem(lEvent.DueDate.AddHours(12));
					}
				}
				Trace.Write(eTraceLevel.Method, "Exit:  TimelineDataSet.CreateEvent");
				return lEvent;
			}
			#endregion

			
			
			
			ILOGTimelineEntry lTimeEntry = (ILOGTimelineEntry)NewReservation(lEvent, lRow);
			
			switch(xiEvent.EventType)
			{
				case Objects.eEventType.Meeting:
					lTimeEntry.TextBackgroundColour = Settings.Colours.MeetingTextBack;
					lTimeEntry.TextColour = Settings.Colours.MeetingText;
					break;
				case Objects.eEventType.Decision:
					lTimeEntry.TextBackgroundColour = Settings.Colours.MilestoneTextBack;
					lTimeEntry.TextColour = Settings.Colours.MilestoneText;
					break;

				case Objects.eEventType.Indicator:
					lTimeEntry.TextBackgroundColour = Settings.Colours.ActionTextBack;
					lTimeEntry.TextColour = Settings.Colours.ActionText;
					break;
			}

			// The baseline copy gets its own entry on the same row in milestone colours, only
			// while no existing baseline event blocked it; it goes into Reservations before the
			// main entry.
			if(xiBaseline && lBaseEvent != null)
			{
				if(bHideBaselineTextForOverlapingEvents)
				{
					// Add the second instance of the reservation.
					ILOGTimelineEntry lTimeEntryBase = (ILOGTimelineEntry)NewReservation(lBaseEvent, lRow);
					lTimeEntryBase.TextBackgroundColour = Settings.Colours.MilestoneTextBack;
					lTimeEntryBase.TextColour = Settings.Colours.MilestoneText;
					Reservations.Add(lTimeEntryBase);
				}
			}
			// Only the main entry is cached, keyed by the event; Hashtable.Add throws if the event
			// already has a cached entry.
			Reservations.Add(lTimeEntry);
			
			// Add to Hash table
			mItemCache.Add(xiEvent, lTimeEntry);

			Trace.Write(eTraceLevel.Method, "Exit:  TimelineDataSet.CreateEvent");
	
			return lEvent;

			#endregion

		}

		/// <summary>
		/// Empties all four model collections and the item cache between BeginUpdate and EndUpdate;
		/// GetTimelineEntry returns null for everything afterwards.
		/// </summary>
		public void Clear()
		{
			Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.Clear()");
			BeginUpdate();

			Reservations.Clear();
			Constraints.Clear();
			Activities.Clear();
			Resources.Clear();

			mItemCache.Clear();
			EndUpdate();
			Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.Clear()");
		}

		#region Properties

		public DataSetHelperBase DataSetHelper
		{
			get{ return mDataSetHelper; }
			set{ mDataSetHelper = value; }
		}
		#endregion


		/// <summary>
		/// Keeps mItemCache in step with the model by removing the removed entry's data item;
		/// Hashtable.Remove ignores an absent key, but the casts require each reservation to be an
		/// ILOGTimelineEntry whose activity is an ITimelineItem.
		/// </summary>
		protected override void OnReservationRemoved (IReservation reservation)
		{
			base.OnReservationRemoved (reservation);

			mItemCache.Remove(((ITimelineItem)((ILOGTimelineEntry)reservation).Activity).DataItem);
		}

		#region New Object Methods
		public override IResource NewResource()
		{
			Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.NewResource()");
			Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.NewResource()");
			return new ILOGTimelineRow(this);
		}

		/// <summary>
		/// Label rows get an ILOGTimelineLabelRow; every other row type gets a plain
		/// ILOGTimelineRow.
		/// </summary>
		public IResource NewResource(eILOGTimelineRowType xiType)
		{
			Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.NewResource()");
			Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.NewResource()");
			switch(xiType)
			{
				case eILOGTimelineRowType.LabelRow:
					return new ILOGTimelineLabelRow(this);
				default:
					return new ILOGTimelineRow(this);
			}
		}

		public override IActivity NewActivity()
		{
			Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.NewActivity()");
			Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.NewActivity()");
		   return new ILOGActivityGroup(this,false);
		}

		/// <summary>
		/// Builds an ILOGTimelineEntry only for a SimpleActivity on a SimpleResource; any other
		/// pair gives null.
		/// </summary>
		public override IReservation NewReservation(IActivity activity, IResource resource)
		{
			Trace.Write(eTraceLevel.Method, "Entry: TimelineDataSet.NewReservation()");
			if (activity is SimpleActivity && resource is SimpleResource)
			{
				Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.NewReservation()");
				return new ILOGTimelineEntry(this, ((SimpleActivity)activity), ((SimpleResource)resource));
			}
			Trace.Write(eTraceLevel.Method, "Exit : TimelineDataSet.NewReservation()");
			return null;
		}

		#endregion
	}
}
