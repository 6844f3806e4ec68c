#region Using directives

using System;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win.UltraWinDataBinding;

#endregion // Using directives


namespace Infragistics.Win.UltraWinSchedule
{
    #region NotesDataBinding class
    /// <summary>
    /// Class used by UltraCalendarInfo which sets up the mapping between an
    /// object (or list), and a collection of UltraCalendarInfo notes.
    /// </summary>
	[TypeConverter( typeof( ExpandableObjectConverter ) )]
	public class NotesDataBinding : DataBindingsBase
	{
		
        private string dateTimeFormatString = null;
		private IFormatProvider dateTimeFormatInfo = null;
        private NotesAdapter notesAdapter = null;

		private DateSerializationMode allPropertiesMemberSerializationMode = DateSerializationMode.SerializeDatesAsUniversalTime;
        private DateSerializationMode dateMembersSerializationMode = DateSerializationMode.SerializeDatesAsLocalTime;

        /// <summary>
        /// The slot count passed to the base is the number of NotesDataBindingPropertyId names
        /// minus 4, so only the first entries of that enum get a PropertyNames slot;
        /// GetPropertyName and SetPropertyName index PropertyNames by the enum value, so every
        /// property id used here must fall inside that count.
        /// </summary>
        internal NotesDataBinding( UltraCalendarInfo ownerCalendarInfo )
            : base( ownerCalendarInfo, Enum.GetNames( typeof( NotesDataBindingPropertyId ) ).Length - 4 )
        {
            // The adapter wraps the owner's Notes collection directly, so OwnerCalendarInfo must
            // already be set by the base constructor before this line runs.
            this.notesAdapter = new NotesAdapter(this.OwnerCalendarInfo.Notes);
        }
       
		internal override DataBoundItemsBase ItemList
        {
            get { return this.notesAdapter; }
        }

		
		#region ItemPropertyDescriptorCreator

		/// <summary>
		/// Every request for a per-item property descriptor throws, so these bindings only work
		/// through the member names kept in PropertyNames.
		/// </summary>
		protected override System.ComponentModel.PropertyDescriptor ItemPropertyDescriptorCreator(Type type, string name)
		{
			throw new Exception(SR.GetString("LE_AppointmentsDataBinding_CannotBind"));
		}

		#endregion ItemPropertyDescriptorCreator
		
		#region DataBoundItemCreator

		/// <summary>
		/// isValidItem is whatever DirtyItem(true) returns after the first full read from
		/// listObject; the note is returned even when that is false, and the caller decides what to
		/// do with it.
		/// </summary>
		internal override IDataBoundItem DataBoundItemCreator(int listIndex, object listObject, out bool isValidItem)
		{
			Note note = new Note(this.OwnerCalendarInfo, listIndex, listObject );
			isValidItem = ((IDataBoundItem)note).DirtyItem(true);

			// Hook the subobject notification for the note
			//
			note.SubObjectPropChanged += new SubObjectPropChangeEventHandler(note.OnThisObjectChanged);

			return note;
		}

		#endregion // DataBoundItemCreator

		/// <summary>
		/// Converts the specified value to the destination type using
		/// the datetime format string and the format provider.
		/// </summary>
		internal object ConvertDateTimeHelper(object source, Type destinationType)
		{
			// The success flag from the conversion is discarded, so callers cannot tell a failed
			// conversion from a converted value.
			bool succeeded;
			// Parsing uses the invariant culture together with the optional format string and
			// provider; with both left null only the invariant culture applies.
			return DataBindingUtils.DataBindConvert( source, destinationType, 
				System.Globalization.CultureInfo.InvariantCulture, 
				this.dateTimeFormatString, this.dateTimeFormatInfo, out succeeded );
		}

		/// <summary>
		/// Returns information about the binding of a particular property.
		/// </summary>
		/// <param name="currentPropertyId">Property whose binding information
		/// needs to be returned</param>
		/// <returns>Name of the member bound to the specified property</returns>
		private string GetPropertyName( NotesDataBindingPropertyId currentPropertyId )
		{
			return this.PropertyNames[ (int)currentPropertyId ];
		}
        
