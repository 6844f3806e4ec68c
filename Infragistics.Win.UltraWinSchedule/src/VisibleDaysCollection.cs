using System;
using System.ComponentModel;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// A collection containing <see cref="VisibleDay"/> objects.  This collection is accessed via the <see cref="UltraDayView.VisibleDays"/> 
	/// property.  You cannot directly create an instance of this collection yourself.
	/// </summary>
	public class VisibleDaysCollection : SubObjectsCollectionBase
	{
		/// <summary>
		/// Read-only to callers; only internal code adds or removes days, and each date appears at
		/// most once.
		/// </summary>
		UltraDayView dayView = null;
		private int initialCapacity = 5;

		internal VisibleDaysCollection( UltraDayView dayView )
		{
			this.dayView = dayView;
		}

		/// <summary>
		/// The VisibleDay object at the specified index location.
		/// </summary>
		/// <param name="index">The index of the VisibleDay object in the collection.</param>
		/// <returns>A VisibleDay object.</returns>
		[ Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public VisibleDay this[int index]
		{
			get
			{
				return (VisibleDay)this.GetItem( index );
			}
		}

		/// <summary>
		/// The initial capacity to use for the underlying list.
		/// </summary>
		[Browsable( false ), DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		/// <summary>
		/// Returns a flag indicating whether the collection is for read only access.
		/// Always returns true.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public override bool IsReadOnly
		{
			get { return true; }
		}

		/// <summary>
		/// The UltraDayView control that owns this collection.
		/// </summary>
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		public UltraDayView DayView
		{
			get { return this.dayView; }
		}

		internal VisibleDay Add( Day day )
		{
			return this.Add( day.Date );
		}

		/// <summary>
		/// The end date is exclusive, e.g. Mon to Thu adds Mon, Tue and Wed; an end not after the
		/// start adds nothing.
		/// </summary>
		internal void Add( DateTime startDate, DateTime endDate )
		{
			DateTime date = startDate;

			while( date < endDate )
			{
				this.Add( date );
				date = date.AddDays( 1.0 );
			}
		}

		internal VisibleDay Add( DateTime date )
		{
			VisibleDay visibleDay = new VisibleDay( this.dayView, date );

			this.Add( visibleDay );

			return visibleDay;
		}

		internal void Add( VisibleDay visibleDay )
		{
			int maxVisibleDays = this.dayView.MaximumVisibleDaysResolved;

			// A resolved maximum of zero or less means no limit.
			if ( maxVisibleDays > 0 && this.Count >= maxVisibleDays )
				throw new InvalidOperationException( Shared.SR.GetString( "LER_Exception_374", maxVisibleDays ) );

			// Duplicate dates are rejected because date lookups return the first match only.
			if ( this.Exists ( visibleDay.Date ) )
				throw new InvalidOperationException( Shared.SR.GetString( "LER_Exception_375", visibleDay.Date.ToShortDateString() ) );

			// Subscribed before adding so property changes on the day bubble to the collection;
			// Clear and Remove unsubscribe to match.
			visibleDay.SubObjectPropChanged += this.SubObjectPropChangeHandler;
			this.InternalAdd( visibleDay );

			this.NotifyPropChange( PropertyIds.VisibleDays );
		}
				
		internal void Clear()
		{
			// Handlers are detached first so cleared days no longer raise notifications through
			// this collection.
			for ( int i = 0; i < this.Count; i++ )
			{
				this[i].SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			}

			this.InternalClear();

			this.NotifyPropChange( PropertyIds.VisibleDays );
		}

		internal void RemoveAt( int index )
		{
			this.Remove( this[index] );
		}

		internal void Remove( VisibleDay value )
		{
			if ( null == value )
				return;

			value.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
			this.InternalRemove( value );

			// Removed days are disposed and must not be reused.
			value.Dispose();

			this.NotifyPropChange( PropertyIds.VisibleDays, null );
		}

		internal int GetIndexOf( VisibleDay visibleDay )
		{
			for ( int i = 0; i < this.Count; i++ )
			{
				if ( this[i].Equals( visibleDay ) )
					return i;
			}

			return -1;
		}

		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal VisibleDay FirstVisibleDay
		{
			// Both first and last throw on an empty collection.
			get { return this[0];}
		}
		[ Browsable( false ), EditorBrowsable( EditorBrowsableState.Advanced ),DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		internal VisibleDay LastVisibleDay
		{
			get { return this[this.Count - 1]; }
		}

		/// <summary>
		/// Returns the intance of VisibleDay for the specified date or null if the specified date 
		/// is not visible.
		/// </summary>
		public VisibleDay this[DateTime date]
		{
			get
			{
				for ( int i = 0; i < this.Count;i++ )
				{
					if ( this[i].Date == date )
						return this[i];
				}

				return null;
			}
		}

		/// <summary>
		/// Checks if the specified date is visible or not.
		/// </summary>
		public bool Exists( DateTime date )
		{
			return IndexOf( date ) > -1;
		}
		
		
		/// <summary>
		/// Returns an enumerator for the collection.
		/// </summary>
		/// <returns>An enumerator for VisibleDay objects.</returns>
		public VisibleDayEnumerator GetEnumerator()
		{
			return new VisibleDayEnumerator( this );
		}

		/// <summary>
		/// Gets the index of the specified date.
		/// </summary>
		public int IndexOf( DateTime date )
		{
			// Linear scan; the collection is small, starting with room for five.
			for ( int index = this.Count, i = 0; i < index; i++ )
			{
				if ( this[i].Date == date )
					return i;
			}

			return -1;
		}

		/// <summary>
		/// Copies items in the collection to the specified array.
		/// </summary>
		public void CopyTo( VisibleDay[] array, int index )
		{
			base.CopyTo( array, index );
		}


	}
}
