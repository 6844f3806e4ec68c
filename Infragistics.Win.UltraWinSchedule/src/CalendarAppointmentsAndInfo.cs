using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using System.Drawing.Design;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
    /// A strongly typed enumerator of <see cref="Appointment"/> instances.
	/// </summary>
    public class AppointmentEnumerator : DisposableObjectEnumeratorBase
    {
        /// <summary>
        /// Initializes a <see cref="AppointmentEnumerator"/> instance.
        /// </summary>
        internal AppointmentEnumerator(AppointmentsCollection appointments)
            : base(appointments)
        {
        }

        /// <summary>
        /// Initializes a <see cref="AppointmentEnumerator"/> instance.
        /// </summary>
        internal AppointmentEnumerator(SelectedAppointmentsCollection appointments)
            : base(appointments)
        {
        }

        /// <summary>
        /// Returns the current item in the collection that the enumerator is on.
        /// </summary>
        public Appointment Current
        {
            get
            {
                return (Appointment)base.Current;
            }
        }
	}

	/// <summary>
	/// Represents a strongly typed read-only subset of the <see cref="AppointmentsCollection"/> collection which contains *only* the appointments currently within a given date range.
	/// </summary>
	public class AppointmentsSubsetCollection : SubObjectsCollectionBase
	{
		private UltraCalendarInfo owningCalendarInfo = null;
		private DateTime subsetStartDate;
		private DateTime subsetEndDate;
		
		private int initialCapacity = 50;
		
		private int appointmentsCollectionVersion = 0;
		private int ownersVisibilityVersion;
		private bool includeNonVisibleOwners;
		private bool includeVisibleOwners;
		private Owner[] specificOwners;
		private int logicalDayVersion = 0;

		
		/// <summary>
		/// Includes visible owners only and applies no specific owner filter.
		/// </summary>
		internal AppointmentsSubsetCollection( UltraCalendarInfo owningCalendarInfo, DateTime subsetStartDate, DateTime subsetEndDate, bool adjustDates )
			: this( owningCalendarInfo, subsetStartDate, subsetEndDate, adjustDates, true, false, null)
		{
		}
		
		internal AppointmentsSubsetCollection( UltraCalendarInfo owningCalendarInfo, DateTime subsetStartDate, DateTime subsetEndDate, bool adjustDates, bool includeVisibleOwners, bool includeNonVisibleOwners, Owner[] specificOwners)
			: base() 
		{
			this.owningCalendarInfo = owningCalendarInfo;
			// With adjustDates the range widens to whole days, from the earliest time of the start
			// date to the latest time of the end date.
			if (adjustDates)
			{
				this.subsetStartDate = UltraCalendarInfo.ForceEarliestTimeOfDay(subsetStartDate);
				this.subsetEndDate = UltraCalendarInfo.ForceLatestTimeOfDay(subsetEndDate);
			}
			else
			{
				this.subsetStartDate = subsetStartDate;
				this.subsetEndDate = subsetEndDate;
			}
			this.includeVisibleOwners = includeVisibleOwners;
			this.includeNonVisibleOwners = includeNonVisibleOwners;
			this.specificOwners = specificOwners;
			// Captures the logical day version at creation so the owner can tell whether this
			// subset was built under an older logical day setting.
			this.logicalDayVersion = this.owningCalendarInfo.LogicalDayVersion;
		}
	
		#region Base Overrides
		/// <summary>
		/// Returns the number of <see cref="Appointment"/> instances stored in the collection.
		/// </summary>
		public override int Count
		{ 
			get
			{
				VerifyCollectionIsUpToDate();
				return base.Count; 
			}
		}

		
		/// <summary>
		/// Rebuilds the list lazily whenever the appointments version changes, or, when no specific
		/// owners were given, the owner visibility version changes. Every public reader calls this
		/// first so callers never see a stale subset.
		/// </summary>
		private void VerifyCollectionIsUpToDate()
		{			
			//Check to see if the collection is out of date because the underlying AppointmentsCollection version has changed.
			if (this.appointmentsCollectionVersion != this.owningCalendarInfo.Appointments.Version ||
				//Check to see if the collection is out of date because the owner visibilities have changed. Note - here we're using the Owners VERSION and not the VisibleOwners
				//version because we don't make any assumptions on whether we... even with this version of the constructor... are showing only VISIBLE owners or not.
				(specificOwners == null && this.ownersVisibilityVersion != this.owningCalendarInfo.Owners.VersionOwnerVisibility))
			{
				//Clear the collection to get rid of any outdated items.
				this.InternalClear();

				Owner[] owners = null;

				bool all = false;
				
				if (this.specificOwners == null)
				{
					// Skipping the owner filter is only a shortcut: it applies when both kinds are
					// wanted, when all owners are visible and only visible ones are wanted, or
					// when none are visible and only non-visible ones are wanted.
					if ( this.includeVisibleOwners && this.includeNonVisibleOwners ||
						(this.includeVisibleOwners && this.owningCalendarInfo.Owners.Count == this.owningCalendarInfo.VisibleOwners.Count ) ||
						(this.includeNonVisibleOwners && this.owningCalendarInfo.VisibleOwners.Count == 0 ) )
					{
						all = true;
					}
					else
					{
						owners = this.owningCalendarInfo.Owners.CreateArray( this.includeVisibleOwners, this.includeNonVisibleOwners );
					}
				}
				else
				{
					owners = this.specificOwners;
				}
				
				//Request that the AppointmentsCollection (which is/should be the only code which internally 
				//manages subset collections) populate this subset collection.
				if ( all || owners.Length > 0 )
				{
					this.owningCalendarInfo.Appointments.PopulateSubsetListHelper( owners, this.List, this.subsetStartDate, this.subsetEndDate );
				}
				// The versions are recorded after populating so a failure during population leaves
				// the subset marked stale and it is rebuilt on the next read.
				this.appointmentsCollectionVersion = this.owningCalendarInfo.Appointments.Version;
				this.ownersVisibilityVersion = this.owningCalendarInfo.Owners.VersionOwnerVisibility;
			}
		}

		/// <summary>
		/// Removes the <see cref="Appointment"/> at the specified index from the collection and the appointments collection.
		/// </summary>
		public void RemoveAt(int index)
		{
			// The index refers to the list as it stands, without a refresh, so it must come from a
			// read made after the last change.
			Appointment appointment = (Appointment)this.GetItem( index );

			// Removal from the owning collection comes first, and the local list is then trimmed
			// so it agrees with it without a full rebuild.
			this.owningCalendarInfo.Appointments.Remove(appointment);
			this.InternalRemove( index );
		}

		/// <summary>
		/// Removes a specified <see cref="Appointment"/> from the collection and the appointments collection.
		/// </summary>
		public void Remove( Appointment value )
		{
			this.VerifyCollectionIsUpToDate();
			this.owningCalendarInfo.Appointments.Remove(value);
			this.InternalRemove( value );
		}

		/// <summary>
		/// Gets the <see cref="Appointment"/> at the specified index.
		/// </summary>
		/// <param name="index">The index of the member to retrieve.</param>
		/// <returns>An <see cref="Appointment"/> instance in the collection identified by its index.</returns>
		public Appointment this[ int index ]
		{
			get
			{
				this.VerifyCollectionIsUpToDate();
				return (Appointment)this.GetItem(index); 
			}
		}
		
		/// <summary>
		/// Returns true if this is an unmodifiable collection of items.
		/// </summary>
		public override bool IsReadOnly { get { return true; } }

		/// <summary>
		/// Returns a reference to the 'InitialCapacity'.
		/// </summary>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] 
		protected override int InitialCapacity
		{
			get { return this.initialCapacity; }
		}

		/// <summary>
		/// Returns the UltraCalendarInfo instance associated with this collection.
		/// </summary>
		[Browsable(false),
		 EditorBrowsable(EditorBrowsableState.Advanced),
		 DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public UltraCalendarInfo CalendarInfo
		{ 		
			get
			{
				return this.owningCalendarInfo;
			}			
		}
		internal int LogicalDayVersion
		{ 		
			get
			{
				return this.logicalDayVersion;
			}			
		}

		/// <summary>
		/// 'CLEARS' the collection.
		/// </summary>
		public void Clear()
		{
			this.VerifyCollectionIsUpToDate( );

			// Walks backwards so that each removal does not shift the indexes still to be visited.
			for ( int i = this.Count - 1; i >= 0; i-- )
				this.owningCalendarInfo.Appointments.Remove( this[ i ] );

			// Any entries the loop did not remove are dropped here as well.
			this.InternalClear();
		}
	
		/// <summary>
		/// Returns an enumerator that can iterate through the appointments in the collection.
		/// </summary>
		/// <returns>A new strongly typed appointment enumerator instance that can be used to iterate through the collection.</returns>
		public AppointmentSubsetEnumerator GetEnumerator()
		{
			this.VerifyCollectionIsUpToDate( );

			return new AppointmentSubsetEnumerator( this );
		}

		/// <summary>
		/// Copies all of the collection items to the specified single-dimensional <see cref="System.Array"/> starting at the specified destination <see cref="System.Array"/> index.
		/// </summary>
		/// <param name="array">The single-dimensional <see cref="System.Array"/> that is the destination of the items copied from the collection.</param>
		/// <param name="index">A 32-bit integer that represents the index in the <b>Array</b> at which copying begins.</param>
		public override void CopyTo( System.Array array, int index )
		{
			this.VerifyCollectionIsUpToDate();
			base.CopyTo( array, index );
		}

		/// <summary>
		/// Allocates a new array of Appointment instances.
		/// </summary>
		/// <returns>A new Appointment array.</returns>
		/// <remarks>
		/// <p class="body">When overridden by a derived class, the contents of the resulting array should derive from <see cref="SubObjectBase"/>.</p>
		/// </remarks>
		protected override object[] CreateArray()
		{
			// Sized by the refreshed count so the array matches the list after the update.
			return new Appointment[ this.Count ];
		}

		/// <summary>
		/// Gets the contents of the collection. Setting the contents is not supported.
		/// </summary>
		public override object[] All
		{
			get
			{
				this.VerifyCollectionIsUpToDate();
				return base.All;
			}
			set
			{
				// The subset is read-only and only mirrors the appointments collection, so its
				// contents can't be replaced.
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of the specified object in the collection.
		/// </summary>
		/// <param name="obj">A <see cref="SubObjectBase"/> instance in the collection to locate.</param>
		/// <returns>The zero-based index of the first occurrence of the specified object in the collection. If item is not found in the collection, -1 is returned.</returns>
		public override int IndexOf( object obj )
		{
			this.VerifyCollectionIsUpToDate();
			// Searches the refreshed list directly; -1 means not found.
			return ( (IList)this.List ).IndexOf( obj );
		}

		/// <summary>
		/// Copies all of the collection items to the specified <see cref="AppointmentsSubsetCollection"/> array starting at the specified zero-based index in the array.
		/// </summary>
		/// <param name="array">Strongly typed array of <see cref="Appointment"/> instances that is the destination of the items copied from the collection.</param>
		/// <param name="index">Zero based index at which copying begins.</param>
		public void CopyTo( Appointment[] array, int index )
		{
			this.CopyTo( (System.Array)array, index );
		}


		#endregion
	}

	/// <summary>
	/// A strongly typed enumerator of read only subsets of the appointments.
	/// </summary>
	public class AppointmentSubsetEnumerator : DisposableObjectEnumeratorBase
	{
		internal AppointmentSubsetEnumerator( AppointmentsSubsetCollection AppointmentsSubset )
			: base( AppointmentsSubset ) { }

		/// <summary>
		/// Returns the current item in the collection that the enumerator is on.
		/// </summary>
		public Appointment Current
		{ 
			get
			{
				return (Appointment)base.Current; 
			}
		}
	}


}