		/// <summary>
		/// Sets a new binding for a particular property.
		/// </summary>
		/// <param name="name">Binding for the specified property</param>
		/// <param name="currentPropertyId">Property being bound
		/// to a value</param>
		private void SetPropertyName( string name, NotesDataBindingPropertyId currentPropertyId )
		{
			// Strip the member name, retrieve the property name and compare it against
			// the stored property name. We stripped the member since the value returned
			// by the member editor was in the format "Member.Prop" and we only need "Prop". 
			//
			string strippedName = DataBindingUtils.StripMember( name );
			// Comparing the stripped name means setting "Member.Prop" when "Prop" is already
			// stored is a no-op, with no reload and no notification.
			if ( strippedName != this.PropertyNames[ (int)currentPropertyId ] )
			{
				string oldMemberName = this.PropertyNames[ (int)currentPropertyId ];
				// Null and empty both count as "no previous binding"; in that case no item can
				// hold a value read through the old member, so the per-item dirtying below is
				// skipped.
				bool isOldMemberNameSpecified = oldMemberName != null && oldMemberName.Length > 0;

				// Store the retrieved property name into the index which corresponds to the current property
				//
				this.PropertyNames[ (int)currentPropertyId ] = strippedName;
				
				// Update the list and get the new PropertyDescriptor for every note.
				//
                this.InitializePropertyDescriptors();

				if ( isOldMemberNameSpecified && null != this.OwnerCalendarInfo )
				{
					//  Notify each note that they should dirty their property 
					//  values.
					NotesCollection notes = this.OwnerCalendarInfo.Notes;
					// Count is read on every pass; DirtyBoundPropertyValue is expected not to add
					// or remove notes while this loop runs.
					for ( int i = 0 ; i < notes.Count ; i++ )
					{
						Note note = notes[ i ];
						note.DirtyBoundPropertyValue( currentPropertyId );
					}
				}

				// notificationMapping is indexed by the same enum value as PropertyNames, so its
				// entries must stay in the same order as NotesDataBindingPropertyId:
				// AllPropertiesMember, DateMember, DescriptionMember, OwnerKeyMember,
				// DataKeyMember.
				this.NotifyPropChange (notificationMapping[(int)currentPropertyId]);
			}
		}

		#region Public Properties

		/// <summary>
		/// Gets/sets the name of the property on the bound list object to bind
		/// to the Note's AllPropertiesMember property.
		/// </summary>
		/// <remarks>
		/// <p class="body">Initialization of the Note's properties uses the data member 
		/// properties in the following order:
		/// <br /><ul>
		/// <li> Values are retrieved from the members specified in this appointments
		/// data binding object for each of the normal properties (DateMember, 
		/// DescriptionMember, OwnerKeyMember, and DataKeyMember). If no values 
		/// are available they default. </li>
		/// <li> The AllPropertiesMember, if specified, can override the values of
		/// the properties. This may be one object, which exposes the same 
		/// properties, or in the case of a complex type, the values for each
		/// sub-member will need to be supplied as either one combined string,
		/// an array of separate objects, or an array of strings. </li></ul><br />
		/// Note that the AllPropertiesMember can be updated by the Note but this 
		/// will only update the object/string value in the AllPropertiesMember. The
		/// properties of the note are not automatically updated until the appointment
		/// is updated. </p><p class="body">The format of the AllPropertiesMember may be populated in a fashion
		/// similar to the normal data members. If any member is unavailable, it will
		/// use the value from the normal member. If, for example, it can not use a 
		/// property descriptor, but can use a field, it will do so.</p>
		/// <p class="body">If the AllPropertiesMember does not have properties or fields with
		/// the names from the normal properties, the UltraCalendarInfo will attempt to populate the Note by
		/// treating the list object/entire string value as the first value of the members
		/// in the parameter order: DateMember, DescriptionMember, OwnerKeyMember and DataKeyMember.
		/// For example, if the AllPropertiesMember is set to a string "Hello" but there are
		/// no properties/fields named "Hello" on the AllPropertiesMemberObject, the 
		/// UltraCalendarInfo will assume the Hello is the DateMember and set the DateMember to
		/// "Hello" for the specified note. If there are two properties, however, and the
		/// type of the AllPropertiesMemberObject was a date, the UltraCalendarInfo will assume
		/// that the DescriptionMember is a string and initialize the note's DateMember and
		/// DescriptionMember values. The AllPropertiesMemberObject is parsed character by 
		/// character to determine where to break the string into parts so an accurate
		/// description of formats supported is that simple types which are separated by
		/// commas are supported where Date values are encapsulated by # and text is encapsulated
		/// by ". If the first token in a string is not a date or quote, the 
		/// manager populates the date property, if the first is a quote, it populates the
		/// description property and if the first is a token, the value is treated as the
		/// owner key. If the value parsed is not a valid value for a member it will halt and stop assigning
		/// properties.</p>
		/// <p class="body">Example of valid string formats:
		/// <br />&quot;&lt;Simple Date Format String goes here&gt;&quot;, 1, 2
		/// <br />#&lt;Simple Date Format String goes here&gt;#, &quot;Hello World&quot;
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_AllPropertiesMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string AllPropertiesMember
		{
			get
			{
				return this.GetPropertyName( NotesDataBindingPropertyId.AllPropertiesMember );
			}
			set
			{
				this.SetPropertyName( value, NotesDataBindingPropertyId.AllPropertiesMember );
			}
		}
		
		/// <summary>
		/// Gets/sets the name of the property on the bound list object to bind
		/// to the Note's DateMember property. The DateMember
		/// property specifies on what date the Note appears.
		/// </summary>
		/// <remarks>
		/// See the Note's DateMember member for more information on the DateMember
		/// property.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_DateMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string DateMember
		{
			get
			{
				return this.GetPropertyName( NotesDataBindingPropertyId.DateMember );
			}
			set
			{
				this.SetPropertyName( value, NotesDataBindingPropertyId.DateMember );
			}
		}

