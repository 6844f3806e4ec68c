using System;
using System.Collections;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A collection containing <see cref="Owner"/> objects.  This collection can be accessed via the <see cref="UltraCalendarInfo.VisibleOwners"/> property.
	/// Visible owners allow the (UI) owners in the calendar connected to the calendar info to be re-ordered without actually changing the order.
	/// </summary>
	public class VisibleOwnersCollection : Infragistics.Shared.KeyedSubObjectsCollectionBase
	{
		/// <summary>
		/// A cached, filtered list of the calendar info's visible owners, rebuilt lazily when the
		/// owners' position or visibility versions change.
		/// </summary>
		private UltraCalendarInfo calendarInfo;

		private int ownersPositionVersion;
		private int ownersVisibilityVersion;
		private int version;


		internal VisibleOwnersCollection( UltraCalendarInfo calendarInfo )
		{
			this.calendarInfo = calendarInfo;
		}

		/// <summary>
		/// Returns false.
		/// </summary>
		public override bool AllowEmptyKeys
		{
			// Every owner here must have a key.
			get { return false; } 
		}

		/// <summary>
		/// Returns the count of visible owners.
		/// </summary>
		public override int Count
		{
			get 
			{
				// Every read first syncs, so callers never see a stale list.
				this.SyncWithOwnersCollection( );
				return base.Count; 
			}
		}
		
		/// <summary>
		/// Returns the owner at the specified index location.
		/// </summary>
		public override object GetItem( int index )
		{
			this.SyncWithOwnersCollection( );
			return base.GetItem( index );
		}

		/// <summary>
		/// Returns the owner with the specified key.
		/// </summary>
		protected override IKeyedSubObject GetItem( string key )
		{
			this.SyncWithOwnersCollection( );
			return base.GetItem( key );
		}



		/// <summary>
		/// Returns the initial capacity
		/// </summary>
		protected override int InitialCapacity
		{
			get
			{
				return 20;
			}
		}

		/// <summary>
		/// Always returns true
		/// </summary>
		public override bool IsReadOnly
		{ 
			get 
			{ 
				return true; 
			} 
		}

		/// <summary>
		/// The owner at the specified index location.
		/// </summary>
		public Owner this[int index] 
		{
			get
			{
				return this.GetItem( index ) as Owner;
			}
		}


		/// <summary>
		/// The owner at the specified key identifier.
		/// </summary>
		public Owner this[string key] 
		{
			get
			{
				// This indexer syncs before the lookup.
				return this.GetItem( key ) as Owner;
			}
		}

		/// <summary>
		/// Returns the version that is incremented every time the owners collection syncs up with the calendar info's owner collection.
		/// </summary>
		internal int Version
		{
			get
			{
				this.SyncWithOwnersCollection( );
				return this.version;
			}
		}

		/// <summary>
		/// Returns an enumerator for owners.
		/// </summary>
		public OwnersCollection.OwnerEnumerator GetEnumerator( )
		{
			this.SyncWithOwnersCollection( );
			return new OwnersCollection.OwnerEnumerator( this );
		}


		internal void SyncWithOwnersCollection( )
		{
			OwnersCollection newOwners = this.calendarInfo.Owners;
			// Nothing to do when both source versions match those seen at the last rebuild.
			if ( newOwners.VersionOwnerPositions == this.ownersPositionVersion &&
				 newOwners.VersionOwnerVisibility == this.ownersVisibilityVersion )
				return;

			this.ownersPositionVersion = newOwners.VersionOwnerPositions;
            this.ownersVisibilityVersion = newOwners.VersionOwnerVisibility;

			// Increment our version number, so any CalendarInfo caches which are dependent
			// on the owners will be recomputed.
			this.version++;

			// Visible owners are gathered in source order before replacing the list so it is
			// swapped in one step.
			ArrayList visibleOwnersList = new ArrayList( base.Count );

			Owner owner;

			OwnersCollection.OwnerEnumerator enumerator = newOwners.GetEnumerator();

			while ( enumerator.MoveNext() )
			{
				owner = enumerator.Current;
				if ( owner.Visible )
					visibleOwnersList.Add( owner );
			}

			this.List.Clear(  );
			this.List.AddRange( visibleOwnersList );
		}


	}
}
