// Stand-in for Infragistics' UltraWinSchedule: Owner (a person or resource that activities belong to)
// and OwnersCollection, with the members UltraWinSchedule's callers use. Written from the callers: owners keep their
// values, the collection holds them by index and key (first the unassigned owner, whose column shows
// every activity), and the visibility/position versions are bumped when an owner is shown,
// hidden, added, removed or moved.
using System;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class Owner
	{
		private UltraCalendarInfo calendarInfo;
		private string name;
		private bool visible = true;
		private bool locked;
		private AppearanceBase headerAppearance;
		private DayOfWeekSettings[] dayOfWeekSettings;
		private bool isUnassigned;

		public Owner( string key, string name ) : base( key )
		{
			this.name = name;
		}

		public Owner( string key ) : this( key, null )
		{
		}

		public UltraCalendarInfo CalendarInfo { get { return this.calendarInfo; } }

		/// <summary>True for the owner that the owners collection always holds first, standing for all activities.</summary>
		internal bool IsUnassigned
		{
			get { return this.isUnassigned; }
			set { this.isUnassigned = value; }
		}

		internal void InitCalendarInfo( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		public string Name
		{
			get { return this.name; }
			set
			{
				if ( this.name == value )
					return;
				this.name = value;
				this.NotifyPropChange( PropertyIds.Text );
			}
		}

		/// <summary>The name, or the key when the owner has no name.</summary>
		public string NameResolved
		{
			get { return this.name != null && this.name.Length > 0 ? this.name : this.Key; }
		}

		public bool Visible
		{
			get { return this.visible; }
			set
			{
				if ( this.visible == value )
					return;
				this.visible = value;
				OwnersCollection owners = this.PrimaryCollection as OwnersCollection;
				if ( owners != null )
					owners.BumpVisibilityVersion();
				this.NotifyPropChange( PropertyIds.Visible );
			}
		}

		/// <summary>True when the owner's activities may not be changed.</summary>
		public bool Locked
		{
			get { return this.locked; }
			set
			{
				if ( this.locked == value )
					return;
				this.locked = value;
				this.NotifyPropChange( PropertyIds.Locked );
			}
		}

		public AppearanceBase HeaderAppearance
		{
			get
			{
				if ( this.headerAppearance == null )
					this.headerAppearance = new Appearance();
				return this.headerAppearance;
			}
			set
			{
				this.headerAppearance = value;
				this.NotifyPropChange( PropertyIds.OwnerHeaderAppearance );
			}
		}

		public bool HasHeaderAppearance { get { return this.headerAppearance != null; } }

		/// <summary>The owner's own work-day settings of the day of the week; made on first use when create is true.</summary>
		internal DayOfWeekSettings GetDayOfWeekSettings( System.DayOfWeek dayOfWeek, bool create )
		{
			if ( this.dayOfWeekSettings == null )
			{
				if ( !create )
					return null;
				this.dayOfWeekSettings = new DayOfWeekSettings[ 7 ];
			}
			if ( this.dayOfWeekSettings[ (int)dayOfWeek ] == null && create )
				this.dayOfWeekSettings[ (int)dayOfWeek ] = new DayOfWeekSettings( this, dayOfWeek );
			return this.dayOfWeekSettings[ (int)dayOfWeek ];
		}

		/// <summary>The colour scheme of the owner: the schemes are handed out in the order of the owners.</summary>
		public Outlook2007ColorScheme GetResolvedOutlook2007ColorScheme( Outlook2007ColorSchemeCollection schemes )
		{
			if ( schemes == null || schemes.Count == 0 )
				return null;
			int index = this.Index;
			if ( index < 0 )
				return schemes.DefaultScheme;
			return schemes[ index % schemes.Count ];
		}

		public override string ToString() { return this.NameResolved; }
	}

	public partial class OwnersCollection
	{
		private UltraCalendarInfo calendarInfo;
		private int versionOwnerPositions;
		private int versionOwnerVisibility;

		/// <summary>The key of the owner that the collection always holds first: the owner of the activities that have none.</summary>
		internal const string UnassignedOwnerKey = "Unassigned";

		private Owner unassignedOwner;

		internal OwnersCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;

			// The views make one column per visible owner (a merged view one column, for the first):
			// the unassigned owner's column shows every activity, so a calendar without owners shows too.
			this.unassignedOwner = new Owner( OwnersCollection.UnassignedOwnerKey );
			this.unassignedOwner.IsUnassigned = true;
			this.InternalAdd( this.unassignedOwner );
			this.unassignedOwner.InitCalendarInfo( calendarInfo );
			this.versionOwnerPositions++;
			this.versionOwnerVisibility++;
		}

		public override bool IsReadOnly { get { return false; } }

		public override bool AllowEmptyKeys { get { return false; } }

		public Owner this[ int index ] { get { return (Owner)this.List[ index ]; } }

		public Owner this[ string key ] { get { return (Owner)this.GetItem( key ); } }

		/// <summary>Bumped when an owner is added, removed or moved.</summary>
		internal int VersionOwnerPositions { get { return this.versionOwnerPositions; } }

		/// <summary>Bumped when an owner is added, removed, shown or hidden.</summary>
		internal int VersionOwnerVisibility { get { return this.versionOwnerVisibility; } }

		internal void BumpVisibilityVersion()
		{
			this.versionOwnerVisibility++;
			if ( this.calendarInfo != null )
				this.calendarInfo.NotifyCalendarInfoChanged( new PropChangeInfo( this, PropertyIds.Visible, null ) );
		}

		private void OnListChanged()
		{
			this.versionOwnerPositions++;
			this.BumpVisibilityVersion();
		}

		public Owner Add( string key, string name )
		{
			Owner owner = new Owner( key, name );
			this.Add( owner );
			return owner;
		}

		public Owner Add( string key )
		{
			return this.Add( key, null );
		}

		public int Add( Owner owner )
		{
			int index = this.InternalAdd( owner );
			owner.InitCalendarInfo( this.calendarInfo );
			this.OnListChanged();
			return index;
		}

		public void Remove( Owner owner )
		{
			this.InternalRemove( owner );
			this.OnListChanged();
		}

		/// <summary>Removes the owners that were added; the unassigned owner stays.</summary>
		public void Clear()
		{
			this.InternalClear();
			this.InternalAdd( this.unassignedOwner );
			this.OnListChanged();
		}

		/// <summary>The owners that are visible (includeVisible) and/or hidden (includeNonVisible), in order.</summary>
		internal Owner[] CreateArray( bool includeVisible, bool includeNonVisible )
		{
			ArrayList list = new ArrayList( this.Count );
			foreach ( Owner owner in this.List )
			{
				if ( owner.Visible ? includeVisible : includeNonVisible )
					list.Add( owner );
			}
			return (Owner[])list.ToArray( typeof( Owner ) );
		}

		public new OwnerEnumerator GetEnumerator()
		{
			return new OwnerEnumerator( this );
		}

		/// <summary>Stand-in: enumerates the owners of an owners collection.</summary>
		public class OwnerEnumerator : DisposableObjectEnumeratorBase
		{
			public OwnerEnumerator( IEnumerable owners ) : base( owners is SubObjectsCollectionBase ? (IEnumerable)( (SubObjectsCollectionBase)owners ).All : owners )
			{
			}

			public new Owner Current { get { return (Owner)base.Current; } }
		}
	}
}