		/// <summary>
		/// Gets/sets the name of the property on the bound list object to bind
		/// to the Note's DataKeyMember property.
		/// </summary>
		/// <remarks>The DataKeyMember is an object used to associate appointments
		/// by an item in the actual data. For example, this could be used to map
		/// a note to a particular user or job object and would be returned as the
		/// Data property of the Note. If assigned before the Note was added to 
		/// the appointments collection, the datakey of the created 
		/// appointment would be initialized to this value.</remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_DataKeyMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string DataKeyMember
		{
			get
			{
				return this.GetPropertyName( NotesDataBindingPropertyId.DataKeyMember );
			}
			set
			{
				this.SetPropertyName( value, NotesDataBindingPropertyId.DataKeyMember );
			}
		}

		/// <summary>
		/// Gets/sets the name of the property on the bound list object to bind
		/// to the Note's DescriptionMember property.
		/// </summary>
		/// <remarks>
		/// The DescriptionMember is the binding used to get or set the descriptive text 
		/// of the note. See the Note's DescriptionMember member for more information on 
		/// the DescriptionMember property.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_DescriptionMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string DescriptionMember
		{
			get
			{
				return this.GetPropertyName( NotesDataBindingPropertyId.DescriptionMember );
			}
			set
			{
				this.SetPropertyName( value, NotesDataBindingPropertyId.DescriptionMember );
			}
		}

		/// <summary>
		/// Gets/sets the name of the property on the bound list object to bind
		/// to the Note's OwnerKeyMember property.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_OwnerKeyMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string OwnerKeyMember
		{
			get
			{
				return this.GetPropertyName( NotesDataBindingPropertyId.OwnerKeyMember );
			}
			set
			{
				this.SetPropertyName( value, NotesDataBindingPropertyId.OwnerKeyMember );
			}
		}

		/// <summary>
		/// Gets/sets custom formatting string which is used when assiging or
		/// retrieving date time values from a bound data source.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_DateTimeFormatString")]
		[DefaultValue(null)]
		public string DateTimeFormatString
		{
			get
			{
				return this.dateTimeFormatString;
			}
			set
			{
				// Assigning the same string is ignored, so no change notification is raised for
				// it.
				if ( value != this.dateTimeFormatString )
				{
					this.dateTimeFormatString = value;
                    this.NotifyPropChange(PropertyIds.DateTimeFormatString);
				}
			}
		}

