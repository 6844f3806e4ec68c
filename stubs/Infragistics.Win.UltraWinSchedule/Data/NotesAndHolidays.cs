// Stand-in for Infragistics' UltraWinSchedule: Note and Holiday, the activities other than
// appointments, with the members UltraWinSchedule's views and data binding call. Written from the callers: they keep
// their dates, texts, owner and flags; selection goes through the calendar info's selected collections;
// a bound note reads its values from its list object.
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class Note : IEditableActivity, IDataBoundItem, ISelectableItem
	{
		/// <summary>The least size of the box a note is edited in.</summary>
		internal const int EDIT_MODE_RECT_WIDTH = 100;
		internal const int EDIT_MODE_RECT_HEIGHT = 40;

		private UltraCalendarInfo calendarInfo;
		private DateTime date;
		private string description = string.Empty;
		private Owner owner;
		private bool locked;
		private bool visible = true;
		private UltraScheduleControlBase editModeControl;
		private int listIndex = -1;
		private object listObject;

		public Note( DateTime date, string description )
		{
			this.date = date.Date;
			this.description = description == null ? string.Empty : description;
		}

		internal Note( UltraCalendarInfo calendarInfo, int listIndex, object listObject ) : this( DateTime.Today, null )
		{
			this.calendarInfo = calendarInfo;
			this.listIndex = listIndex;
			this.listObject = listObject;
		}

		public UltraCalendarInfo CalendarInfo { get { return this.calendarInfo; } }

		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo ) { this.calendarInfo = calendarInfo; }

		public DateTime Date
		{
			get { return this.date; }
			set { this.date = value.Date; this.OnChanged( PropertyIds.StartDate ); }
		}

		public string Description
		{
			get { return this.description; }
			set { this.description = value == null ? string.Empty : value; this.OnChanged( PropertyIds.LongDescription ); }
		}

		public Owner Owner
		{
			get { return this.owner; }
			set { this.owner = value; this.OnChanged( PropertyIds.Owner ); }
		}

		public bool Locked
		{
			get { return this.locked; }
			set { this.locked = value; this.OnChanged( PropertyIds.Locked ); }
		}

		public bool LockedResolved { get { return this.locked || ( this.owner != null && this.owner.Locked ); } }

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; this.OnChanged( PropertyIds.Visible ); }
		}

		public bool VisibleResolved { get { return this.visible && ( this.owner == null || this.owner.Visible ); } }

		public Day Day { get { return this.calendarInfo == null ? null : this.calendarInfo.GetDay( this.date, true ); } }

		public bool Selected
		{
			get { return this.calendarInfo != null && this.calendarInfo.SelectedNotes.Contains( this ); }
			set
			{
				if ( this.calendarInfo == null || value == this.Selected )
					return;
				if ( value )
					this.calendarInfo.SelectedNotes.Add( this );
				else
					this.calendarInfo.SelectedNotes.Remove( this );
			}
		}

		public bool IsAssociatedWithOwner( Owner owner )
		{
			return this.owner == null || owner == null || owner.IsUnassigned || this.owner == owner;
		}

		/// <summary>Moves the note by the time span.</summary>
		internal void OffsetDate( TimeSpan timeSpan )
		{
			this.Date = this.date.Add( timeSpan );
		}

		/// <summary>Hooked to the note's own SubObjectPropChanged: passes a change on to the calendar info.</summary>
		internal void OnThisObjectChanged( PropChangeInfo propChange )
		{
			NotesCollection notes = this.PrimaryCollection as NotesCollection;
			if ( notes != null )
				notes.CollectionChanged();
		}

		private void OnChanged( PropertyIds propId )
		{
			this.NotifyPropChange( propId );
			if ( this.calendarInfo != null )
				this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, propId, null ) );
		}

		public override string ToString() { return this.description; }

		internal void DirtyBoundPropertyValue( NotesDataBindingPropertyId propertyId )
		{
			this.ReadBoundValue( propertyId );
		}

		bool IDataBoundItem.DirtyItem( bool readAll )
		{
			if ( this.listObject == null || this.calendarInfo == null )
				return false;
			bool valid = this.ReadBoundValue( NotesDataBindingPropertyId.DateMember );
			this.ReadBoundValue( NotesDataBindingPropertyId.DescriptionMember );
			this.ReadBoundValue( NotesDataBindingPropertyId.OwnerKeyMember );
			this.ReadBoundValue( NotesDataBindingPropertyId.DataKeyMember );
			return valid;
		}

		int IDataBoundItem.ListIndex
		{
			get { return this.listIndex; }
			set { this.listIndex = value; }
		}

		object IDataBoundItem.ListObject { get { return this.listObject; } }

		private bool ReadBoundValue( NotesDataBindingPropertyId propertyId )
		{
			NotesDataBinding binding = this.calendarInfo == null ? null : this.calendarInfo.DataBindingsForNotes;
			object value;
			if ( binding == null || !binding.GetBoundValue( (int)propertyId, this.listObject, out value ) || value == null || value is DBNull )
				return false;

			switch ( propertyId )
			{
				case NotesDataBindingPropertyId.DateMember:
					this.date = ( (DateTime)binding.ConvertDateTimeHelper( value, typeof( DateTime ) ) ).Date;
					break;
				case NotesDataBindingPropertyId.DescriptionMember:
					this.description = value.ToString();
					break;
				case NotesDataBindingPropertyId.OwnerKeyMember:
					string key = value.ToString();
					this.owner = this.calendarInfo.Owners.Exists( key ) ? this.calendarInfo.Owners[ key ] : null;
					break;
				case NotesDataBindingPropertyId.DataKeyMember:
					this.Tag = value;
					break;
				default:
					return false;
			}
			return true;
		}

		ActivityTypeEnum IEditableActivity.ActivityType { get { return ActivityTypeEnum.Note; } }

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
	}

	public partial class Holiday : ISelectableItem
	{
		private UltraCalendarInfo calendarInfo;
		private DateTime startDate;
		private int numberOfDays = 1;
		private string name = string.Empty;
		private bool visible = true;

		public Holiday( DateTime startDate, int numberOfDays, string name )
		{
			this.startDate = startDate.Date;
			this.numberOfDays = Math.Max( 1, numberOfDays );
			this.name = name == null ? string.Empty : name;
		}

		public Holiday( DateTime startDate, string name ) : this( startDate, 1, name )
		{
		}

		public UltraCalendarInfo CalendarInfo { get { return this.calendarInfo; } }

		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo ) { this.calendarInfo = calendarInfo; }

		public DateTime StartDate
		{
			get { return this.startDate; }
			set { this.startDate = value.Date; this.OnChanged( PropertyIds.StartDate ); }
		}

		/// <summary>The number of days the holiday lasts (at least one).</summary>
		public int NumberOfDays
		{
			get { return this.numberOfDays; }
			set { this.numberOfDays = Math.Max( 1, value ); this.OnChanged( PropertyIds.VisibleDays ); }
		}

		/// <summary>The last day of the holiday.</summary>
		public DateTime EndDate { get { return this.startDate.AddDays( this.numberOfDays - 1 ); } }

		public string Name
		{
			get { return this.name; }
			set { this.name = value == null ? string.Empty : value; this.OnChanged( PropertyIds.Text ); }
		}

		public bool Visible
		{
			get { return this.visible; }
			set { this.visible = value; this.OnChanged( PropertyIds.Visible ); }
		}

		public Day Day { get { return this.calendarInfo == null ? null : this.calendarInfo.GetDay( this.startDate, true ); } }

		public bool Selected
		{
			get { return this.calendarInfo != null && this.calendarInfo.SelectedHolidays.Contains( this ); }
			set
			{
				if ( this.calendarInfo == null || value == this.Selected )
					return;
				if ( value )
					this.calendarInfo.SelectedHolidays.Add( this );
				else
					this.calendarInfo.SelectedHolidays.Remove( this );
			}
		}

		private void OnChanged( PropertyIds propId )
		{
			HolidaysCollection holidays = this.PrimaryCollection as HolidaysCollection;
			if ( holidays != null )
				holidays.BumpVersionNumber();
			this.NotifyPropChange( propId );
			if ( this.calendarInfo != null )
				this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, propId, null ) );
		}

		public override string ToString() { return this.name; }

		bool ISelectableItem.IsSelected { get { return this.Selected; } }
		bool ISelectableItem.IsSelectable { get { return this.visible; } }
		bool ISelectableItem.IsDraggable { get { return false; } }
		bool ISelectableItem.IsTabStop { get { return true; } }
	}
}
