// Stand-in for Infragistics' UltraWinSchedule: the collections of appointments, notes and holidays, their
// date-range subsets and the selected-activity collections, as UltraWinSchedule's callers use them. Written from the
// callers: the collections hold their items, a version number is bumped on every change so that the
// subsets rebuild, and the subsets really filter by date range and owner.
using System;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class AppointmentsCollection
	{
		private UltraCalendarInfo calendarInfo;
		private int version;

		internal AppointmentsCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public override bool IsReadOnly { get { return false; } }

		public Appointment this[ int index ] { get { return (Appointment)this.List[ index ]; } }

		/// <summary>Bumped when an appointment is added, removed or moved.</summary>
		internal int Version { get { return this.version; } }

		internal void BumpVersionNumber()
		{
			this.version++;
		}

		internal new void NotifyPropChange( Enum propId )
		{
			base.NotifyPropChange( propId );
			if ( this.calendarInfo != null )
				this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, propId, null ) );
		}

		public Appointment Add( DateTime startDateTime, DateTime endDateTime, string subject )
		{
			Appointment appointment = new Appointment( this.calendarInfo, startDateTime, endDateTime, subject );
			this.Add( appointment );
			return appointment;
		}

		public Appointment Add( Appointment appointment )
		{
			this.AddAppointmentHelper( appointment, true );
			return appointment;
		}

		/// <summary>Adds the appointment; notify tells the views.</summary>
		internal int AddAppointmentHelper( Appointment appointment, bool notify )
		{
			if ( appointment == null )
				throw new ArgumentNullException( "appointment" );
			int index = this.InternalAdd( appointment );
			appointment.InitCalendarInfo( this.calendarInfo );
			this.BumpVersionNumber();
			if ( notify )
				this.NotifyPropChange( PropertyIds.Appointment );
			return index;
		}

		public void Remove( Appointment appointment )
		{
			this.RemoveHelper( appointment, true );
		}

		internal void RemoveHelper( Appointment appointment, bool notify )
		{
			if ( appointment == null || !this.Contains( appointment ) )
				return;
			appointment.Selected = false;
			this.InternalRemove( appointment );
			this.BumpVersionNumber();
			if ( notify )
				this.NotifyPropChange( PropertyIds.Appointment );
		}

		public void Clear()
		{
			this.ClearHelper( true );
		}

		internal void ClearHelper( bool notify )
		{
			if ( this.calendarInfo != null )
				this.calendarInfo.SelectedAppointments.Clear();
			this.InternalClear();
			this.BumpVersionNumber();
			if ( notify )
				this.NotifyPropChange( PropertyIds.Appointment );
		}

		/// <summary>Re-reads every bound appointment from its list object.</summary>
		internal void DirtyAllAppointments( bool notify )
		{
			foreach ( IDataBoundItem item in this.List )
				item.DirtyItem( true );
			this.BumpVersionNumber();
			if ( notify )
				this.NotifyPropChange( PropertyIds.Appointment );
		}

		/// <summary>Fills the list with the appointments (of the owners, or of all when owners is null)
		/// that share a moment with the range from start to end.</summary>
		internal void PopulateSubsetListHelper( Owner[] owners, ArrayList list, DateTime start, DateTime end )
		{
			foreach ( Appointment appointment in this.List )
			{
				if ( owners != null && !appointment.IsAssociatedWithOwners( owners ) )
					continue;
				if ( appointment.StartDateTime <= end && ( appointment.EndDateTime > start || appointment.StartDateTime >= start ) )
					list.Add( appointment );
			}
		}

		public new AppointmentEnumerator GetEnumerator()
		{
			return new AppointmentEnumerator( this );
		}
	}

	public partial class SelectedAppointmentsCollection
	{
		private UltraCalendarInfo calendarInfo;

		internal SelectedAppointmentsCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public override bool IsReadOnly { get { return false; } }

		public Appointment this[ int index ] { get { return (Appointment)this.List[ index ]; } }

		public void Add( Appointment appointment )
		{
			if ( appointment == null || this.Contains( appointment ) )
				return;
			this.InternalAdd( appointment );
			this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Appointment, null ) );
		}

		public void Remove( Appointment appointment )
		{
			if ( !this.Contains( appointment ) )
				return;
			this.InternalRemove( appointment );
			this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Appointment, null ) );
		}

		public void Clear()
		{
			if ( this.Count == 0 )
				return;
			this.InternalClear();
			this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Appointment, null ) );
		}

		public void CopyTo( Appointment[] array, int index )
		{
			this.List.CopyTo( array, index );
		}

		public new AppointmentEnumerator GetEnumerator()
		{
			return new AppointmentEnumerator( this );
		}
	}

	public partial class NotesCollection
	{
		private UltraCalendarInfo calendarInfo;
		private int version;

		internal NotesCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public override bool IsReadOnly { get { return false; } }

		public Note this[ int index ] { get { return (Note)this.List[ index ]; } }

		internal int Version { get { return this.version; } }

		/// <summary>Bumps the version so that the subsets rebuild.</summary>
		internal void CollectionChanged()
		{
			this.version++;
		}

		internal new void NotifyPropChange( Enum propId )
		{
			base.NotifyPropChange( propId );
			if ( this.calendarInfo != null )
				this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, propId, null ) );
		}

		public Note Add( DateTime date, string description )
		{
			Note note = new Note( date, description );
			this.Add( note );
			return note;
		}

		public int Add( Note note )
		{
			int index = this.AddNoteHelper( note );
			this.NotifyPropChange( PropertyIds.Note );
			return index;
		}

		internal int AddNoteHelper( Note note )
		{
			if ( note == null )
				throw new ArgumentNullException( "note" );
			int index = this.InternalAdd( note );
			note.InitCalendarInfo( this.calendarInfo );
			this.CollectionChanged();
			return index;
		}

		public void Remove( Note note )
		{
			this.RemoveHelper( note, true );
		}

		internal void RemoveHelper( Note note, bool notify )
		{
			if ( note == null || !this.Contains( note ) )
				return;
			note.Selected = false;
			this.InternalRemove( note );
			this.CollectionChanged();
			if ( notify )
				this.NotifyPropChange( PropertyIds.Note );
		}

		internal void ClearHelper( bool notify )
		{
			if ( this.calendarInfo != null )
				this.calendarInfo.SelectedNotes.Clear();
			this.InternalClear();
			this.CollectionChanged();
			if ( notify )
				this.NotifyPropChange( PropertyIds.Note );
		}

		internal void DirtyAllNotes()
		{
			foreach ( IDataBoundItem item in this.List )
				item.DirtyItem( true );
		}

		public new NoteEnumerator GetEnumerator()
		{
			return new NoteEnumerator( this.All );
		}
	}

	public partial class NoteEnumerator
	{
		public NoteEnumerator( IEnumerable notes ) : base( notes )
		{
		}

		public new Note Current { get { return (Note)base.Current; } }
	}

	/// <summary>Stand-in: the notes of a range of dates (and of an owner); rebuilt when the notes change.</summary>
	public partial class NotesSubsetCollection
	{
		private UltraCalendarInfo calendarInfo;
		private DateTime startDate;
		private DateTime endDate;
		private Owner owner;
		private int notesVersion = -1;

		internal NotesSubsetCollection( UltraCalendarInfo calendarInfo, DateTime startDate, DateTime endDate ) : this( calendarInfo, startDate, endDate, null )
		{
		}

		internal NotesSubsetCollection( UltraCalendarInfo calendarInfo, DateTime startDate, DateTime endDate, Owner owner )
		{
			this.calendarInfo = calendarInfo;
			this.startDate = startDate.Date;
			this.endDate = endDate;
			this.owner = owner;
		}

		public override bool IsReadOnly { get { return true; } }

		private void VerifyUpToDate()
		{
			NotesCollection notes = this.calendarInfo.Notes;
			if ( this.notesVersion == notes.Version )
				return;
			this.InternalClear();
			foreach ( Note note in notes.All )
			{
				if ( note.Date >= this.startDate && note.Date <= this.endDate && ( this.owner == null || note.IsAssociatedWithOwner( this.owner ) ) )
					this.InternalAdd( note );
			}
			this.notesVersion = notes.Version;
		}

		public override int Count { get { this.VerifyUpToDate(); return base.Count; } }

		public Note this[ int index ] { get { this.VerifyUpToDate(); return (Note)this.List[ index ]; } }

		public override IEnumerator GetEnumerator() { this.VerifyUpToDate(); return base.GetEnumerator(); }
	}

	public partial class SelectedNotesCollection
	{
		private UltraCalendarInfo calendarInfo;

		internal SelectedNotesCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public override bool IsReadOnly { get { return false; } }

		public Note this[ int index ] { get { return (Note)this.List[ index ]; } }

		public void Add( Note note )
		{
			if ( note == null || this.Contains( note ) )
				return;
			this.InternalAdd( note );
			this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Note, null ) );
		}

		public void Remove( Note note )
		{
			if ( !this.Contains( note ) )
				return;
			this.InternalRemove( note );
			this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Note, null ) );
		}

		public void Clear()
		{
			if ( this.Count == 0 )
				return;
			this.InternalClear();
			this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Note, null ) );
		}

		public void CopyTo( Note[] array, int index )
		{
			this.List.CopyTo( array, index );
		}
	}

	/// <summary>Stand-in: the holidays of a calendar.</summary>
	public partial class HolidaysCollection : KeyedSubObjectsCollectionBase
	{
		private UltraCalendarInfo calendarInfo;
		private int version;

		internal HolidaysCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public override bool IsReadOnly { get { return false; } }

		public Holiday this[ int index ] { get { return (Holiday)this.List[ index ]; } }

		internal int Version { get { return this.version; } }

		internal void BumpVersionNumber() { this.version++; }

		public Holiday Add( DateTime startDate, string name )
		{
			Holiday holiday = new Holiday( startDate, name );
			this.Add( holiday );
			return holiday;
		}

		public int Add( Holiday holiday )
		{
			int index = this.InternalAdd( holiday );
			holiday.InitCalendarInfo( this.calendarInfo );
			this.OnChanged();
			return index;
		}

		public void Remove( Holiday holiday )
		{
			if ( holiday == null || !this.Contains( holiday ) )
				return;
			holiday.Selected = false;
			this.InternalRemove( holiday );
			this.OnChanged();
		}

		public void RemoveAt( int index )
		{
			this.Remove( this[ index ] );
		}

		public void Clear()
		{
			this.calendarInfo.SelectedHolidays.Clear();
			this.InternalClear();
			this.OnChanged();
		}

		private void OnChanged()
		{
			this.version++;
			this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Appointment, null ) );
		}
	}

	/// <summary>Stand-in: the holidays that share a day with a range of dates; rebuilt when the holidays change.</summary>
	public partial class HolidaysSubsetCollection
	{
		private UltraCalendarInfo calendarInfo;
		private DateTime startDate;
		private DateTime endDate;
		private int holidaysVersion = -1;

		internal HolidaysSubsetCollection( UltraCalendarInfo calendarInfo, DateTime startDate, DateTime endDate )
		{
			this.calendarInfo = calendarInfo;
			this.startDate = startDate.Date;
			this.endDate = endDate;
		}

		public override bool IsReadOnly { get { return true; } }

		private void VerifyUpToDate()
		{
			HolidaysCollection holidays = this.calendarInfo.Holidays;
			if ( this.holidaysVersion == holidays.Version )
				return;
			this.InternalClear();
			foreach ( Holiday holiday in holidays.All )
			{
				if ( holiday.StartDate <= this.endDate && holiday.EndDate >= this.startDate )
					this.InternalAdd( holiday );
			}
			this.holidaysVersion = holidays.Version;
		}

		public override int Count { get { this.VerifyUpToDate(); return base.Count; } }

		public Holiday this[ int index ] { get { this.VerifyUpToDate(); return (Holiday)this.List[ index ]; } }

		public override IEnumerator GetEnumerator() { this.VerifyUpToDate(); return base.GetEnumerator(); }
	}

	/// <summary>Stand-in: the selected holidays.</summary>
	public partial class SelectedHolidaysCollection : SubObjectsCollectionBase
	{
		private UltraCalendarInfo calendarInfo;

		internal SelectedHolidaysCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public override bool IsReadOnly { get { return false; } }

		public Holiday this[ int index ] { get { return (Holiday)this.List[ index ]; } }

		public void Add( Holiday holiday )
		{
			if ( holiday == null || this.Contains( holiday ) )
				return;
			this.InternalAdd( holiday );
			this.calendarInfo.OnChanged();
		}

		public void Remove( Holiday holiday )
		{
			if ( !this.Contains( holiday ) )
				return;
			this.InternalRemove( holiday );
			this.calendarInfo.OnChanged();
		}

		public void Clear()
		{
			if ( this.Count == 0 )
				return;
			this.InternalClear();
			this.calendarInfo.OnChanged();
		}
	}
}
