// Stand-in for Infragistics' UltraWinSchedule: Appointment, the activity type ActivityTypeEnum and the
// editable-activity interface, with the members UltraWinSchedule's views and data binding call. Written from the
// callers: the appointment keeps its times, texts, owner and flags; selection goes through the calendar
// info's selected appointments; a bound appointment reads its values from its list object.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: the kinds of activity.</summary>
	public enum ActivityTypeEnum { Appointment = 0, Holiday, Note }

	public partial interface IEditableActivity
	{
		ActivityTypeEnum ActivityType { get; }
		UltraScheduleControlBase EditModeControl { get; set; }
		bool IsInEditMode { get; }
		bool IsReadOnly { get; }
	}

	public partial class Appointment : IEditableActivity, IDataBoundItem, ISelectableItem
	{
		private UltraCalendarInfo calendarInfo;
		private DateTime startDateTime;
		private DateTime endDateTime;
		private string subject = string.Empty;
		private string location = string.Empty;
		private string description = string.Empty;
		private bool allDayEvent;
		private Color barColor = Color.Empty;
		private Owner owner;
		private bool locked;
		private bool visible = true;
		private AppointmentRecurrence recurrence;
		private Appointment recurringAppointmentRoot;
		private UltraScheduleControlBase editModeControl;
		private int listIndex = -1;
		private object listObject;

		public Appointment( DateTime startDateTime, DateTime endDateTime )
		{
			this.startDateTime = startDateTime;
			this.endDateTime = endDateTime < startDateTime ? startDateTime : endDateTime;
		}

		internal Appointment( UltraCalendarInfo calendarInfo, DateTime startDateTime, DateTime endDateTime, string subject )
			: this( startDateTime, endDateTime )
		{
			this.calendarInfo = calendarInfo;
			this.subject = subject == null ? string.Empty : subject;
		}

		/// <summary>An appointment made from an item of the bound list.</summary>
		internal Appointment( UltraCalendarInfo calendarInfo, int listIndex, object listObject )
			: this( DateTime.Today, DateTime.Today )
		{
			this.calendarInfo = calendarInfo;
			this.listIndex = listIndex;
			this.listObject = listObject;
		}

		#region Properties

		public UltraCalendarInfo CalendarInfo { get { return this.calendarInfo; } }

		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public DateTime StartDateTime
		{
			get { return this.startDateTime; }
			set
			{
				if ( this.startDateTime == value )
					return;
				TimeSpan duration = this.endDateTime - this.startDateTime;
				this.startDateTime = value;
				if ( this.endDateTime < value )
					this.endDateTime = value.Add( duration );
				this.OnDatesChanged( PropertyIds.StartDateTime );
			}
		}

		public DateTime EndDateTime
		{
			get { return this.endDateTime; }
			set
			{
				if ( this.endDateTime == value )
					return;
				if ( value < this.startDateTime )
					throw new ArgumentOutOfRangeException( "EndDateTime", "The end of an appointment may not be before its start." );
				this.endDateTime = value;
				this.OnDatesChanged( PropertyIds.EndDateTime );
			}
		}

		public TimeSpan Duration { get { return this.endDateTime - this.startDateTime; } }

		public string Subject
		{
			get { return this.subject; }
			set { this.subject = value == null ? string.Empty : value; this.NotifyPropChange( PropertyIds.Text ); }
		}

		public string Location
		{
			get { return this.location; }
			set { this.location = value == null ? string.Empty : value; this.NotifyPropChange( PropertyIds.Text ); }
		}

		public string Description
		{
			get { return this.description; }
			set { this.description = value == null ? string.Empty : value; this.NotifyPropChange( PropertyIds.LongDescription ); }
		}

		public bool AllDayEvent
		{
			get { return this.allDayEvent; }
			set
			{
				if ( this.allDayEvent == value )
					return;
				this.allDayEvent = value;
				this.OnDatesChanged( PropertyIds.Appointment );
			}
		}

		public Color BarColor
		{
			get { return this.barColor; }
			set { this.barColor = value; this.NotifyPropChange( PropertyIds.Appearance ); }
		}

		public Owner Owner
		{
			get { return this.owner; }
			set
			{
				if ( this.owner == value )
					return;
				this.owner = value;
				this.OnDatesChanged( PropertyIds.Owner );
			}
		}

		public bool Locked
		{
			get { return this.locked; }
			set { this.locked = value; this.NotifyPropChange( PropertyIds.Locked ); }
		}

		/// <summary>True when the appointment or its owner is locked.</summary>
		public bool LockedResolved
		{
			get { return this.locked || ( this.owner != null && this.owner.Locked ); }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; this.OnDatesChanged( PropertyIds.Visible ); }
		}

		/// <summary>True when the appointment is visible and its owner (if any) is too.</summary>
		public bool VisibleResolved
		{
			get { return this.visible && ( this.owner == null || this.owner.Visible ); }
		}

		public bool Selected
		{
			get { return this.calendarInfo != null && this.calendarInfo.SelectedAppointments.Contains( this ); }
			set
			{
				if ( this.calendarInfo == null || value == this.Selected )
					return;
				if ( value )
					this.calendarInfo.SelectedAppointments.Add( this );
				else
					this.calendarInfo.SelectedAppointments.Remove( this );
			}
		}

		public bool IsSelected { get { return this.Selected; } }

		/// <summary>The Day of the start date.</summary>
		public Day Day
		{
			get { return this.calendarInfo == null ? null : this.calendarInfo.GetDay( this.startDateTime, true ); }
		}

		/// <summary>True when the appointment reaches past the day it starts on.</summary>
		public bool IsMultiDay
		{
			get
			{
				if ( this.endDateTime <= this.startDateTime )
					return false;
				return this.endDateTime.AddTicks( -1 ).Date > this.startDateTime.Date;
			}
		}

		#endregion // Properties

		#region Recurrence

		public AppointmentRecurrence Recurrence
		{
			get { return this.recurrence; }
			set
			{
				if ( this.recurrence == value )
					return;
				this.recurrence = value;
				if ( value != null )
					value.InitializeFromAppointment( this );
				this.NotifyRecurrenceChange();
			}
		}

		/// <summary>The appointment that holds the recurrence this one is an occurrence of (itself for the root).</summary>
		public Appointment RecurringAppointmentRoot
		{
			get { return this.recurrence != null ? this : this.recurringAppointmentRoot; }
		}

		internal void InitRecurringAppointmentRoot( Appointment root )
		{
			this.recurringAppointmentRoot = root;
		}

		public bool IsRecurringAppointmentRoot { get { return this.recurrence != null; } }

		internal void NotifyRecurrenceChange()
		{
			this.OnDatesChanged( PropertyIds.Appointment );
		}

		#endregion // Recurrence

		#region Methods

		/// <summary>True when the owner is the appointment's owner (an appointment without owner belongs to every
		/// owner; every appointment belongs to the unassigned owner, whose column shows them all).</summary>
		public bool IsAssociatedWithOwner( Owner owner )
		{
			return this.owner == null || owner == null || owner.IsUnassigned || this.owner == owner;
		}

		public bool IsAssociatedWithOwners( Owner[] owners )
		{
			if ( owners == null || this.owner == null )
				return true;
			return Array.IndexOf( owners, this.owner ) >= 0 || Array.Exists( owners, delegate( Owner o ) { return o.IsUnassigned; } );
		}

		/// <summary>True when the other is this appointment, or an occurrence of the same recurrence at the same time.</summary>
		internal bool IsSameAppointment( Appointment other )
		{
			if ( other == null )
				return false;
			if ( other == this )
				return true;
			return this.RecurringAppointmentRoot != null && this.RecurringAppointmentRoot == other.RecurringAppointmentRoot
				&& this.startDateTime == other.startDateTime;
		}

		/// <summary>Moves the appointment by the time span, keeping its duration.</summary>
		internal void OffsetStartTime( TimeSpan timeSpan )
		{
			DateTime start = this.startDateTime.Add( timeSpan );
			DateTime end = this.endDateTime.Add( timeSpan );
			this.startDateTime = start;
			this.endDateTime = end;
			this.OnDatesChanged( PropertyIds.StartDateTime );
		}

		/// <summary>True when the start lies in the logical day of its own date; date is the date of the
		/// logical day the start falls in.</summary>
		internal bool DoesStartDateTimeFallInLogicalDay( out DateTime date )
		{
			date = this.startDateTime.Date;
			if ( this.calendarInfo == null || !this.calendarInfo.IsLogicalDayDifferent )
				return true;

			DateTime start, end;
			this.calendarInfo.GetLogicalDayExtent( this.startDateTime, out start, out end );
			if ( this.startDateTime < start )
			{
				date = date.AddDays( -1 );
				return false;
			}
			return this.startDateTime <= end;
		}

		/// <summary>A copy of the appointment; the copy is not in any collection.</summary>
		public Appointment Clone( bool cloneRecurrence, bool cloneOwner )
		{
			Appointment clone = this.InternalClone();
			clone.recurrence = cloneRecurrence && this.recurrence != null ? this.recurrence.Clone() : null;
			if ( !cloneOwner )
				clone.owner = null;
			return clone;
		}

		internal Appointment InternalClone()
		{
			Appointment clone = (Appointment)this.MemberwiseClone();
			clone.ResetKeyedState();
			clone.editModeControl = null;
			clone.recurringAppointmentRoot = null;
			return clone;
		}

		private void ResetKeyedState()
		{
			this.listIndex = -1;
			this.listObject = null;
		}

		/// <summary>Tells the calendar info (and through it the views) that the times or the owner changed.</summary>
		private void OnDatesChanged( PropertyIds propId )
		{
			AppointmentsCollection appointments = this.PrimaryCollection as AppointmentsCollection;
			if ( appointments != null )
				appointments.BumpVersionNumber();
			this.NotifyPropChange( propId );
		}

		protected override void OnSubObjectPropChanged( PropChangeInfo propChange )
		{
			base.OnSubObjectPropChanged( propChange );
		}

		protected override void NotifyPropChange( Enum propId )
		{
			base.NotifyPropChange( propId );
			if ( this.calendarInfo != null )
				this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, propId, null ) );
		}

		public override string ToString() { return this.subject; }

		#endregion // Methods

		#region Data binding

		/// <summary>Re-reads the value of one bound property from the list object.</summary>
		internal void DirtyBoundPropertyValue( AppointmentsDataBindingPropertyId propertyId )
		{
			this.ReadBoundValue( propertyId );
		}

		/// <summary>Reads all bound values from the list object; false when the item has no usable times.</summary>
		bool IDataBoundItem.DirtyItem( bool readAll )
		{
			if ( this.listObject == null || this.calendarInfo == null )
				return false;
			bool valid = true;
			foreach ( AppointmentsDataBindingPropertyId id in new AppointmentsDataBindingPropertyId[] {
				AppointmentsDataBindingPropertyId.StartDateTimeMember, AppointmentsDataBindingPropertyId.EndDateTimeMember,
				AppointmentsDataBindingPropertyId.SubjectMember, AppointmentsDataBindingPropertyId.DescriptionMember,
				AppointmentsDataBindingPropertyId.AllDayEventMember, AppointmentsDataBindingPropertyId.OwnerKeyMember,
				AppointmentsDataBindingPropertyId.DataKeyMember } )
			{
				if ( !this.ReadBoundValue( id ) && ( id == AppointmentsDataBindingPropertyId.StartDateTimeMember || id == AppointmentsDataBindingPropertyId.EndDateTimeMember ) )
					valid = false;
			}
			return valid;
		}

		int IDataBoundItem.ListIndex
		{
			get { return this.listIndex; }
			set { this.listIndex = value; }
		}

		object IDataBoundItem.ListObject { get { return this.listObject; } }

		private bool ReadBoundValue( AppointmentsDataBindingPropertyId propertyId )
		{
			AppointmentsDataBinding binding = this.calendarInfo == null ? null : this.calendarInfo.DataBindingsForAppointments;
			object value;
			if ( binding == null || !binding.GetBoundValue( (int)propertyId, this.listObject, out value ) || value == null || value is DBNull )
				return false;

			switch ( propertyId )
			{
				case AppointmentsDataBindingPropertyId.StartDateTimeMember:
					this.startDateTime = (DateTime)binding.ConvertDateTimeHelper( value, typeof( DateTime ) );
					if ( this.endDateTime < this.startDateTime )
						this.endDateTime = this.startDateTime;
					break;
				case AppointmentsDataBindingPropertyId.EndDateTimeMember:
					DateTime end = (DateTime)binding.ConvertDateTimeHelper( value, typeof( DateTime ) );
					this.endDateTime = end < this.startDateTime ? this.startDateTime : end;
					break;
				case AppointmentsDataBindingPropertyId.SubjectMember:
					this.subject = value.ToString();
					break;
				case AppointmentsDataBindingPropertyId.DescriptionMember:
					this.description = value.ToString();
					break;
				case AppointmentsDataBindingPropertyId.AllDayEventMember:
					this.allDayEvent = Convert.ToBoolean( value );
					break;
				case AppointmentsDataBindingPropertyId.OwnerKeyMember:
					string key = value.ToString();
					this.owner = this.calendarInfo.Owners.Exists( key ) ? this.calendarInfo.Owners[ key ] : null;
					break;
				case AppointmentsDataBindingPropertyId.DataKeyMember:
					this.Tag = value;
					break;
				default:
					return false;
			}
			return true;
		}

		#endregion // Data binding

		#region IEditableActivity, ISelectableItem

		ActivityTypeEnum IEditableActivity.ActivityType { get { return ActivityTypeEnum.Appointment; } }

		UltraScheduleControlBase IEditableActivity.EditModeControl
		{
			get { return this.editModeControl; }
			set { this.editModeControl = value; }
		}

		bool IEditableActivity.IsInEditMode { get { return this.editModeControl != null; } }

		bool IEditableActivity.IsReadOnly { get { return this.LockedResolved; } }

		bool ISelectableItem.IsSelected { get { return this.Selected; } }
		bool ISelectableItem.IsSelectable { get { return this.VisibleResolved; } }
		bool ISelectableItem.IsDraggable { get { return !this.LockedResolved; } }
		bool ISelectableItem.IsTabStop { get { return true; } }

		#endregion // IEditableActivity, ISelectableItem
	}
}