		/// <summary>
		/// Returns or sets the IFormatProvider which is used when assiging or
		/// retrieving date time values from a bound data source.
		/// </summary>
		[TypeConverter(typeof(FormatProviderTypeConverter))]			
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_DataBinding_P_FormatProvider")]
		[Editor(typeof(FormatProviderEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public IFormatProvider DateTimeFormatInfo
		{
			get
			{
				return this.dateTimeFormatInfo;
			}
			set
			{
				// Reference comparison: only a different provider instance raises a notification,
				// even if it formats the same way.
				if ( value != this.dateTimeFormatInfo )
				{
					this.dateTimeFormatInfo = value;
                    this.NotifyPropChange(PropertyIds.DateTimeFormatInfo);
				}
			}
		}

		/// <summary>
		/// Returns true if the DateTime Format Info has been set to override
		/// the default. Otherwise returns false.
		/// </summary>
		protected bool ShouldSerializeDateTimeFormatInfo()
		{
			// Only a non-null provider is written by the designer; null is the default that
			// ResetDateTimeFormatInfo restores.
			return null != this.dateTimeFormatInfo;
		}

		/// <summary>
		/// Resets the DateTimeFormatInfo to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateTimeFormatInfo()
		{
			this.DateTimeFormatInfo = null;
		}

		/// <summary>
		/// Gets/sets the strategy for formatting dates before setting them into the 
		/// AllPropertiesMember members.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_AllPropertiesMemberSerializationMode")]
		[DefaultValue( DateSerializationMode.SerializeDatesAsUniversalTime )]
		public DateSerializationMode AllPropertiesMemberSerializationMode
		{
			get{ return this.allPropertiesMemberSerializationMode; }
			set
			{
				this.allPropertiesMemberSerializationMode = value;
				// This raises the AllPropertiesMember id, not a separate id for the mode, and it
				// fires even when the value did not change.
				this.NotifyPropChange( PropertyIds.AllPropertiesMember );
			}
		}

		/// <summary>
		/// Gets/sets the strategy for formatting dates before setting them into the Note members
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("NotesDataBinding_P_DateMembersSerializationMode")]
		[DefaultValue( DateSerializationMode.SerializeDatesAsLocalTime )]
		public DateSerializationMode DateMembersSerializationMode
		{
			get { return this.dateMembersSerializationMode; }
			set
			{
				this.dateMembersSerializationMode = value;
				// Fires on every assignment, including assigning the current value.
				this.NotifyPropChange( PropertyIds.DateMembersSerializationMode );
			}
		}

		#endregion // Public Properties

		/// <summary>
		/// Indicates whether the binding needs to be serialized.
		/// </summary>
		/// <returns>Returns a value indicating whether the binding needs to be serialized</returns>
		public bool ShouldSerialize()
		{
			// Each member check is against null, so a member reset to an empty string by Reset
			// still counts as set; DataKeyMember and DateTimeFormatInfo are not part of this test,
			// and the provider is covered by ShouldSerializeDateTimeFormatInfo.
			return ( null != this.DateMember ||
				null != this.DescriptionMember ||
				null != this.OwnerKeyMember ||
				null != this.AllPropertiesMember ||
				null != this.DateTimeFormatString ||
				this.allPropertiesMemberSerializationMode != DateSerializationMode.SerializeDatesAsUniversalTime ||
				this.dateMembersSerializationMode != DateSerializationMode.SerializeDatesAsLocalTime ||
				base.ShouldSerialize() );
		}

		/// <summary>
		/// Resets the bindings to their defaults.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			// Each assignment goes through the property setter, so each member that changes
			// rebuilds descriptors, may dirty every note, and raises its own notification before
			// base.Reset runs.
			this.AllPropertiesMember = string.Empty;
			this.AllPropertiesMemberSerializationMode = DateSerializationMode.SerializeDatesAsUniversalTime;
			this.DataKeyMember = string.Empty;
			this.DateMembersSerializationMode = DateSerializationMode.SerializeDatesAsLocalTime;
			this.DateTimeFormatInfo = null;
			this.DateTimeFormatString = null;
			this.DescriptionMember = string.Empty;
			this.OwnerKeyMember = string.Empty;

			// The base reset runs last, after all member names here have been cleared.
			base.Reset();
		}


		// Notification Mapping
		private static PropertyIds[] notificationMapping = new PropertyIds[] {
			PropertyIds.AllPropertiesMember,
			PropertyIds.DateMember,	
			PropertyIds.DescriptionMember,
			PropertyIds.OwnerKeyMember,
			PropertyIds.DataKeyMember};

		internal protected override void OnDataSourceRemoved()
		{
			// The owner is read once into a local and checked for null, since the binding may
			// outlive its calendar info.
			UltraCalendarInfo owner = this.OwnerCalendarInfo;
			if (owner != null)
				owner.Notes.ClearHelper(false);
		}

		#region NotesAdapter
		/// <summary>
		/// Exposes the owner's NotesCollection through the DataBoundItemsBase interface the base
		/// class works against; every operation forwards to the collection's helper methods.
		/// </summary>
		private class NotesAdapter : DataBoundItemsBase
		{
			private NotesCollection notes;

			public NotesAdapter(NotesCollection notes)
			{
				this.notes = notes;
			}

			/// <summary>
			/// Dirtying every note is optional, but the collection change and the Note notification
			/// are raised on every call, so listeners refresh even when items were not dirtied.
			/// </summary>
			public override void DirtyList(bool dirtyEveryItem)
			{
				if (dirtyEveryItem)
					this.notes.DirtyAllNotes();

				this.notes.CollectionChanged();

				this.notes.NotifyPropChange(PropertyIds.Note);
			}

			public override void Clear()
			{
				this.notes.ClearHelper(false);
			}

			public override int Add(object value)
			{
				// A value that is not a Note becomes null through the as cast and is passed on as
				// null to AddNoteHelper.
				return this.notes.AddNoteHelper(value as Note);
			}

			public override int Count
			{
				get { return this.notes.Count; }
			}

			public override void RemoveAt(int index)
			{
				// The index is resolved to the note first, then removed by reference; an
				// out-of-range index fails in the indexer.
				this.notes.RemoveHelper(this.notes[index], false);
			}

			public override object this[int index]
			{
				get { return this.notes[index];}
			}

			public override System.Collections.IEnumerator GetEnumerator() { return this.notes.GetEnumerator(); }
		}
		#endregion //NotesAdapter
	}
	#endregion

