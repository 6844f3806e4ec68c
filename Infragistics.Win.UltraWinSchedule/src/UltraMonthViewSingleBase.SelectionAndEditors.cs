namespace Infragistics.Win.UltraWinSchedule {
	using System;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Resources;
	using System.Security.Permissions;
	using Infragistics.Shared;
	using Infragistics.Design;
	using System.ComponentModel.Design.Serialization;
	using System.Diagnostics;
	using Infragistics.Win.Design;
	using Infragistics.Win;

	/// <summary>
	/// Base class for controls that can display a single view of activities.
	/// </summary>
	public abstract partial class UltraMonthViewSingleBase : UltraScheduleControlBase, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner {

		#region ISelectionManager Implementation

		/// <summary>
		/// Rules kept here: a Week pivot accepts weeks and days, a Day pivot accepts only days, and
		/// any other non-null pivot rejects days. A null pivot accepts anything. Under appointment
		/// grouping, an appointment is also rejected unless its owner is the active owner.
		/// </summary>
		bool ISelectionManager.IsItemSelectableWithCurrentSelection( ISelectableItem item )
		{
			// If <item> is a Week, return true only if the pivot item is also a Week
			// If the pivot item is a Day, return true only if <item> is a Day
			// Other scenarios: If <item> is a Day, <item> is a Week (these should always be allowed for selection)

			// We specifically do NOT do any date-related range checking; that is done by SelectionStrategyBase


			if ( this.pivotItem is Week )
			{
				if ( item is Week || item is Day )
					return true;
				else
					return false;
			}
			else if ( this.pivotItem is Day && !( item is Day ) )
				// Day/non-day mixing
				return false;
			else if ( !( this.pivotItem is Day ) && ( item is Day ) && this.pivotItem != null )
				// Day/non-day mixing
				return false;


			// This is a control-mode-specific issue -- what to do when using an appointment grouping ( looking at appointments by owner or category )
			// If we're in grouping mode (cross-person), and we select an appointment belonging to another person, that isn't allowed
			if ( item is Appointment && this.IsAppointmentGroupingInEffect )
			{
				Appointment appt = item as Appointment;
				// This compares by reference against the activeOwner field, not the ActiveOwner
				// property.
				if ( appt.Owner != activeOwner )
					return false;
			}

			return true;
		}

		/// <summary>
		/// This always returns true, including when the drag is refused for locked activities or no
		/// day is under the mouse. Callers cannot tell those cases apart from a normal start.
		/// </summary>
		bool ISelectionManager.OnDragStart( ISelectableItem item, Point mousePosition )
		{
			// Only process drop events if the control is on the active form 
			if ( !Utilities.IsControlOnActiveForm( this ) )
				return true;

			// If <item> is a Day or a Week, allow us to drag the original selection rectangle - that's not really a dragged activity
			// Otherwise, we're dragging one or more activities - or at least trying to
			if ( !( item is Day || item is Week ) )
				isDraggingActivity = true;

			// If the user is, for instance, dragging a locked activity, the drag cursor should be "disallowed"
			// In addition, if there's a mixture of locked/unlocked, the drag shouldn't happen at all - even the valid (unlocked) ones shouldn't drag
			// Furthermore, any locked & editable activities should be deselected, because the user does NOT have the ability to do anything with 
			// the drag operation without selecting another new, unlocked activity.
			if ( !this.ShouldDragCursorBeShown() )
			{
				// Setting this flag makes OnDragMove ignore every move and makes OnDragEnd skip
				// restoring, owner changes and the completion event.
				Cursor.Current = Cursors.No;
				this.draggingLockedActivities = true;
				return true;
			}
			else
			{
				// Clear the flag explicitly so a locked drag from an earlier gesture cannot block
				// this one.
				this.draggingLockedActivities = false;
				Cursor.Current = this.GetDragCursor();
			}

			// If recurring appointments are enabled, and we're dragging at least one appointment/period, we need to populate the variances
			// list with a Variances structure containing unedited copies of all periods that we're about to drag (if they're not in that list already)
			if ( this.CalendarInfo.AllowRecurringAppointments )
				this.activityDragInfo.PopulateVariancesUndoBuffer( this.CalendarInfo.SelectedAppointments );

			// Duplicates are prepared here but only added to the collections on the first
			// whole-day move in OnDragMove. So a Ctrl-drag that never leaves its starting day adds
			// no copies.
			this.activityDragInfo.DragInProgress = true;
			this.activityDragInfo.AddDuplicatedItems();

			// If the user holds down the ctrl key when beginning a drag, they want to copy
			// This must be done under the protection of the DragActivities method so that we don't modify live data
			if ( ( Control.ModifierKeys & Keys.Control ) == Keys.Control )
				this.activityDragInfo.ImmediateAdditionPending = true;

			// If we're in grouping categories, the first hit test is the owner of the active day.
			// Also if previous drag operation was cancelled then the setter for ActiveOwner
			// checks the prop getter for SelectedApps which will be the same set of apps still selected from the previous
			// drag operation... so explicity long as this is the start of a lazy drag then reset the ActiveOwner value
			// based on comparison to the apps being dragged.
			if ( this.IsAppointmentGroupingInEffect )
				activityDragInfo.OriginalOwner = this.activeOwner;


			// We need to update some state variables here
			Day day = this.GetDayFromPoint( mousePosition.X, mousePosition.Y );

			// We shouldn't return failure from this method, because we've already done everything we need to
			if ( day == null )
				return true;

			// Used to find the amount to move the selected activities when the drag moves
			this.activityDragInfo.StartDragDate = day.Date;
			// Last equals start at this point, so a cancel without any move computes a zero-day
			// shift.
			this.activityDragInfo.LastDragDate = day.Date;

			return true;
		}

		/// <summary>
		/// Left empty on purpose; this control never switches into snaking mode.
		/// </summary>
		void ISelectionManager.EnterSnakingMode( ISelectableItem item )
		{
			// This never happens in this control, since there's no WordWrap and we wouldn't need this anyway
		}

		/// <summary>
		/// Nothing is moved until the mouse crosses into a different day. Owner changes under
		/// grouping apply on every move, even within the same day.
		/// </summary>
		void ISelectionManager.OnDragMove( ref MouseMessageInfo msginfo )
		{
			// If we're not allowing the drag to even happen, don't move them around
			if ( this.draggingLockedActivities )
				return;

			// Try to find out where we are in the control so we can adjust the activity positions accordingly
			Day day = this.GetDayFromPoint( msginfo.X, msginfo.Y );

			// If day is null, we're off this item - we don't move whatever it is we're hovering over, so just set the cursor and wait for the next event
			if ( day == null )
			{
				Cursor.Current = Cursors.No;
				return;
			}

			Cursor.Current = this.GetDragCursor();

			// The owner is applied before the date check, so dragging sideways between owners on
			// the same date still reassigns appointments.
			if ( this.IsAppointmentGroupingInEffect )
			{
				Owner owner = this.GetOwnerFromPoint( msginfo.X, msginfo.Y );

				// If the user tries to drag an appointment to a locked owner, don't let them
				if ( null != owner && owner.Locked )
				{
					Cursor.Current = Cursors.No;
					return;
				}
				else if ( null != owner )
				{
					// We have to update the owner of any moving appointments to keep them in place
					this.ModifyOwnerForSelectedActivities( owner );
				}
			}

			// If the date hasn't changed, we're done
			if ( this.RemoveTime( day.Date ) == this.RemoveTime( this.activityDragInfo.LastDragDate ) )
				return;

			// Otherwise, find out how far we've moved, figure out how much to move the activities, and then do it
			TimeSpan amountMoved = day.Date - this.RemoveTime( this.activityDragInfo.LastDragDate );
			// Example: LastDragDate is the 3rd (any time of day) and the hovered day is the 5th,
			// giving +2. Hovering the 1st gives -2 and moves the activities back. Days truncates
			// toward zero.
			int daysMoved = amountMoved.Days;

			// If the number of days we've moved is 0, then we didn't move a full day. No need to update any activities.
			if ( daysMoved == 0 )
				return;

			// Update the selected (currently-dragged) holiday, appointment and note dates
			this.ModifyStartAndEndDatesForSelectionDrag( daysMoved );

			// If the user just started a drag from nothing, and also happens to be holding down the ctrl key, copy immediately
			if ( this.activityDragInfo.ImmediateAdditionPending )
			{
				// Clear the flag first so the Ctrl copy is added once per drag, not on every later
				// day change.
				this.activityDragInfo.ImmediateAdditionPending = false;
				this.activityDragInfo.AddDuplicatedItemsToCollections();
			}
			
			// Only advance after a whole-day shift was applied, so the next delta is measured from
			// where the activities now are.
			this.activityDragInfo.LastDragDate = day.Date;
			
			// Force the day elements to rebuild so the moved activities are drawn in their new
			// cells.
			this.ControlUIElement.DirtyChildElements( true );
		}

		/// <summary>
		/// Drag state is reset on every path, including the early return for locked activities.
		/// </summary>
		void ISelectionManager.OnDragEnd( bool cancelled )
		{
			this.isDraggingActivity = false;
			this.activityDragInfo.DragInProgress = false;

			// Capture whether we're dragging locked activities, and then clear the flag
			bool draggingLockedActivities = this.draggingLockedActivities;
			this.draggingLockedActivities = false;

			// Reset the mouse cursor
			Cursor.Current = Cursors.Default;
			// This is set for every drag end, including locked and cancelled drags.
			this.justCompletedDrag = true;

			// If we were dragging locked activities, just cancel all further processing
			if ( draggingLockedActivities )
			{
				this.activityDragInfo.Reset();
				return;
			}

			if ( cancelled )
			{
				// If we're dragging and the user cancels the drag, we need to put the activities back where they were we started
				// The easiest way to do this is move them back to the negative days difference
				TimeSpan amountMoved = this.RemoveTime(this.activityDragInfo.StartDragDate) - this.RemoveTime(this.activityDragInfo.LastDragDate);
				int daysMoved = amountMoved.Days;

				this.ModifyStartAndEndDatesForSelectionDrag( daysMoved );

				// If the user had been dragging across ownerships, move their activities back
				// The user still has the whole drag operation to "move back" somewhere else if they choose
				if ( this.IsAppointmentGroupingInEffect )
					this.ModifyOwnerForSelectedActivities( this.activeOwner );

				// If recurring appointments are enabled, undo all changes made to variances during the drag operation
				if ( this.CalendarInfo.AllowRecurringAppointments )
					this.activityDragInfo.UndoVariances();

				this.ControlUIElement.DirtyChildElements( true );
			}
			else if ( this.IsAppointmentGroupingInEffect && this.CalendarInfo.SelectedAppointments.Count > 0 && this.CalendarInfo.SelectedAppointments[0].Owner != this.activeOwner )
			{
				// If one or more of the activities were dragged across owners, raise the active owner changed event
				this.ActiveOwner = this.CalendarInfo.SelectedAppointments[0].Owner;
			}

			this.activityDragInfo.Reset();

			// Give the user a chance to respond to the drag completion
			this.OnActivitiesDragComplete( new ActivitiesDragCompleteEventArgs( cancelled ) );
		}

		Control ISelectionManager.GetControl()
		{
			return this;
		}

		/// <summary>
		/// A filter, when set, takes precedence over both built-in strategies for every item type,
		/// days and weeks included.
		/// </summary>
		ISelectionStrategy ISelectionManager.GetSelectionStrategy( ISelectableItem item )
		{
			// Use the selection filter if it exists
			if ( null != this.SelectionStrategyFilter )
				return this.SelectionStrategyFilter.GetSelectionStrategy( item );
			else if ( item is Day || item is Week )
				return this.selectionStrategyDay;

			return this.selectionStrategyActivity;
		}


		/// <summary>
		/// An object for externally manipulating the SelectionStrategy that is fired when SelectItem() and UnselectItem are first called.
		/// </summary>
		/// <remarks>
		///		<para class="body">This object can be used to take the place of the SelectionStrategyDay and/or SelectionStrategyActivity, and implement alternative behaviors to the standard selection scheme.  This can include implementing snake mode for our out of the box Day View, Week View and use with the UltraCalendarCombo, or preventing the selection of ranged items by deselecting a previous selection before the new selection occurs.  Note: the selectionStrategyFilter will NOT be used for selecting ranges; only items selected individually.</para>
		///	</remarks>
		[LocalizedDescription("LD_UltraMonthViewSingleBase_P_SelectionStrategyFilter")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public ISelectionStrategyFilter SelectionStrategyFilter
		{
			get
			{
				return this.selectionStrategyFilter;
			}
			set
			{
				if ( value != this.selectionStrategyFilter )
					this.selectionStrategyFilter = value;
			}
		}


		bool ISelectionManager.SelectItem( ISelectableItem item, bool clearExistingSelection )
		{
			// An item that cannot join the current selection is silently ignored. True is
			// returned, as for a handled item.
			if ( !( (ISelectionManager)this ).IsItemSelectableWithCurrentSelection( item ) )
				return true;

			// Allow the user to callback for permission to allow a week header to be selected
			if ( item is Week )
			{
				Week w = item as Week;
				bool selectAllowed = this.FireWeekHeaderClickedEvent( w );

				// If the week header event refuses, execution falls into the activity branch
				// below. A Week matches none of those casts, so nothing is selected and true is
				// returned after a repaint.
				if ( selectAllowed )
				{
					bool doNotSkip = false;
					return this.SelectedDateRanges.ApplySelectionChange( this.initialSelection, w.FirstDate, w.LastDate, true, clearExistingSelection, ref doNotSkip );
				}
			}

			// If we're trying to select a non-activity (like a day) after an activity has been selected, or vice versa, do NOT select the item.
			// The user is only allowed to select days or activities - a mixture would not make any sense.
			// Note: day selection mirrors activity selection on the screen - think of one item like this as being two independently-selectable items (with the visible one drawn), 
			// located in either the Days collection or the various Activity collections.  Also note - selection and visible state are not one and the same (a day can be out of the mask or missing an appointment from the appointments collection).
			if ( !this.IsSameSelectableTypeAsPivotItem( item ) )
			{
				// internalSelection is dropped whenever the item type differs from the pivot's.
				// Activity collections are cleared only when the pivot was not a day.
				this.internalSelection.Clear();

				// If the pivot item is NOT a day, the user is switching between day selection and activity selection; clear the current selection before doing the new selection
				// This is why the pivot item check exists
				if ( !( this.pivotItem is Day ) )
					this.ClearAllSelectedActivityCollections();
			}

			if ( item is Day )
			{
				Day day = item as Day;

				// If you have one item selected and call Selectitem on the same item, do nothing
				if ( day.Selected && this.SelectedDateRanges.Count == 1 && this.SelectedDateRanges[0].Days.Count == 1 )
					return false;
				
				if ( clearExistingSelection )
				{
					this.internalSelection.Clear();
					this.ClearAllSelectedActivityCollections();
				}

				// Correctly set range selection properties so that snaking/extending is property-controlled
				if ( null != day )
				{
					bool doNotSkip = false;
					DateTime date = day.Date;
					return this.SelectedDateRanges.ApplySelectionChange( this.initialSelection, date, date, true, clearExistingSelection, ref doNotSkip );
				}
			}
			else
			{
				// Select the associated day with this activity; and make sure to deselect the last selection
				try
				{
					this.isSelectingActivity = true;
					Appointment appt = item as Appointment;
					Holiday h = item as Holiday;
					Note n = item as Note;

					// This starts true for activities. It is turned off only for an appointment
					// whose start falls outside its logical day; the appointment is then still
					// selected, but no day is.
					bool doNotSkip = true;
					DateTime date = DateTime.MinValue;

					if ( null != appt || null != h || null != n )
					{
						if ( clearExistingSelection )
							this.ClearAllSelectedActivityCollections();

						if ( null != appt )
						{
							// This value is replaced by the out parameter of the call below.
							date = appt.StartDateTime;

							// If the start date time of the appointment is past the prestart time, don't select it
							if ( !appt.DoesStartDateTimeFallInLogicalDay( out date ) )
								doNotSkip = false;

							appt.Selected = true;
						}
						else if ( null != h )
						{
							date = h.StartDate;
							h.Selected = true;
						}
						else if ( null != n )
						{
							date = n.Date;
							n.Selected = true;
						}
					
						if ( doNotSkip )
						{
							Day day = this.CalendarInfo.GetDay( date, false );

							if ( null != day )
							{
								bool maxSelectionExceeded = ( (ISelectionManager)this ).IsMaxSelectedItemsExceeded( day );

								// This always clears existing day ranges, so only the activity's
								// day stays selected alongside it. maxSelectionExceeded is known
								// to be false when passed here.
								if ( !maxSelectionExceeded )
										this.SelectedDateRanges.ApplySelectionChange( this.initialSelection, date, date, true, true, ref maxSelectionExceeded );
							}
						}
					}
				}
				finally
				{
					// The flag is cleared and a repaint is requested even if selection throws.
					this.isSelectingActivity = false;
					this.ControlUIElement.DirtyChildElements( true );
				}

			}

			return true;
		}

		/// <summary>
		/// Activities return false once unselected and true when the cast failed.
		/// DeselectDayIfNoSelectedActivities keeps the day selection in step with its activities.
		/// </summary>
		bool ISelectionManager.UnselectItem( ISelectableItem item, bool clearExistingSelection )
		{
			// If <item> is a week, do the following
			if ( item is Week )
			{
				Week w = item as Week;
				bool doNotSkip = false;
				return this.SelectedDateRanges.ApplySelectionChange( this.initialSelection, w.FirstDate, w.LastDate, false, clearExistingSelection, ref doNotSkip );
			}

			// If <item> is a day, do the following
			if ( item is Day )
			{
				// Clearing here drops all date ranges, not just the activity collections as the
				// activity branches do.
				if ( clearExistingSelection )
				{
					this.internalSelection.Clear();
					this.SelectedDateRanges.Clear();
				}

				Day day = item as Day;

				if ( null != day )
				{
					bool doNotSkip = false;
					DateTime date = day.Date;
					return this.SelectedDateRanges.ApplySelectionChange( this.initialSelection, date, date, false, clearExistingSelection, ref doNotSkip );
				}
			}
			else // Activity handling
			{
				if ( item is Appointment )
				{
					if ( clearExistingSelection )
					{
						this.internalSelection.Clear();
						this.ClearAllSelectedActivityCollections();
					}

					Appointment appt = item as Appointment;

					if ( null != appt )
					{
						appt.Selected = false;
						this.DeselectDayIfNoSelectedActivities( appt.Day );
						return false;
					}
					return true;
				}
				else if ( item is Holiday )
				{
					if ( clearExistingSelection )
					{
						this.internalSelection.Clear();
						this.ClearAllSelectedActivityCollections();
					}

					Holiday holiday = item as Holiday;

					if ( null != holiday )
					{
						holiday.Selected = false;
						this.DeselectDayIfNoSelectedActivities( holiday.Day );
						return false;
					}
					return true;
				}
				else if ( item is Note )
				{
					if ( clearExistingSelection )
					{
						this.internalSelection.Clear();
						this.ClearAllSelectedActivityCollections();
					}

					Note note = item as Note;

					if ( null != note )
					{
						note.Selected = false;
						this.DeselectDayIfNoSelectedActivities( note.Day );
						return false;
					}
					return true;
				}
			}

			return true;
		}

		bool ISelectionManager.ActivateItem( ISelectableItem item )
		{
			// Focus is taken only for a real item and only when the control is not already
			// focused.
			if ( item != null && !this.Focused)
				ScheduleUtilities.FocusIGControl( this );

			// Set the pivot item back to null if the control cannot have the activation property, so showing the 
			// modal dialog doesn't attempt to set the selection.
			if ( !( (ISelectionManager)this ).IsItemSelectableWithCurrentSelection( item ) )
				this.pivotItem = null;

			// Day proxies are unwrapped so the real Day gets Activated. Every path returns false.
			DaySelectableItemProxy dayProxy = item as DaySelectableItemProxy;

			Day day = dayProxy != null ? dayProxy.Day : item as Day;

			if (day != null)
			{
				day.Activated = true;
				return false;
			}

			return false;
		}

		void ISelectionManager.SetPivotItem( ISelectableItem item, bool isRangeSelect )
		{
			// A range select keeps the existing pivot, so the anchor of a shift-extended range
			// stays fixed.
			if ( isRangeSelect )
				return;

			// Don't allow the item unless it can be activated.
			if ( !( (ISelectionManager)this ).IsItemSelectableWithCurrentSelection( item ) )
				return;

			// Proxies are unwrapped so later type checks on pivotItem see a Day or Week rather
			// than the proxy.
			DaySelectableItemProxy dayProxy = item as DaySelectableItemProxy;
			WeekSelectableItemProxy weekProxy = item as WeekSelectableItemProxy;

			Day day = dayProxy != null ? dayProxy.Day : item as Day;
			Week week = weekProxy != null ? weekProxy.Week : item as Week;

			// Handle proxy objects created for the dayoffs list
			if ( day != null )
				this.pivotItem = day;
			else if ( week != null )
				this.pivotItem = week;
			else
				this.pivotItem = item;
		}

		/// <summary>
		/// The argument is ignored. A missing pivot falls back to the active day, so the result can
		/// still be null if there is no active day.
		/// </summary>
		ISelectableItem ISelectionManager.GetPivotItem( ISelectableItem item )
		{
			// The pivot item should only be null because there has not been a SetPivotItem before it was needed. In that case,
			// we can use the active day.
			if (this.pivotItem == null)
				return this.CalendarInfo.ActiveDay;

			return this.pivotItem;
		}

		bool ISelectionManager.IsMaxSelectedItemsExceeded( ISelectableItem item )
		{
			DaySelectableItemProxy dayProxy = item as DaySelectableItemProxy;
			WeekSelectableItemProxy weekProxy = item as WeekSelectableItemProxy;

			Day day = dayProxy != null ? dayProxy.Day : item as Day;
			Week week = weekProxy != null ? weekProxy.Week : item as Week;

			// Example: 10 days selected plus a 7-day week gives 17. With MaxSelectedDays at 14
			// that is exceeded; at 17 it is not, because the test is strictly greater.
			if ( week != null )
			{
				// Increment the daycount by 7 to account for the dates that we are 
				// adding if the user highlights this row
				int val = this.SelectedDateRanges.SelectedDaysCount + 7;
				return val > this.MaxSelectedDays;
			}
			else if ( day != null )
			{
				// SelectType.None treats every day as exceeding the limit, which blocks day
				// selection entirely.
				if ( this.SelectTypeDay == SelectType.None )
					return true;

				// If only one item is selectable, exceeded = true if there's already a selection
				if ( this.SelectTypeDay == SelectType.Single || this.SelectTypeDay == SelectType.SingleAutoDrag )
					return this.SelectedDateRanges.SelectedDaysCount == 1;

				// For extended types the limit counts as reached only when the count equals
				// MaxSelectedDays exactly.
				return this.SelectedDateRanges.SelectedDaysCount == this.MaxSelectedDays;
			}
			else
				return false;
		}

		void ISelectionManager.SetInitialSelection( ISelectableItem item )
		{
			// Handle Proxies created by this control -
			DaySelectableItemProxy dayProxy = item as DaySelectableItemProxy;
			WeekSelectableItemProxy weekProxy = item as WeekSelectableItemProxy;

			Day day = dayProxy != null ? dayProxy.Day : item as Day;
			Week week = weekProxy != null ? weekProxy.Week : item as Week;

			// Days and weeks snapshot the date ranges. Activities append the currently selected
			// items to internalSelection without clearing it first.
			if ( day != null || week != null )
			{
				// The Date ranges has the overloaded method for creating a snapshot
				// of itself - use this.
				this.initialSelection = this.SelectedDateRanges.CreateSnapShot();
			}
			else if ( item is Appointment )
			{
				foreach ( Appointment a in this.CalendarInfo.SelectedAppointments )
				{
					this.internalSelection.Add( a );
				}
			}
			else if ( item is Holiday )
			{
				foreach ( Holiday h in this.CalendarInfo.SelectedHolidays )
				{
					this.internalSelection.Add( h );
				}
			}
			else if ( item is Note )
			{
				foreach ( Note n in this.CalendarInfo.SelectedNotes )
				{
					this.internalSelection.Add( n );
				}
			}
		}

		void ISelectionManager.ClearInitialSelection()
		{
			// The pivot type decides which of the two stores is cleared, matching what
			// SetInitialSelection filled for that type.
			if ( this.pivotItem is Day || this.pivotItem is Week )
				this.initialSelection = null;
			else
				this.internalSelection.Clear();
		}

		#endregion ISelectionManager Implementation

		#region Activity Selection Helpers

		/// <summary>
		/// Selects or unselects the holidays between the pivot holiday and the specified holiday.
		/// </summary>
		protected void SelectHolidaysInRange( Holiday endHoliday, bool unselect )
		{
			bool loopThroughAll = false;

			// Make sure we started at a holiday and the pivot holiday follows the current holiday logically
			// (in other words, pivotday < currentDay)
			Holiday pivot = this.pivotItem as Holiday;

			// Only works when the pivot is a holiday. endHoliday must be non-null, since its
			// StartDate is read before any check.
			if ( null == pivot )
				return;

			DateTime start = this.RemoveTime( pivot.StartDate );
			DateTime pivotDate = this.RemoveTime( start );

			DateTime end = this.RemoveTime( endHoliday.StartDate );

			// If the end date is earlier than the pivot in the collection, we need to reverse the loop
			// (since a) Holidays in the list are NOT in sorted order and b) Holidays may exist on the same day)
			if ( pivotDate > end )
				loopThroughAll = true;

			// Start normally if we're going up in the Holidays list
			if ( !loopThroughAll )
			{
				bool hasStarted = false;
				foreach ( Holiday iter in this.CalendarInfo.Holidays )
				{
					// The forward walk starts at the pivot's position and stops at the first
					// holiday dated past the end. Later entries that fall in range but sit after
					// that point are not reached.
					if ( iter == pivot )
						hasStarted = true;

					if ( hasStarted && this.RemoveTime( iter.StartDate ) >= pivotDate && this.RemoveTime( iter.StartDate ) <= end )
						iter.Selected = !unselect;

					// Once we've iterated past the end date we're looking for, just exit the loop
					if ( hasStarted && this.RemoveTime( iter.StartDate ) > end )
						break;
				}
			}
				// Iterate backwards through the holidays collection instead
				// Note: Holidays is NOT in sorted order - so sorting isn't how I'm detecting the start and stop - I'm looking for sequential holiday objects
			else
			{
				bool hasStarted = false;
				Holiday iter = null;

				// The backward walk ignores dates and changes every holiday from the pivot's index
				// down to endHoliday. If endHoliday is not met, it runs to index 0.
				for ( int count = this.CalendarInfo.Holidays.Count - 1; count >= 0; count-- )
				{
					iter = this.CalendarInfo.Holidays[count];
					if ( iter == pivot )
						hasStarted = true;

					if ( hasStarted )
						iter.Selected = !unselect;

					if ( iter == endHoliday )
						break;
				}
			}
		}

		/// <summary>
		/// Selects the notes between the pivot note and the specified note.
		/// </summary>
		protected void SelectNotesInRange( Note endNote )
		{
			SelectNotesInRange( endNote, false );
		}

		/// <summary>
		/// Selects or unselects the notes between the pivot note and the specified note.
		/// </summary>
		protected void SelectNotesInRange( Note endNote, bool unselect )
		{			
			// endNote must be non-null; its Date is read once the pivot is known to be a note.
			if ( !( this.pivotItem is Note ) )
				return;

			Note note1 = this.pivotItem as Note;

			DateTime start = note1.Date;
			DateTime end   = endNote.Date;

			// Swap as necessary
			if ( start > end )
			{
				DateTime temp = start;
				start = end;
				end = temp;
			}

			// Widen the range to whole days so notes at any time on the first and last dates are
			// included.
			start = UltraCalendarInfo.ForceEarliestTimeOfDay( start );
			end = UltraCalendarInfo.ForceLatestTimeOfDay( end );

			// Under grouping, only the active owner's notes are affected; otherwise all owners'
			// notes are.
			Owner o = this.IsAppointmentGroupingInEffect ? this.activeOwner : null;

			NotesSubsetCollection inRange = this.CalendarInfo.GetNotesInRange( start, end, o );

			for ( int i = 0; i < inRange.Count; i++ )
			{
				Note loopthroughNote = inRange[i];

				if ( unselect )
				{
					// The Contains checks keep SelectedNotes free of duplicates and make repeated
					// calls harmless.
					if ( this.CalendarInfo.SelectedNotes.Contains( loopthroughNote ) )
						this.CalendarInfo.SelectedNotes.Remove( loopthroughNote );
				}
				else if ( !this.CalendarInfo.SelectedNotes.Contains( loopthroughNote ) )
					this.CalendarInfo.SelectedNotes.Add( loopthroughNote );
			}
		}

		/// <summary>
		/// Given a holiday, find out what would be the corresponding UIElement that's being displayed
		/// (If this were a Week View control, for instance, it would be holiday.WeekViewHolidayElement)
		/// </summary>
		protected virtual UIElement GetUIElementFromHoliday( Holiday holiday )
		{
			// The base control has no holiday elements; derived views override this to return
			// theirs.
			return null;
		}

		/// <summary>
		/// Returns the UIElement corresponding to the supplied appointment
		/// Only valid for this control if we're using WordWrap
		/// </summary>
		protected virtual UIElement GetUIElementFromAppointment( Appointment appointment )
		{
			return null;
		}

		/// <summary>
		/// Returns the UIElement corresponding to the supplied note
		/// </summary>
		protected virtual UIElement GetUIElementFromNote( Note note )
		{
			return null;
		}

		#endregion Activity Selection Helpers

		#region Selection Strategy Helpers

		/// <summary>
		/// Resets the selection strategy in use for selecting and unselecting days.
		/// </summary>
		protected void ResetSelectionStrategyDay()
		{
			// Days have no auto-drag strategies, so the AutoDrag select types map to the plain
			// Extended and Single strategies.
			if ( this.SelectTypeDay == SelectType.Extended || this.SelectTypeDay == SelectType.ExtendedAutoDrag )
				this.selectionStrategyDay = new SelectionStrategyExtended( this.SelectionManager );
			else if ( this.SelectTypeDay == SelectType.Single || this.SelectTypeDay == SelectType.SingleAutoDrag )
				this.selectionStrategyDay = new SelectionStrategySingle( this.SelectionManager );
			else
				this.selectionStrategyDay = new SelectionStrategyNone( this.SelectionManager );
		}

		/// <summary>
		/// Resets the selection strategy in use for selecting and unselecting activities.
		/// </summary>
		protected void ResetSelectionStrategyActivity()
		{
			// Activities map all five select types, including the auto-drag variants; anything
			// else falls to SelectionStrategyNone.
			if ( this.CalendarInfo.SelectTypeActivity == SelectType.Extended )
				this.selectionStrategyActivity = new SelectionStrategyExtended( this.SelectionManager );
			else if ( this.CalendarInfo.SelectTypeActivity == SelectType.Single )
				this.selectionStrategyActivity = new SelectionStrategySingle( this.SelectionManager );
			else if ( this.CalendarInfo.SelectTypeActivity == SelectType.ExtendedAutoDrag )
				this.selectionStrategyActivity = new SelectionStrategyExtendedAutoDrag( this.SelectionManager );
			else if ( this.CalendarInfo.SelectTypeActivity == SelectType.SingleAutoDrag )
				this.selectionStrategyActivity = new SelectionStrategySingleAutoDrag( this.SelectionManager );
			else
				this.selectionStrategyActivity = new SelectionStrategyNone( this.SelectionManager );
		}

		#endregion Selection Strategy Helpers

		#region MouseDrag Helper Method

		/// <summary>
		/// Determines whether the drag cursor should be shown, which is the case when at least one selected appointment or note is not locked.
		/// </summary>
		private bool ShouldDragCursorBeShown()
		{
			// If none are selected, don't allow the drag operation to start on the control
			if ( this.CalendarInfo.SelectedAppointments.Count == 0 && this.CalendarInfo.SelectedNotes.Count == 0 )
				return false;

			// Allow the drag if any of the selected activities is not locked
			foreach ( Appointment appt in this.CalendarInfo.SelectedAppointments )
			{
				// This returns true as soon as one unlocked appointment or note is found, so a mix
				// of locked and unlocked passes.
				if ( !appt.LockedResolved )
					return true;
			}

			foreach ( Note n in this.CalendarInfo.SelectedNotes )
			{
				if ( !n.LockedResolved )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Finds the correct cursor that should be shown when dragging in the control, depending on whether we're holding down the 
		/// ctrl key and whether we're dragging across owners.
		/// </summary>
		private Cursor GetDragCursor()
		{
			if ( this.OwnerDisplayStyle == OwnerDisplayStyle.Separate )
			{
				// The live cursor position is read here instead of a point passed in, so the
				// result reflects where the mouse is now.
				Point currMouse = Cursor.Position;
				currMouse = this.PointToClient( currMouse );
				Owner owner = this.GetOwnerFromPoint( currMouse );

				if ( null != owner && owner.Locked )
					return Cursors.No;
			}

			// Show the plus cursor when the ctrl key is held down while activities are selected
			bool isCtrlKeyDown = false;

			// Selected holidays count toward showing the plus cursor, although
			// ShouldDragCursorBeShown ignores them.
			if ( ( Control.ModifierKeys & Keys.Control ) > 0 && this.GetSelectedActivityCount() > 0 )
				isCtrlKeyDown = true;

			try
			{
				return isCtrlKeyDown ? this.DragPlusCursor : this.DragCursor;
			}
			finally
			{
			}
		}

		/// <summary>
		/// Get a count of selected activities - can be used to determine whether or not drag/drop processing should occur.
		/// </summary>
		private int GetSelectedActivityCount()
		{
			int actCount = this.CalendarInfo.SelectedAppointments.Count + this.CalendarInfo.SelectedHolidays.Count + this.CalendarInfo.SelectedNotes.Count;

			return actCount;
		}

		/// <summary>
		/// Determines whether an appointment is in the schedule - by doing a ref check on objects - not whether the appointments have no properties different from each other
		/// </summary>
		private bool DoesAppointmentExist( Appointment val )
		{
			foreach ( Appointment iter in this.CalendarInfo.Appointments )
			{
				if ( iter == val )
					return true;
			}

			return false;
		}

		/// <summary>
		/// Determines whether a note is in the schedule, using the note's Equals method.
		/// </summary>
		private bool DoesNoteExist( Note val )
		{
			foreach ( Note iter in this.CalendarInfo.Notes )
			{
				if ( iter.Equals( val ) )
					return true;
			}

			return false;
		}

		#endregion MouseDrag Helper Method

		#region Day/Activity From Point Helpers

		/// <summary>
		/// Returns the day corresponding to a point in the control.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public virtual Day GetDayFromPoint( int x, int y )
		{
			return null;
		}

		/// <summary>
		/// Returns the week corresponding to a point in the control.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public virtual Week GetWeekFromPoint( int x, int y )
		{
			return null;
		}

		/// <summary>
		/// Returns the appointment corresponding to a point in the control.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public virtual Appointment GetAppointmentFromPoint( int x, int y )
		{
			return null;
		}

		/// <summary>
		/// Returns the holiday corresponding to a point in the control.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public virtual Holiday GetHolidayFromPoint( int x, int y )
		{
			return null;
		}

		/// <summary>
		/// Returns the note corresponding to a point in the control.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public virtual Note GetNoteFromPoint( int x, int y )
		{
			return null;
		}

		/// <summary>
		/// Returns the day of the week for status area header.
		/// </summary>
		/// <param name="x">The x coordinate.</param>
		/// <param name="y">The y coordinate.</param>
		public virtual DayOfWeek GetDayOfWeekFromPoint( int x, int y )
		{
			return null;
		}

		#endregion Day/Activity From Point Helpers

		#region Editor Customizations

		/// <summary>
		/// The <see cref="EmbeddableEditorBase"/> that will be used for editing an appointment within the calendar display.
		/// </summary>
		[Browsable( false )]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public EmbeddableEditorBase AppointmentEditor
		{
			get
			{
				return this.appointmentEditor;
			}
			set
			{

				if ( value != this.appointmentEditor )
				{					
					this.appointmentEditor = value;
					this.NotifyPropChange( PropertyIds.AppointmentEditor );
				}
			}
		}

		/// <summary>
		/// Resets the <see cref="AppointmentEditor"/> property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppointmentEditor()
		{
			this.AppointmentEditor = null;
		}

		/// <summary>
		/// Indicates if the <see cref="AppointmentEditor"/> property should be persisted in code serialization.
		/// </summary>
		/// <returns>True if the <see cref="AppointmentEditor"/> property has a non-default value.</returns>
		public bool ShouldSerializeAppointmentEditor()
		{
			return null != this.appointmentEditor;
		}

		/// <summary>
		/// The <see cref="Control"/> within which to display the editor for an appointment. 
		/// </summary>
		[LocalizedDescription("LDR_P_AppointmentEditorControl")]
		[LocalizedCategory("LC_Behavior")]
		[TypeConverter( typeof(Infragistics.Win.EmbeddableEditorBase.EmbeddableEditorControlConverter) )]
		public System.Windows.Forms.Control AppointmentEditorControl
		{
			get
			{
				// If the Editor Control isn't known at this time, but we have a name for it, search for the control and re-establish the link
				// (This is typically called just-in-time when the editor needs to be interacted with).
				// This situation can occur when the editor is deserialized at runtime (since it is initialized before the controls)
				// Note that we also search to make sure the linked control is still on the form
				if ( this.appointmentEditorControl == null && 
					this.appointmentEditorControlName != null && !this.IsInitializing && !this.Disposing && !this.IsDisposed )
				{
					try
					{   
						// The assert covers the form and control walk. If it is refused, the
						// SecurityException is swallowed before the name is cleared, so a later
						// get tries again.
						new UIPermission( UIPermissionWindow.AllWindows ).Assert();

						Control possibleEditorControl = Utilities.FindContainedControlByName( this.FindForm(), this.appointmentEditorControlName );

						// A control found by name that does not provide an editor is dropped, and
						// with the name cleared it is not looked up again.
						if ( possibleEditorControl is IProvidesEmbeddableEditor )
							appointmentEditorControl = possibleEditorControl;

						this.appointmentEditorControlName = null;

					}
					catch (System.Security.SecurityException)
					{
					}
				}

				return this.appointmentEditorControl;
			}
			set
			{
				if ( value != this.appointmentEditorControl )
				{
					// Only controls that provide an embeddable editor are accepted; null clears
					// the link.
					if ( value != null && !(value is IProvidesEmbeddableEditor) )
						throw new ArgumentException( SR.GetString( "LER_Exception_EditorControl", value.Name ) );

					appointmentEditorControl = value;
					// Drop any pending name so an explicit assignment is not overridden by a later
					// lazy lookup.
					this.appointmentEditorControlName = null;
					this.NotifyPropChange( PropertyIds.AppointmentEditorControl );
				}
			}
		}

		/// <summary>
		/// Resets the <see cref="AppointmentEditorControl"/> property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetAppointmentEditorControl()
		{
			this.AppointmentEditorControl = null;
		}

		/// <summary>
		/// Indicates if the <see cref="AppointmentEditorControl"/> property should be persisted in code serialization.
		/// </summary>
		/// <returns>True if the <see cref="AppointmentEditorControl"/> property has a non-default value.</returns>
		public bool ShouldSerializeAppointmentEditorControl()
		{
			// Only a resolved control counts; a pending unresolved name alone does not mark the
			// property for serialization.
			return null != this.appointmentEditorControl;
		}

		/// <summary>
		/// An <see cref="EmbeddableEditorBase"/> object that will be used 
		/// to edit the <see cref="P:CalendarInfo.Notes"/> associated with a 
		/// particular <see cref="Day"/>.
		/// <seealso cref="NoteEditorControl"/>
		/// <seealso cref="AppointmentEditor"/>
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public EmbeddableEditorBase NoteEditor
		{
			get
			{
				return this.noteEditor;
			}
			set
			{
				if ( value != this.noteEditor )
				{
					this.noteEditor = value;
					this.NotifyPropChange( PropertyIds.NoteEditor );
				}
			}
		}

		/// <summary>
		/// Resets the <see cref="NoteEditor"/> property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNoteEditor()
		{
			this.NoteEditor = null;
		}

		/// <summary>
		/// Indicates if the <see cref="NoteEditor"/> property should be persisted in code serialization.
		/// </summary>
		/// <returns>True if the <see cref="NoteEditor"/> property has a non-default value.</returns>
		public bool ShouldSerializeNoteEditor()
		{
			return null != this.noteEditor;
		}

		/// <summary>
		/// The <see cref="Control"/> within which to display the editor for a note. 
		/// </summary>
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LDR_P_NoteEditorControl")]
		[TypeConverter( typeof(Infragistics.Win.EmbeddableEditorBase.EmbeddableEditorControlConverter) )]
		public System.Windows.Forms.Control NoteEditorControl
		{
			get
			{
				// If the Editor Control isn't known at this time, but we have a name for it, search for the control and re-establish the link
				// (This is typically called just-in-time when the editor needs to be interacted with).
				// This situation can occur when the editor is deserialized at runtime (since it is initialized before the controls)
				// Note that we also search to make sure the linked control is still on the form
				if ( this.noteEditorControl == null && 
					this.noteEditorControlName != null && !this.IsInitializing && !this.Disposing && !this.IsDisposed )
				{
					try
					{   
						new UIPermission( UIPermissionWindow.AllWindows ).Assert();

						Control possibleEditorControl = Utilities.FindContainedControlByName( this.FindForm(), this.noteEditorControlName );

						if ( possibleEditorControl is IProvidesEmbeddableEditor )
							noteEditorControl = possibleEditorControl;

						this.noteEditorControlName = null;

					}
					catch (System.Security.SecurityException)
					{
					}
				}

				return this.noteEditorControl;
			}
			set
			{
				if ( value != this.noteEditorControl )
				{
					// Same rule as the appointment editor control: null or an
					// IProvidesEmbeddableEditor only.
					if ( value != null && !( value is IProvidesEmbeddableEditor ) )
						throw new ArgumentException( SR.GetString( "LER_Exception_EditorControl", value.Name ) );

					noteEditorControl = value;
					this.noteEditorControlName = null;
					this.NotifyPropChange( PropertyIds.NoteEditorControl );
				}
			}
		}

		/// <summary>
		/// Resets the <see cref="NoteEditorControl"/> property to it's default value.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Advanced )]
		public void ResetNoteEditorControl()
		{
			this.NoteEditorControl = null;
		}

		/// <summary>
		/// Indicates if the <see cref="NoteEditorControl"/> property should be persisted in code serialization.
		/// </summary>
		/// <returns>True if the <see cref="NoteEditorControl"/> property has a non-default value.</returns>
		public bool ShouldSerializeNoteEditorControl()
		{
			return null != this.noteEditorControl;
		}

		/// <summary>
		/// Indicates if an editor used for an embedded <see cref="EmbeddableEditorBase"/> is currently active.  
		/// </summary>
		/// <remarks><p class="body">When this property is true, this indicates that an editor is active and no other user interactions can occur until the current editor has been deactivated (either by saving the change or canceling it) or otherwise discarded.</p></remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsInEditMode
		{
			get
			{
				return this.EditorInfoProvider.IsInEditMode;
			}
		}

		/// <summary>
		/// Indicates if an editor used for an embedded <see cref="EmbeddableEditorBase"/> is currently active and is editing an <see cref="Appointment"/> object.  
		/// </summary>
		/// <remarks><p class="body">When this property is true, this indicates that an editor is active and no other user interactions can occur until the current editor has been deactivated (either by saving the change or canceling it) or otherwise discarded.</p></remarks>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable(false)]
		public bool IsAppointmentInEditMode
		{
			get
			{
				// The && short-circuits, so editModeActivity is read only while an editor is
				// active.
				return this.IsInEditMode && this.editModeActivity.ActivityType == ActivityTypeEnum.Appointment;
			}
		}

		/// <summary>
		/// Indicates if an editor used for an embedded <see cref="EmbeddableEditorBase"/> is currently active and is editing an <see cref="Note"/> object.  
		/// </summary>
		/// <remarks><p class="body">When this property is true, this indicates that an editor is active and no other user interactions can occur until the current editor has been deactivated (either by saving the change or canceling it) or otherwise discarded.</p></remarks>
		[Browsable(false)]
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public bool IsNoteInEditMode
		{
			get
			{
				return this.IsInEditMode && this.editModeActivity.ActivityType == ActivityTypeEnum.Note;
			}
		}

		#endregion
		
		#region UltraCalendarLook Unsupported AppearanceBase Properties
		
		// Hidden from the public interface of the calendar control, as they are not supported when the UltraCalendarLook is used
		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override System.Drawing.Color BackColor 
		{
			get { return base.BackColor; }
			set { base.BackColor = value; }
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override System.Drawing.Image BackgroundImage 
		{
			get { return base.BackgroundImage; }
			set { base.BackgroundImage = value; }
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override System.Drawing.Font Font
		{
			get { return base.Font; }
			set { base.Font = value; }
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override System.Drawing.Color ForeColor 
		{
			get { return base.ForeColor; }
			set{ base.ForeColor = value; }
		}

		[Browsable( false )]
		[EditorBrowsable( EditorBrowsableState.Never )]
		public override System.Windows.Forms.Cursor Cursor
		{
			get{ return base.Cursor; }
			set{ base.Cursor = value; }
		}

		#endregion // UltraCalendarLook Unsupported AppearanceBase Properties
	}
}
