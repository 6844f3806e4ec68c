using System;
using System.Collections;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win
{
	namespace UltraWinSchedule
	{
		/// <summary>
		/// Auto-Created (internal class) used to store appointment resizing data.
		/// </summary>
		/// <remarks>
		/// <para class="body">This internal class is used by the main <see cref="UltraDayView"/> internally to resize an appointment.
		/// When the user moves the mouse cursor from the resize grab point of an appointment, this
		/// device is used to store the appointment being resized and the pivot timeslot.</para>
		/// <para class="body">This class stores a few more useful pieces of data besides these two objects.  For example, it will 
		/// determine if we are resizing from the bottom of the appointment or the top of the apointment.</para>
		/// </remarks>
		internal class AppointmentResizeData
		{
			#region Private Variables

			private DateTime originalApptStartTime;
			private DateTime originalApptEndTime;
			private int lastTotalTimeSlotsSpanned = 0;
			private bool resizing = false;
			private bool resizingFromBottom = true;
			private Appointment appointment = null;
			private int pivotTimeSlotOverallPosition = 0;			

			#endregion // Private Variables

			#region Constructor

			/// <summary>
			/// Initializes an <see cref="AppointmentResizeData"/> class
			/// </summary>
			internal AppointmentResizeData()
			{
			}

			#endregion // Constructor

			#region Methods

			/// <summary>
			/// Sets the appointment that has been selected for resizing.
			/// </summary>
			/// <param name="resizingFromBottom">true if resize occurred from the bottom of the appt</param>
			/// <param name="appointment">appointment that is being resized</param>
			/// <param name="pivotTimeSlotOverallPosition">timeslot pivot
			/// point of the appointment while resizing</param>
			internal void StartResize( bool resizingFromBottom,
				Appointment appointment,
				int pivotTimeSlotOverallPosition )
			{
				// A null or locked appointment leaves this object unchanged, so Resizing stays
				// false.
				if ( appointment == null || appointment.LockedResolved )
					return;

				this.resizing = true;
				this.resizingFromBottom = resizingFromBottom;
				this.appointment = appointment;
				// The original times are kept so the resize can be measured or rolled back against
				// them.
				this.originalApptStartTime = appointment.StartDateTime;
				this.originalApptEndTime = appointment.EndDateTime;
				this.pivotTimeSlotOverallPosition = pivotTimeSlotOverallPosition;
			}

			/// <summary>
			/// Clears the dragging appointment reference and flags the DragData as finished resizing.
			/// </summary>
			internal void EndResize()
			{
				// The original times, the pivot and LastTotalTimeSlotsSpanned are not cleared
				// here. They keep their old values until the next StartResize.
				this.resizing = false;
				this.appointment = null;
			}

			#endregion // Methods

			#region Properties

			internal Appointment Appointment { get { return this.appointment; } }

			/// <summary>
			/// Set by the caller during a resize. It is not reset by StartResize or EndResize.
			/// </summary>
			internal int LastTotalTimeSlotsSpanned
			{
				get { return this.lastTotalTimeSlotsSpanned; }
				set { this.lastTotalTimeSlotsSpanned = value; }
			}

			internal bool Resizing { get { return this.resizing; } }

			internal bool ResizingFromBottom { get { return this.resizingFromBottom; } }

			internal DateTime OriginalAppointmentStartTime { get { return this.originalApptStartTime; } }

			internal DateTime OriginalAppointmentEndTime { get { return this.originalApptEndTime; } }

			internal int PivotTimeSlotOverallPosition
			{
				get { return this.pivotTimeSlotOverallPosition; }
			}

			#endregion // Properties
		}

		/// <summary>
		/// Auto-Created (internal class) used to store appointment dragging data.
		/// </summary>
		/// <remarks>
		/// <para class="body">This internal class is used by the main <see cref="UltraDayView"/> internally to store data
		/// for an appointment that is being dragged around.</para>
		/// <para class="body">We store a reference to the original appointment to indeed move it
		/// around the user interface and keep track of changes, but also so that we can actually remove it if
		/// we need to.</para>
		/// </remarks>
		internal class AppointmentDragData
		{
			#region Private Variables

			private UltraDayView dayView;

			#endregion // Private Variables
	
			#region Internal Variables

			internal Appointment PrimaryAppointment;
			internal DateTime LastAllDayEventAreaDragDate;
			internal TimeSlotUIElement LastTimeSlot;
			internal ArrayList DuplicatedAppointments;
			internal ArrayList HoldAppointmentInfo;
			internal bool ReceivedInitialTimeSlotDrag = false;
			internal TimeSlotUIElement InitialTimeSlot;
			internal DateTime OriginStartDateTime;
			internal DateTime OriginEndDateTime;
			internal Owner OriginOwner;

			#endregion // Internal Variables

			#region Methods
			
			internal AppointmentInfo GetAppointmentInfo(Appointment appt)
			{
				// HoldAppointmentInfo must hold only AppointmentInfo items and must not be null.
				// Matching uses IsSameAppointment, and the first match wins. Null means the
				// appointment has no stored info.
				foreach(object o in this.HoldAppointmentInfo)
				{
					if(((AppointmentInfo)o).Appt.IsSameAppointment(appt)==true)
						return(o as AppointmentInfo);
				}
				return(null);
			}
			#endregion
		}

		/// <summary>
		/// Auto-Created (internal class) used to store appointment recurrence data.
		/// </summary>
		/// <remarks>
		/// <para class="body">This class stores initialization data, such as original start and end dates
		/// of appointment objects, so that when an appointment is dragged out of a section of time space and
		/// then back into the time range, it still carries the attributes of the untouched recurrence object.</para>
		/// </remarks>
		internal class AppointmentInfo
		{
			#region Internal Variables

			internal Appointment Appt;
			internal DateTime OriginalStartDateTime;
			internal DateTime OriginalEndDateTime;
			internal bool OriginalAllDayEvent;
			internal bool OriginalDisplayInAllDayEventArea;
			/// <summary>
			/// The offset from the primary appointment being dragged, kept so each duplicated
			/// appointment can be moved by the same amount.
			/// </summary>
			internal TimeSpan OriginalOffsetFromPrimaryAppointment;
			internal bool DatesAdjusted;
			internal Owner OriginalOwner;

			#endregion // Internal Variables

			#region Constructors

			internal AppointmentInfo(
				Appointment appt,
				DateTime startTime,
				DateTime endTime,
				bool allDayEvent,
				bool displayInAllDayEventArea,
				TimeSpan originalOffsetFromPrimaryAppointment,
				Owner originalOwner)
			{
				this.Appt = appt;
				this.OriginalStartDateTime = startTime;
				this.OriginalEndDateTime = endTime;
				this.OriginalAllDayEvent = allDayEvent;
				this.OriginalDisplayInAllDayEventArea = displayInAllDayEventArea;
				this.OriginalOffsetFromPrimaryAppointment = originalOffsetFromPrimaryAppointment;
				// DatesAdjusted always starts out false.
				this.DatesAdjusted = false;
				this.OriginalOwner = originalOwner;
			}
			#endregion
		}
	}
}