    #region AppointmentsDataBinding class
    /// <summary>
    /// Class used by UltraCalendarInfo which sets up the mapping between an
    /// object (or list), and a collection of UltraCalendarInfo appointments.
    /// </summary>
    [TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
    public class AppointmentsDataBinding : DataBindingsBase
	{
		
        private string			dateTimeFormatString = null;
		private IFormatProvider dateTimeFormatInfo = null;
        private AppointmentsAdapter appointmentsAdapter = null;

		private DateSerializationMode allPropertiesMemberSerializationMode = DateSerializationMode.SerializeDatesAsUniversalTime;
        private DateSerializationMode dateMembersSerializationMode = DateSerializationMode.SerializeDatesAsLocalTime;

        /// <summary>
        /// The slot count is the number of AppointmentsDataBindingPropertyId names minus 4, so only
        /// the first entries of that enum get a PropertyNames slot; every id passed to
        /// GetPropertyName or SetPropertyName must index inside that count.
        /// </summary>
        internal AppointmentsDataBinding( UltraCalendarInfo ownerCalendarInfo )
			: base( ownerCalendarInfo, Enum.GetNames( typeof( AppointmentsDataBindingPropertyId ) ).Length - 4)
        { 
            // The adapter wraps the owner's Appointments collection directly, so OwnerCalendarInfo
            // must already be set by the base constructor.
            this.appointmentsAdapter = new AppointmentsAdapter(this.OwnerCalendarInfo.Appointments);
        }
       
		internal override DataBoundItemsBase ItemList
        {
            get { return this.appointmentsAdapter; }
        }
		
		#region ItemPropertyDescriptorCreator

		/// <summary>
		/// Every request for a per-item property descriptor throws; binding goes only through the
		/// member names in PropertyNames.
		/// </summary>
		protected override System.ComponentModel.PropertyDescriptor ItemPropertyDescriptorCreator(Type type, string name)
		{
			throw new Exception(SR.GetString("LE_AppointmentsDataBinding_CannotBind"));
		}

		#endregion ItemPropertyDescriptorCreator
		
		#region DataBoundItemCreator

		/// <summary>
		/// isValidItem is the result of the first full read via DirtyItem(true); the appointment is
		/// returned either way. Unlike notes, no sub-object change handler is hooked here.
		/// </summary>
		internal override IDataBoundItem DataBoundItemCreator( int listIndex, object listObject, out bool isValidItem )
		{
            Appointment appointment = new Appointment(this.OwnerCalendarInfo, listIndex, listObject);
            isValidItem = ((IDataBoundItem)appointment).DirtyItem(true);

			return appointment;
		}

		#endregion // DataBoundItemCreator

		/// <summary>
		/// Converts the specified value to the destination type using
		/// the datetime format string and the format provider.
		/// </summary>
		internal object ConvertDateTimeHelper(object source, Type destinationType)
		{
			// The success flag is discarded, so a failed conversion is not reported to the caller.
			bool succeeded;
			return DataBindingUtils.DataBindConvert( source, destinationType, 
				System.Globalization.CultureInfo.InvariantCulture, 
				this.dateTimeFormatString, this.dateTimeFormatInfo, out succeeded );
		}

		/// <summary>
		/// Returns information about the binding of a particular property.
		/// </summary>
		/// <param name="currentPropertyId">Property whose binding information
		/// needs to be returned</param>
		/// <returns>Name of the member bound to the specified property</returns>
		private string GetPropertyName( AppointmentsDataBindingPropertyId currentPropertyId )
		{
			return this.PropertyNames[ (int)currentPropertyId ];
		}
        
		/// <summary>
		/// Sets a new binding for a particular property.
		/// </summary>
		/// <param name="name">Binding for the specified property</param>
		/// <param name="currentPropertyId">Property being bound
		/// to a value</param>
		private void SetPropertyName( string name, AppointmentsDataBindingPropertyId currentPropertyId )
		{
			// Strip the member name, retrieve the property name and compare it against
			// the stored property name. We stripped the member since the value returned
			// by the member editor was in the format "Member.Prop" and we only need "Prop". 
			//
			string strippedName = DataBindingUtils.StripMember( name );
			// Comparing the stripped name means setting "Member.Prop" when "Prop" is already
			// stored changes nothing and raises no notification.
			if ( strippedName != this.PropertyNames[ (int)currentPropertyId ] )
			{
				string oldMemberName = this.PropertyNames[ (int)currentPropertyId ];
				// Null and empty both count as "no previous binding", so the per-appointment
				// dirtying below runs only when a real member is being replaced or cleared.
				bool isOldMemberNameSpecified = oldMemberName != null && oldMemberName.Length > 0;

				// Store the retrieved property name into the index which corresponds to the current property
				//
				this.PropertyNames[ (int)currentPropertyId ] = strippedName;
				
				// Update the list and get the new PropertyDescriptor for every appointment.
                this.InitializePropertyDescriptors();

				if ( isOldMemberNameSpecified && null != this.OwnerCalendarInfo )
				{
					//  Notify each appointment that they should dirty their property 
					//  values.
					AppointmentsCollection appointments = this.OwnerCalendarInfo.Appointments;
					// Count is read on every pass; dirtying a bound value is expected not to add
					// or remove appointments during the loop.
					for ( int i = 0 ; i < appointments.Count ; i++ )
					{
						Appointment appointment = appointments[ i ];
						appointment.DirtyBoundPropertyValue( currentPropertyId );
					}
				}

				// notificationMapping is indexed by the enum value, so its order must match
				// AppointmentsDataBindingPropertyId exactly; inserting an enum member without
				// updating the array sends the wrong notification or indexes past the end.
				this.NotifyPropChange (notificationMapping[(int)currentPropertyId]);
			}
		}

		#region Public Properties
		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's AllDayEvent property.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_AllDayEventMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string AllDayEventMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.AllDayEventMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.AllDayEventMember );
			}
		}
		
		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's AllPropertiesMember property.
		/// </summary>
		/// <remarks>
		/// <p class="body">Initialization of the Appointment's properties uses the data member properties in the following order:<br /><ul>
		/// <li> Values are retrieved from the members specified in this appointments
		/// data binding object for each of the normal properties (StartDateTimeMember, 
		/// EndDateTimeMember, SubjectMember, etc). If no values are available they default.</li>
		/// <li> The AllPropertiesMember, if specified, can override the values of
		/// the properties. This may be one object or in the case of a complex type, 
		/// the values for each sub-member will need to be supplied as either one combined 
		/// string, an array of separate objects, or an array of strings.</li></ul><br />
		/// Note that the AllPropertiesMember can be updated by the Appointment but this 
		/// will only update the object/string value in the AllPropertiesMember. The
		/// properties of the appointment are not automatically updated until the appointment
		/// is updated.</p><p class="body">The format of the AllPropertiesMember may be populated in a fashion
		/// similar to the normal data members. If any member is unavailable, it will
		/// use the value from the normal member. If, for example, it can not use a 
		/// property descriptor, but can use a field, it will do so.</p>
		/// <p class="body">If the AllPropertiesMember does not have properties or fields with
		/// the names from the normal properties, the UltraCalendarInfo will attempt to populate the appointment by
		/// treating the list object/entire string value as the first value of the members
		/// in the parameter order: StartDateTimeMember, EndDateTimeMember, SubjectMember,
		/// DescriptionMember, AllDayEventMember, ReminderEnabledMember, ReminderIntervalMember,
		/// ReminderUnitsMember, OwnerKeyMember, and DataKeyMember. For example, if the AllPropertiesMember 
		/// is set to a string "Hello" but there are no properties/fields named "Hello" on the 
		/// AllPropertiesMemberObject, the UltraCalendarInfo will assume Hello is the StartDateTimeMember 
		/// and set the StartDateTimeMember to "Hello" for the specified appointment. If there are 
		/// two properties, however, and the type of the AllPropertiesMemberObject was a date, the 
		/// UltraCalendarInfo will assume both the start date and the end date are the same and 
		/// will initialize both the StartDateTimeMember and EndDateTimeMember values. The 
		/// AllPropertiesMemberObject is parsed character by character to determine where to break 
		/// the string into parts so an accurate description of formats supported is that simple
		/// types which are separated by commas are supported where Date values are encapsulated 
		/// by # and text is encapsulated by ". If the first token in a string is not a date or 
		/// quote, the manager populates the date property, if the first is a quote, it populates 
		/// the description property and if the first is a token, the value is treated as the owner
		/// key. If the value parsed is not a valid value for a member it will halt and stop assigning
		/// properties.</p>
		/// <p class="body">Example of valid string formats:
		/// <br />&quot;&lt;Simple Date Format String goes here&gt;&quot;, 1, 2
		/// <br />#&lt;Simple Date Format String goes here&gt;#, &quot;Hello World&quot;
		/// </p>
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_AllPropertiesMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string AllPropertiesMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.AllPropertiesMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.AllPropertiesMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's DataKeyMember property.
		/// </summary>
		/// <remarks>The DataKeyMember is an object used to associate appointments
		/// by an item in the actual data. For example, this could be used to map
		/// an appointment to a particular user or job object and would be returned as the
		/// Data property of the appointment. If assigned before the appointment was 
		/// added to the appointments collection, the datakey of the created 
		/// appointment would be initialized to this value.</remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_DataKeyMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string DataKeyMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.DataKeyMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.DataKeyMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's DescriptionMember property.
		/// </summary>
		/// <remarks>
		/// The DescriptionMember is the binding used to get or set the descriptive text 
		/// of the appointment. See the Appointment's DescriptionMember member for more information on 
		/// the DescriptionMember property.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_DescriptionMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string DescriptionMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.DescriptionMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.DescriptionMember );
			}
		}

		/// <summary>
		/// Returns or sets custom formatting string which is used when assiging or
		/// retrieving date time values from a bound data source.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_DateTimeFormatString")]
		[DefaultValue(null)]
		public string DateTimeFormatString
		{
			get
			{
				return this.dateTimeFormatString;
			}
			set
			{
				if ( value != this.dateTimeFormatString )
				{
					this.dateTimeFormatString = value;
                    this.NotifyPropChange(PropertyIds.DateTimeFormatString);
				}
			}
		}

		/// <summary>
		/// Returns or sets name of the property on the bound list object that points to 
		/// the Appointment's end time (and optional date if the start date is not available). 
		/// </summary>
		/// <remarks>
		/// See Appointment's EndDateTimeMember for more information.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_EndDateTimeMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string EndDateTimeMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.EndDateTimeMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.EndDateTimeMember );
			}
		}

		/// <summary>
		/// Returns or sets the IFormatProvider which is used when assiging or
		/// retrieving date time values from a bound data source.
		/// </summary>
		[TypeConverter(typeof(FormatProviderTypeConverter))]			
		[LocalizedCategory("LC_Behavior")]
		[LocalizedDescription("LD_DataBinding_P_FormatProvider")]
		[Editor(typeof(FormatProviderEditor), typeof(System.Drawing.Design.UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public IFormatProvider DateTimeFormatInfo
		{
			get
			{
				return this.dateTimeFormatInfo;
			}
			set
			{
				// Reference comparison: only a different provider instance raises a notification.
				if ( value != this.dateTimeFormatInfo )
				{
					this.dateTimeFormatInfo = value;
                    this.NotifyPropChange(PropertyIds.DateTimeFormatInfo);
				}
			}
		}

		/// <summary>
		/// Returns true if the DateTime Format Info has been set to override
		/// the default. Otherwise returns false.
		/// </summary>
		protected bool ShouldSerializeDateTimeFormatInfo()
		{
			return null != this.dateTimeFormatInfo;
		}

		/// <summary>
		/// Resets the DateTimeFormatInfo to its default value.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public void ResetDateTimeFormatInfo()
		{
			this.DateTimeFormatInfo = null;
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's OriginalStartDateTimeMember.property.
		/// </summary>
		/// <remarks>
		/// See the Appointment's OriginalStartDateTimeMember for more information on the 
		/// OriginalStartDateTimeMember property.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_OriginalStartDateTimeMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string OriginalStartDateTimeMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.OriginalStartDateTimeMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.OriginalStartDateTimeMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's OwnerKeyMember property.
		/// </summary>
		/// <remarks>The OwnerKeyMember is an object used to associate appointments
		/// by owner. An owner may be, for example, a conference room or a particular
		/// person. The OwnerKeyMember is used in conjunction with the owners collection
		/// to manipulate appointments by owner. If assigned before the appointment 
		/// was added to the appointments collection, the ownerkey of the created 
		/// appointment would be initialized to this value.</remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_OwnerKeyMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string OwnerKeyMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.OwnerKeyMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.OwnerKeyMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's RecurrenceIdMember property.
		/// </summary>
		/// <remarks>
		/// Sets the name of the property on the data object that specifies an identifier of 
		/// the recurring appointment to which the associated appointment belongs. The 
		/// recurrenceId is not visibile to the user.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_RecurrenceIdMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string RecurrenceIdMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.RecurrenceIdMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.RecurrenceIdMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's RecurrenceMember property.
		/// </summary>
		/// <remarks>
		/// The recurrenceInfo specifies a repeating pattern of RecurrenceRules that 
		/// describe the recurring appointment.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_RecurrenceMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string RecurrenceMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.RecurrenceMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.RecurrenceMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's ReminderEnabledMember property.
		/// </summary>
		/// <remarks>
		/// Whether any reminder should be displayed for this appointment.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_ReminderEnabledMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string ReminderEnabledMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.ReminderEnabledMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.ReminderEnabledMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's ReminderIntervalMember property.
		/// </summary>
		/// <remarks>
		/// The length of the reminder prior to the appointment start time.  This value should 
		/// be used in conjunction with the Units value that sets the interval to report the 
		/// time in minutes, hours, days, etc. prior to the appointment occuring.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_ReminderIntervalMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string ReminderIntervalMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.ReminderIntervalMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.ReminderIntervalMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's ReminderUnitsMember property.
		/// </summary>
		/// <remarks>
		/// The type of interval used to offset the appointment.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_ReminderUnitsMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string ReminderUnitsMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.ReminderUnitsMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.ReminderUnitsMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's StartDateTimeMember property.
		/// </summary>
		/// <remarks>
		/// The StartDateTimeMember property specifies when the Appointment starts and is one of two 
		/// properties which are required for appointment creation. See the Appointment's DateMember 
		/// member for more information on this property.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_StartDateTimeMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string StartDateTimeMember
		{
			get
			{
				return GetPropertyName( AppointmentsDataBindingPropertyId.StartDateTimeMember );
			}
			set
			{
				SetPropertyName( value, AppointmentsDataBindingPropertyId.StartDateTimeMember );
			}
		}

		/// <summary>
		/// Returns or sets the name of the property on the bound list object to bind
		/// to the Appointment's SubjectMember property.
		/// </summary>
		/// <remarks>
		/// The SubjectMember is the short description for an appointment which is required
		/// for each appointment creation. See the Appointment's DescriptionMember member 
		/// for a longer description of the appointment.
		/// </remarks>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsDataBinding_P_SubjectMember")]
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", "System.Drawing.Design.UITypeEditor, System.Drawing")]
		[DefaultValue(null)]
		public string SubjectMember
		{
			get
			{
				return this.GetPropertyName( AppointmentsDataBindingPropertyId.SubjectMember );
			}
			set
			{
				this.SetPropertyName( value, AppointmentsDataBindingPropertyId.SubjectMember );
			}
		}

		/// <summary>
		/// Gets/sets the strategy for formatting dates before setting them into the 
		/// AllPropertiesMember members.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsAdapter_P_AllPropertiesMemberSerializationMode")]
		[DefaultValue( DateSerializationMode.SerializeDatesAsUniversalTime )]
		public DateSerializationMode AllPropertiesMemberSerializationMode
		{
			get{ return this.allPropertiesMemberSerializationMode; }
			// Unlike the notes binding, changing this mode raises no notification, so loaded
			// appointments are not told to refresh.
			set{ this.allPropertiesMemberSerializationMode = value; }
		}

		/// <summary>
		/// Gets/sets the strategy for formatting dates before setting them into the
		/// Appointment members.
		/// </summary>
		[LocalizedCategory("LC_Data")]
		[LocalizedDescription("LD_AppointmentsAdapter_P_DateMembersSerializationMode")]
		[DefaultValue( DateSerializationMode.SerializeDatesAsLocalTime )]
		public DateSerializationMode DateMembersSerializationMode
		{
			get{ return this.dateMembersSerializationMode; }
			// No notification is raised here, so already loaded appointments keep values read
			// under the old mode until something else refreshes them.
			set{ this.dateMembersSerializationMode = value; }
		}

		#endregion // Public Properties

		/// <summary>
		/// Indicates whether the binding needs to be serialized.
		/// </summary>
		/// <returns>Returns a value indicating whether the binding needs to be serialized</returns>
		public bool ShouldSerialize()
		{
            // Each member check is against null, so a member reset to an empty string by Reset
            // still makes this return true; DateTimeFormatInfo is covered by
            // ShouldSerializeDateTimeFormatInfo instead.
            if (this.StartDateTimeMember != null ||
                this.EndDateTimeMember != null ||
                this.SubjectMember != null ||
                this.DescriptionMember != null ||
                this.AllDayEventMember != null ||
                this.ReminderEnabledMember != null ||
                this.ReminderIntervalMember != null ||
                this.ReminderUnitsMember != null ||
                this.OwnerKeyMember != null ||
                this.DataKeyMember != null ||
                this.RecurrenceMember != null ||
                this.RecurrenceIdMember != null ||
                this.OriginalStartDateTimeMember != null ||
                this.AllPropertiesMember != null ||
                this.DateTimeFormatString != null ||
                this.allPropertiesMemberSerializationMode != DateSerializationMode.SerializeDatesAsUniversalTime ||
                this.dateMembersSerializationMode != DateSerializationMode.SerializeDatesAsLocalTime ||
                base.ShouldSerialize())
            {
                return true;
            }

		    return false;
		}

		/// <summary>
		/// Resets the bindings to their defaults.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public override void Reset()
		{
			// Each setter runs the full change path, so a reset with many bound members rebuilds
			// descriptors and dirties every appointment once per changed member.
			this.AllPropertiesMember = string.Empty;
			this.AllPropertiesMemberSerializationMode = DateSerializationMode.SerializeDatesAsUniversalTime;
			this.DataKeyMember = string.Empty;
			this.DateMembersSerializationMode = DateSerializationMode.SerializeDatesAsLocalTime;
			this.DateTimeFormatInfo = null;
			this.DateTimeFormatString = null;
			this.DescriptionMember = string.Empty;
			this.EndDateTimeMember = string.Empty;

			this.OriginalStartDateTimeMember = string.Empty;
			this.OwnerKeyMember = string.Empty;
			this.RecurrenceIdMember = string.Empty;
			this.RecurrenceMember = string.Empty;
			this.ReminderEnabledMember = string.Empty;
			this.ReminderIntervalMember = string.Empty;
			this.ReminderUnitsMember = string.Empty;
			this.StartDateTimeMember = string.Empty;
			this.SubjectMember = string.Empty;

			// The base reset runs after every member name on this class has been cleared.
			base.Reset();
		}


        // Notification Mapping
        private static PropertyIds[] notificationMapping = new PropertyIds[] {
            PropertyIds.StartDateTimeMember,
            PropertyIds.EndDateTimeMember,
            PropertyIds.SubjectMember,
            PropertyIds.DescriptionMember,
            PropertyIds.AllDayEventMember,
            PropertyIds.ReminderEnabledMember,
            PropertyIds.ReminderIntervalMember,
            PropertyIds.ReminderUnitsMember,
            PropertyIds.OwnerKeyMember,
            PropertyIds.DataKeyMember,
            PropertyIds.RecurrenceMember,
            PropertyIds.RecurrenceIdMember,
            PropertyIds.OriginalStartDateTimeMember,
            PropertyIds.AllPropertiesMember };

		internal protected override void OnDataSourceRemoved()
		{
			UltraCalendarInfo owner = this.OwnerCalendarInfo;
			if (owner != null)
				owner.Appointments.ClearHelper(false);
		}

		#region AppointmentsAdapter
		/// <summary>
		/// Exposes the owner's AppointmentsCollection through DataBoundItemsBase; each operation
		/// forwards to the collection's helper methods.
		/// </summary>
		private class AppointmentsAdapter : DataBoundItemsBase
		{
			private AppointmentsCollection appointments;

			public AppointmentsAdapter(AppointmentsCollection appointments)
			{
				this.appointments = appointments;
			}

			#region Base Overrides
			/// <summary>
			/// Dirtying every appointment is optional, but the version number is bumped and the
			/// Appointment notification is raised on every call, so cached views see the change.
			/// </summary>
			public override void DirtyList(bool dirtyEveryItem)
			{
				if (dirtyEveryItem)
					this.appointments.DirtyAllAppointments(false);

				this.appointments.BumpVersionNumber();

				this.appointments.NotifyPropChange(PropertyIds.Appointment);
			}

			public override void Clear()
			{
				this.appointments.ClearHelper(false);
			}

			public override int Add(object value)
			{
				// A value that is not an Appointment becomes null through the as cast before it
				// reaches AddAppointmentHelper.
				return this.appointments.AddAppointmentHelper(value as Appointment, false);
			}

			public override int Count
			{
				get { return this.appointments.Count; }
			}

			public override void RemoveAt(int index)
			{
				// The index is resolved to the appointment first and removed by reference; an
				// out-of-range index fails in the indexer.
				this.appointments.RemoveHelper(this.appointments[index], false);
			}

			public override object this[int index]
			{
				get { return this.appointments[index];}
			}

			public override System.Collections.IEnumerator GetEnumerator() { return this.appointments.GetEnumerator(); }
			#endregion //Base overrides
		}
		#endregion //AppointmentsAdapter
	} 
    #endregion
}
