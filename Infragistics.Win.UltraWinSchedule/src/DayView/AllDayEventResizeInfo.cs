using System;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	#region AllDayEventResizeInfo

	/// <summary>
	/// Used to store informatino about an all-day event that is being resized. Information
	/// stored includes the original start and end dates of the appointment and the direction 
	/// of the resize operation.
	/// </summary>
	internal class AllDayEventResizeInfo
	{
		#region Private Members

		private Appointment appointmentBeingResized = null;

		private ResizeDirection resizeDirection = ResizeDirection.Undefined;
		private DateTime originalStartDateTime = DateTime.MinValue;
		private DateTime originalEndDateTime = DateTime.MinValue;
		private DateTime lastResizeDate = DateTime.MinValue;		

		#endregion //Private Members

		#region Constructor

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="appointmentBeingResized"></param>
		/// <param name="resizeDirection"></param>
		public AllDayEventResizeInfo( Appointment appointmentBeingResized, ResizeDirection resizeDirection )
		{
			// The original start and end are captured here, before any drag changes them, so
			// RestoreOriginalAppointmentInfo can put them back; the appointment must not be null.
			this.appointmentBeingResized = appointmentBeingResized;
			this.originalStartDateTime = appointmentBeingResized.StartDateTime;
			this.originalEndDateTime = appointmentBeingResized.EndDateTime;
			this.resizeDirection = resizeDirection;

			// Any direction other than Left or Right leaves LastResizeDate at DateTime.MinValue.
			switch ( this.resizeDirection )
			{
				case ResizeDirection.Left:
					this.lastResizeDate = this.appointmentBeingResized.StartDateTime;
					break;
				case ResizeDirection.Right:
					this.lastResizeDate = this.appointmentBeingResized.EndDateTime;
					break;

			}
        }

		#endregion //Constructor
		
		#region Properties 

		#region AppointmentBeingResized
		/// <summary>
		/// Returns the appointment that is currently being resized.
		/// </summary>
		public Appointment AppointmentBeingResized
		{
			set{ this.appointmentBeingResized = value; }
			get{ return this.appointmentBeingResized; }
		}
		#endregion //AppointmentBeingResized

		#region IsRightResize	
		/// <summary>
		/// Returns true if the user is resizing the end of an appointment.
		/// </summary>
		public bool IsRightResize	
		{
			get{ return this.resizeDirection == ResizeDirection.Right;  }
		}
		#endregion // IsRightResize	

		#region IsLeftResize	
		/// <summary>
		/// Returns true if the user is resizing the start of an appointment.
		/// </summary>
		public bool IsLeftResize	
		{
			get{ return this.resizeDirection == ResizeDirection.Left; }
		}
		#endregion IsLeftResize

		#region LastResizeDate
		/// <summary>
		/// Gets or sets the last DateTime of the appointment being resized. This is either the
		/// start or end date depending on the direction of the resize.
		/// </summary>
		public DateTime LastResizeDate
		{
			get{ return this.lastResizeDate; }
			set{ this.lastResizeDate = value; }
		}
		#endregion LastResizeDate

		#endregion //Properties

		#region Methods

		#region Reset
		/// <summary>
		/// Resets the instance to its default values.
		/// </summary>
		public void Reset() 
		{
			// After a reset, RestoreOriginalAppointmentInfo does nothing because the appointment
			// is null, and both IsLeftResize and IsRightResize return false.
			this.appointmentBeingResized = null;
			this.originalStartDateTime = DateTime.MinValue;
			this.originalEndDateTime = DateTime.MinValue;
			this.lastResizeDate = DateTime.MinValue;
			this.resizeDirection = ResizeDirection.Undefined;
		}
		#endregion Reset

		#region RestoreOriginalAppointmentInfo
		/// <summary>
		/// Resets the originally set start and end dates on the appointment.
		/// </summary>
		public void RestoreOriginalAppointmentInfo() 
		{
			// Restoring is skipped when no resize is in progress, so this may be called after
			// Reset.
			if ( null != this.appointmentBeingResized )
			{
				// Both dates are written back from the values captured in the constructor, not
				// from LastResizeDate.
				this.appointmentBeingResized.StartDateTime = this.originalStartDateTime;
				this.appointmentBeingResized.EndDateTime = this.originalEndDateTime;
			}
		}
		#endregion RestoreOriginalAppointmentInfo

		#endregion // Methods
    }

	#endregion AllDayEventResizeInfo
}
