// Stand-in for Infragistics' UltraWinSchedule: the drag state of UltraMonthViewSingleBase (the class is
// named by its field activityDragInfo; no file of the UltraWinSchedule source declares it). Written from the callers in
// UltraMonthViewSingleBase.SelectionAndEditors.cs and .AccessibilityAndToolTips.cs: where a drag started and has got to, the copies a Ctrl-drag
// leaves behind, and the times of the dragged appointments so a cancelled drag can put them back.
using System;
using System.Collections;

namespace Infragistics.Win.UltraWinSchedule
{
	internal class ActivityDragInfo
	{
		private UltraMonthViewSingleBase control;
		private bool dragInProgress;
		private bool immediateAdditionPending;
		private DateTime startDragDate;
		private DateTime lastDragDate;
		private Owner originalOwner;

		// copies of the dragged appointments, added to the calendar by a Ctrl-drag
		private ArrayList duplicatedItems = new ArrayList();

		// the dragged appointments with the times they had before the drag
		private ArrayList undoAppointments = new ArrayList();
		private ArrayList undoStartTimes = new ArrayList();
		private ArrayList undoEndTimes = new ArrayList();

		internal ActivityDragInfo( UltraMonthViewSingleBase control )
		{
			this.control = control;
		}

		internal bool DragInProgress
		{
			get { return this.dragInProgress; }
			set { this.dragInProgress = value; }
		}

		/// <summary>True when a Ctrl-drag should add its copies at the first move.</summary>
		internal bool ImmediateAdditionPending
		{
			get { return this.immediateAdditionPending; }
			set { this.immediateAdditionPending = value; }
		}

		internal DateTime StartDragDate
		{
			get { return this.startDragDate; }
			set { this.startDragDate = value; }
		}

		internal DateTime LastDragDate
		{
			get { return this.lastDragDate; }
			set { this.lastDragDate = value; }
		}

		internal Owner OriginalOwner
		{
			get { return this.originalOwner; }
			set { this.originalOwner = value; }
		}

		/// <summary>Makes a copy of each selected, unlocked appointment where it stands now.</summary>
		internal void AddDuplicatedItems()
		{
			this.duplicatedItems.Clear();

			UltraCalendarInfo calendarInfo = this.control.CalendarInfo;
			if ( null == calendarInfo )
				return;

			foreach ( Appointment appointment in calendarInfo.SelectedAppointments )
			{
				if ( !appointment.LockedResolved )
					this.duplicatedItems.Add( appointment.Clone( false, true ) );
			}
		}

		/// <summary>Adds the copies made by AddDuplicatedItems to the calendar's appointments.</summary>
		internal void AddDuplicatedItemsToCollections()
		{
			UltraCalendarInfo calendarInfo = this.control.CalendarInfo;
			if ( null == calendarInfo )
				return;

			foreach ( Appointment copy in this.duplicatedItems )
				calendarInfo.Appointments.Add( copy );

			this.duplicatedItems.Clear();
		}

		/// <summary>Remembers the times of the appointments about to be dragged.</summary>
		internal void PopulateVariancesUndoBuffer( SelectedAppointmentsCollection appointments )
		{
			foreach ( Appointment appointment in appointments )
			{
				if ( this.undoAppointments.Contains( appointment ) )
					continue;

				this.undoAppointments.Add( appointment );
				this.undoStartTimes.Add( appointment.StartDateTime );
				this.undoEndTimes.Add( appointment.EndDateTime );
			}
		}

		/// <summary>Gives the dragged appointments back the times they had before the drag.</summary>
		internal void UndoVariances()
		{
			for ( int i = 0; i < this.undoAppointments.Count; i++ )
			{
				Appointment appointment = (Appointment)this.undoAppointments[ i ];
				appointment.StartDateTime = (DateTime)this.undoStartTimes[ i ];
				appointment.EndDateTime = (DateTime)this.undoEndTimes[ i ];
			}

			this.ClearUndoBuffer();
		}

		/// <summary>
		/// Ends a drag: copies not added are dropped. The start and last dates stay until the next
		/// drag start sets them.
		/// </summary>
		internal void Reset()
		{
			this.immediateAdditionPending = false;
			this.duplicatedItems.Clear();
		}

		private void ClearUndoBuffer()
		{
			this.undoAppointments.Clear();
			this.undoStartTimes.Clear();
			this.undoEndTimes.Clear();
		}
	}
}
