/*
 * Provides a month-view schedule control's activity handling: it computes visible days and times,
 * deletes the selected appointments and notes, opens appointment dialogs or creates new
 * appointments for the selected days, and drives in-place editing of appointment subjects and note
 * descriptions through an embeddable editor. Editing is tracked by two fields:
 * activityEnteringEditMode holds the activity between the owner's before-enter callback and the
 * editor's BeforeEnterEditMode event, and editModeActivity holds it until AfterExitEditMode clears
 * it. EditActivity finds the activity's UI element and calls EnterEditModeOnActivity, which asks
 * the editor to enter edit mode. The editor then raises events that this control hooks and unhooks
 * around each edit. The click-to-add fields track an appointment created by clicking a day, so
 * that ExitEditMode can remove it if it was never changed or the changes were not applied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Security.Permissions;
using System.Windows.Forms;

using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;
using Infragistics.Win.UltraWinSpellChecker;


namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// UltraMonthViewSingleBase
	/// </summary>
    public abstract partial class UltraMonthViewSingleBase : UltraScheduleControlBase, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner
	{
        #region IsKeymapped abstract 

        /// <summary>
        /// Implemented by derived controls; the IEmbeddableEditorOwner.IsKeyMapped implementation
        /// forwards to this, so the embedded editor can ask whether a key is claimed by the
        /// control's key mappings.
        /// </summary>
        protected internal abstract bool IsKeyMapped(Keys keyData);
        #endregion // IsKeymapped abstract 

        #region Editor Buttons And Click To Add Indicator

        #region ShowEditorButtons Property

        /// <summary>
        /// Resets the ShowEditorButtons property to its default value
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ResetShowEditorButtons()
        {
            // Sets the property rather than the field, so any change handling in the setter runs
            // as well.
            this.ShowEditorButtons = defaultShowEditorButtons;
        }

        /// <summary>
        /// Returns whether the ShowEditorButtons property should be serialized.
        /// </summary>
        protected bool ShouldSerializeShowEditorButtons()
        {
            // Compares the backing field with the default, so only a non-default value is written
            // by the designer.
            return showEditorButtons != defaultShowEditorButtons;
        }
        #endregion // ShowEditorButtons Property

        #region ShowClickToAddIndicator

        /// <summary>
		/// Gets or sets whether the editing indicators should show.
		/// </summary>
		[LocalizedCategory( "LC_Behavior" )]
		[LocalizedDescription( "UltraMonthViewSingleBase_P_ShowClickToAddIndicator" )]
		public DefaultableBoolean ShowClickToAddIndicator
		{
			get
			{
				return this.showClickToAddIndicators;
			}
			set
			{
				// The change notification is raised only when the value really changes; assigning
				// the current value again does nothing.
				if ( value != this.showClickToAddIndicators )
				{
					this.showClickToAddIndicators = value;
					this.NotifyPropChange( PropertyIds.ShowClickToAddIndicator );
				}
			}
		}

		/// <summary>
		/// Determines whether the ShowClickToAddIndicator property needs to be serialized.
		/// </summary>
		/// <returns>True if ShowClickToAddIndicator has been modified.</returns>
		protected bool ShouldSerializeShowClickToAddIndicator( ) 
		{
			// Default is the unset state, so True or False are serialized but Default is not.
			return DefaultableBoolean.Default != this.ShowClickToAddIndicator;
		}

		/// <summary>
		/// Resets the ShowClickToAddIndicator property.
		/// </summary>
		[EditorBrowsable( EditorBrowsableState.Never )]
		public void ResetShowClickToAddIndicator( ) 
		{
			this.ShowClickToAddIndicator = DefaultableBoolean.Default;
		}

		/// <summary>
		/// Determines whether the click to add indicator should be displayed.
		/// </summary>
		[DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden )]
		[Browsable( false )]
		public bool ShowClickToAddIndicatorResolved
		{
			get
			{
				// An explicit True or False wins; Default means the indicator shows only when the
				// resolved view style is Office2007.
				switch ( this.ShowClickToAddIndicator )
				{
					case DefaultableBoolean.True:
						return true;
					case DefaultableBoolean.False:
						return false;
					default:
						return this.ViewStyleResolved == ViewStyle.Office2007;
				}
			}
		}
		#endregion // ShowClickToAddIndicator

		#endregion // Editor Buttons And Click To Add Indicator

		#region Misc

        /// <summary>
        /// Delegates to the appearance helper instead of casting, because the enum values of
        /// ContentAlignment do not match a simple combination of HAlign and VAlign.
        /// </summary>
        internal System.Drawing.ContentAlignment ConvertHAlignVAlignToContentAlignment(HAlign hAlign,
            VAlign vAlign)
        {
			// ContentAlignment values do not correspond directly to HAlign and VAlign. Use the
			// AppearanceData.ContentAlignmentFromHVAlign method which does the conversion correctly.
			//
			return AppearanceData.ContentAlignmentFromHVAlign( hAlign, vAlign );
		}


		internal bool IsInDesignMode( )
		{
			return base.DesignMode;
		}


		/// <summary>
		/// Both sides go through RemoveTime, so only the calendar dates are compared; for example
		/// 10:00 and 18:30 on the active day both count as active.
		/// </summary>
		internal bool IsDayActive( DateTime date )
		{
			if ( this.RemoveTime( this.CalendarInfo.ActiveDay.Date ) == this.RemoveTime( date ) )
				return true;
			else
				return false;
		}

		protected virtual void DirtyControlChildElements( bool invalidate )
		{
		}

		protected virtual void InitializeScrollbar( )
		{
		}

		internal DateTime RemoveTime( DateTime date )
		{
			return UltraCalendarInfo.RemoveTime( date );
		}


		/// <summary>
		/// Uses the calendar info's week calculation rather than a culture calendar, so week
		/// numbering follows the CalendarInfo settings.
		/// </summary>
		internal int GetWeekNumberFromDateTime( DateTime date )
		{
			return this.CalendarInfo.GetWeek( date ).WeekNumber;			
		}

        /// <summary>
        /// Gets a textual representation of the specified <see cref="DateTime"/>.
        /// </summary>
		internal string GetTimeWithAMPMDesignator( DateTime date, bool lowerCase )
		{
			// The designators come from the current culture, so the suffix differs by culture; an
			// empty designator just leaves the time without a suffix.
			string am = DateTimeFormatInfo.CurrentInfo.AMDesignator;
			string pm = DateTimeFormatInfo.CurrentInfo.PMDesignator;
			string returnValue = "";

			if (lowerCase)
			{
				am = am.ToLower(CultureInfo.CurrentCulture);
				pm = pm.ToLower(CultureInfo.CurrentCulture);
			}
			else
			{
				am = am.ToUpper(CultureInfo.CurrentCulture);
				pm = pm.ToUpper(CultureInfo.CurrentCulture);
			}

			// TIME IN 12 HOUR CLOCK
			if (date.Hour < 12)
			{
				returnValue = date.ToString("h:mm") + am;
			}
			else
			{
				returnValue = date.ToString("h:mm") + pm;
			}

			return returnValue;
		}

		/// <summary>
		/// Steps forward one weekday at a time, wrapping from Saturday back to Sunday, until
		/// IsDayOfWeekVisible accepts a day, and returns the date moved by that many days.
		/// </summary>
		internal DateTime GetNextVisibleDay( DateTime date )
		{
			DayOfWeek day = this.CalendarInfo.DaysOfWeek[ (DayOfWeekEnum) date.DayOfWeek ];
				
			if ( day == null )
				return new DateTime( 0, 0, 0 );

			DayOfWeekEnum week = day.DayOfTheWeek;

			int count;
			// count is kept outside the loop because the step at which the loop breaks is the
			// number of days to add; if Saturday and Sunday are hidden, Friday gives Saturday (1),
			// Sunday (2), Monday (3), so the result is Friday plus 3 days.
			for ( count = 1; count <= 7; count++ )
			{

				if ( week == DayOfWeekEnum.Saturday )
					week = DayOfWeekEnum.Sunday;
				else
					week = ( DayOfWeekEnum ) ( ( int ) week +1 );

				day = this.CalendarInfo.DaysOfWeek[ week ];

				if ( this.IsDayOfWeekVisible( day ) )
					break;
			}
			
			return date.AddDays( count );		
		}

		/// <summary>
		/// Mirror of GetNextVisibleDay: it walks backward through the weekdays and subtracts the
		/// number of steps taken.
		/// </summary>
		internal DateTime GetPreviousVisibleDay( DateTime date )
		{
			DayOfWeek day = this.CalendarInfo.DaysOfWeek[ (DayOfWeekEnum) date.DayOfWeek ];
				
			if ( day == null )
				return new DateTime( 0, 0, 0 );

			DayOfWeekEnum week = day.DayOfTheWeek;

			int count;
			for ( count = 1; count <= 7; count++ )
			{

				// Wraps from the zero enum value back to Saturday, the reverse of the
				// Saturday-to-Sunday wrap used when moving forward.
				if ( week == 0 )
					week = DayOfWeekEnum.Saturday;
				else
					week = ( DayOfWeekEnum ) ( ( int ) week -1 );

				day = this.CalendarInfo.DaysOfWeek[ week ];

				if ( this.IsDayOfWeekVisible( day ) )
					break;
			}
			
			return date.Subtract( TimeSpan.FromDays( count ) );					
		}

		/// <summary>
		/// Counts the days in CalendarInfo.DaysOfWeek that pass IsDayOfWeekVisible, so the result
		/// depends on that collection and ranges from 0 up to its size.
		/// </summary>
		internal int GetNumberOfVisibleDays( )
		{
			int visible = 0;

			foreach ( DayOfWeek day in this.CalendarInfo.DaysOfWeek )
			{
				if ( this.IsDayOfWeekVisible( day ) )
					visible = visible + 1;
			}

			return visible;
		}


		internal bool AreBothWeekendDaysVisible( )
		{
			if ( this.IsDayOfWeekVisible( DayOfWeekEnum.Saturday ) &&
				this.IsDayOfWeekVisible( DayOfWeekEnum.Sunday ) )
				return true;
			else 
				return false;
		}

		/// <summary>
		/// The single-argument overload enforces the UI rules, so it edits only the activity that
		/// last got a mouse down when the Office 2007 look applies.
		/// </summary>
		internal void EditActivity( Infragistics.Shared.ISelectableItem item )
		{
			this.EditActivity( item, true );
		}

        /// <summary>
        /// The dialog opens only when AutoAppointmentDialog is enabled; a null appointment is
        /// ignored.
        /// </summary>
        private void DoAppointmentDoubleClick(Appointment appointment)
        { 
			if ( this.AutoAppointmentDialog && appointment != null )
				this.CalendarInfo.DisplayAppointmentDialog( appointment );
        }
		
		/// <summary>
		/// Locates the on-screen element for an appointment or note and hands its embedded editor
		/// element to EnterEditModeOnActivity; days are ignored because they have no editable text.
		/// </summary>
		internal void EditActivity( Infragistics.Shared.ISelectableItem item, bool enforceUIRules )
		{
			if ( item is Day )
				return;

			// Only go ahead and initiate the edit mode if the item being edited was the last 
			// one to have gotten a mouse down when the Office 2007 look is in effect.
			//
			// ----------------------------------------------------------------------------------------
			if ( enforceUIRules && ViewStyle.Office2007 == this.ViewStyleResolved && ! object.ReferenceEquals( item, this.LastSelectedActivityToReceiveMouseDown ) )
				return;
			// ---------------------------------------------------------------------------------------- 

			Appointment appointment = item as Appointment;
			Note note = item as Note;

			UIElement editedActivityElement = null;
			EmbeddableUIElementBase editorElement = null;
			IEditableActivity activity = null;

			// Goes through EditorInfoProvider rather than this, so edit-mode state is read from
			// whichever owner the provider supplies.
			IEmbeddableEditorOwner iede = this.EditorInfoProvider;

			if ( iede.IsInEditMode )
			{
				// Any current edit is ended with changes applied before a new one starts; if the
				// exit is cancelled and edit mode stays on, the new edit is dropped instead of
				// running two at once.
				iede.ExitEditMode( false, true );

				if ( iede.IsInEditMode )
					return;
			}

			if ( appointment != null )
			{
				// A multi-day element is tried first, then a single-day element, because one
				// appointment can be drawn by either kind of element.
				editedActivityElement = this.ControlUIElement.GetDescendant( typeof(MultiDayAppointmentUIElement), appointment );

				if ( editedActivityElement == null )
					editedActivityElement = this.ControlUIElement.GetDescendant( typeof(SingleDayAppointmentUIElement), appointment );

				if ( editedActivityElement != null )
				{
					// Without an embedded editor element inside the activity element there is
					// nothing to edit, so the method quits; activity is only set once both
					// elements were found.
					editorElement = editedActivityElement.GetDescendant( typeof(EmbeddableUIElementBase) ) as EmbeddableUIElementBase;
					if ( editorElement == null )
						return;
					activity = appointment;
				}
			}
			else if ( note != null )
			{
				editedActivityElement = this.ControlUIElement.GetDescendant( typeof(NoteUIElement), note );

				if ( editedActivityElement != null )
				{
					editorElement = editedActivityElement.GetDescendant( typeof(EmbeddableUIElementBase) ) as EmbeddableUIElementBase;
					if ( editorElement == null )
						return;
					activity = note;
				}
			}


			// Skips the call if this activity is already being edited by this control, so repeated
			// clicks do not restart the edit.
			if ( activity != null && ! this.EditorInfoProvider.IsActivityInEditMode( activity ) )
				this.EditorInfoProvider.EnterEditModeOnActivity( activity, editorElement );
		}


		/// <summary>
		/// Deletes every unlocked selected appointment and note after raising
		/// BeforeActivitiesDeleted and, if asked, getting a Yes from a confirmation box; locked
		/// items are left in place.
		/// </summary>
		internal void RemoveSelectedActivities( )
		{
			if ( this.CalendarInfo.SelectedAppointments.Count == 0
				&& this.CalendarInfo.SelectedNotes.Count == 0 )
				return;

			// The selections are copied into arrays first so the deletion loops work on a fixed
			// snapshot while items are removed from the calendar.
			Appointment [] appointments = new Appointment[ this.CalendarInfo.SelectedAppointments.Count ];
			this.CalendarInfo.SelectedAppointments.CopyTo( appointments, 0 );

			Note [] notes = new Note[ this.CalendarInfo.SelectedNotes.Count ];
			this.CalendarInfo.SelectedNotes.CopyTo( notes, 0 );

			// Counts the unlocked items; for example three selected appointments with one locked
			// gives 2, and the deletion goes ahead, while all-locked selections return with no
			// event and no prompt.
			int removableCount = 0;

			for ( int i = 0; i < appointments.Length; i++ )
			{				
				if ( ! appointments[i].LockedResolved )
					removableCount++;
			}

			for ( int j = 0; j < notes.Length; j++ )
			{
				if ( ! notes[j].LockedResolved )
					removableCount++;
			}

			if ( removableCount == 0 )
				return;

			BeforeActivitiesDeletedEventArgs e = new BeforeActivitiesDeletedEventArgs( this );

			// Only when no notes are selected: if every selected appointment belongs to a
			// recurrence, the generic prompt is switched off, as the comment below explains.
			if ( this.CalendarInfo.SelectedNotes.Count == 0 )
			{
				bool allRecurring = true;

				for ( int i = 0; allRecurring && i < appointments.Length; i++ )
				{
					if ( null == appointments[i].RecurringAppointmentRoot )
					{
						allRecurring = false;
						break;
					}
				}
			
                // IF ALL SELECTED APPOINTMENTS ARE RECURRING THEN DON'T DISPLAY PROMPT MESSAGE
                // BECAUSE WE ARE ALREADY DISPLAYING ONE.
                //
				if ( allRecurring )
					e.DisplayPromptMsg = false;
			}
					  
			// Handlers can cancel the deletion or change DisplayPromptMsg before the prompt is
			// shown.
			this.OnBeforeActivitiesDeleted( e );

			if ( e.Cancel ) 
				return;  			
            
            // DISPLAY PROMPT MESSAGE
            // 
			if ( e.DisplayPromptMsg )
			{
				String promptMessage = SR.GetString("LDR_UltraMonthViewSingle_DeleteActivitiesMsg");
				String caption = SR.GetString("LDR_UltraMonthViewSingle_DeleteActivitiesCaption");
				NativeWindowMethods.Beep();
				// The default button is No (Button2), so pressing Enter at the prompt keeps the
				// items; any answer other than Yes stops the deletion.
				DialogResult selection = MessageBox.Show( promptMessage, caption,
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2 );         
				
				if ( selection != DialogResult.Yes )
					return;
			}

			for ( int appIndex = 0; appIndex < appointments.Length; appIndex++ )
			{
				Appointment appointment = appointments[appIndex];
				if ( ! appointment.LockedResolved )
				{
					// If the pivot item is being deleted it is moved to the active day, so it does
					// not keep pointing at a removed appointment.
					if (  object.ReferenceEquals( this.pivotItem, appointment ) )
						this.pivotItem = this.CalendarInfo.ActiveDay;

					// Occurrences whose root has a Recurrence go through
					// DeleteRecurringAppointment; everything else is removed directly from the
					// Appointments collection.
					if ( null != appointment.RecurringAppointmentRoot && null != appointment.RecurringAppointmentRoot.Recurrence )
						this.CalendarInfo.DeleteRecurringAppointment( appointment );
					else					
						this.CalendarInfo.Appointments.Remove( appointment );
				}
			}

            for ( int noteIndex = 0; noteIndex < notes.Length; noteIndex++ )
            {
				Note note = notes[noteIndex];
                if ( ! note.LockedResolved )
                {
					if (  object.ReferenceEquals( this.pivotItem, note ) )
						this.pivotItem = this.CalendarInfo.ActiveDay;

                    this.CalendarInfo.Notes.Remove(notes[noteIndex]);
                }
            }
			
			// Raised after the removal loops, once per call, no matter how many items were
			// deleted.
			this.OnAfterActivitiesDeleted( new EventArgs( ) );
		}



		/// <summary>
		/// For each of the six font flags that is requested and not yet set in appData, resolves
		/// only that flag from the control's appearance and clears it from requestedProps, so later
		/// resolution steps do not set it again.
		/// </summary>
		internal void ResolveRemainingFontSettings( ref AppearanceData appData, 
            ref AppearancePropFlags requestedProps )
		{
			if ( ( requestedProps & AppearancePropFlags.FontName ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.FontName) )
			{
				AppearancePropFlags flag = AppearancePropFlags.FontName;
				// A separate flag variable is passed by reference so ResolveControlAppearance
				// resolves this one font property and does not change the caller's full request
				// mask.
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps = requestedProps & ~AppearancePropFlags.FontName;
			}

			if ( ( requestedProps & AppearancePropFlags.FontSize ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.FontSize) )
			{
				AppearancePropFlags flag = AppearancePropFlags.FontSize;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps = requestedProps & ~AppearancePropFlags.FontSize;
			}

			if ( ( requestedProps & AppearancePropFlags.FontBold ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.FontBold) )
			{
				AppearancePropFlags flag = AppearancePropFlags.FontBold;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps = requestedProps & ~AppearancePropFlags.FontBold;
			}
			
			if ( ( requestedProps & AppearancePropFlags.FontItalic ) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.FontItalic ) )
			{
				AppearancePropFlags flag = AppearancePropFlags.FontItalic;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps = requestedProps & ~AppearancePropFlags.FontItalic;
			}

			if ( ( requestedProps & AppearancePropFlags.FontStrikeout) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.FontStrikeout) )
			{
				AppearancePropFlags flag = AppearancePropFlags.FontStrikeout;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps = requestedProps & ~AppearancePropFlags.FontStrikeout;
			}

			if ( ( requestedProps & AppearancePropFlags.FontUnderline) != 0 && 
				!appData.HasPropertyBeenSet( AppearancePropFlags.FontUnderline) )
			{
				AppearancePropFlags flag = AppearancePropFlags.FontUnderline;
				this.ResolveControlAppearance( ref appData, ref flag );
				requestedProps = requestedProps & ~AppearancePropFlags.FontUnderline;
			}
		}


		#endregion // Misc

		#region Activity edit related

		

		/// <summary>
		/// Opens the appointment dialog for each selected appointment or, when none are selected,
		/// for each selected date range; it does nothing when the pivot item is anything other than
		/// null, a Day or an Appointment.
		/// </summary>
		internal void DisplayAppointmentDialog( )
		{
			if ( this.pivotItem != null && !(this.pivotItem is Day) && !(this.pivotItem is Appointment))
				return;

			// Any in-place edit is ended with changes applied first, so the dialog works on the
			// committed text.
			if ( this.EditorInfoProvider.IsInEditMode )
				this.EditorInfoProvider.ExitEditMode( false, true );

			if ( this.CalendarInfo.SelectedAppointments.Count > 0 )
			{
				foreach ( Appointment appointment in this.CalendarInfo.SelectedAppointments )
					this.CalendarInfo.DisplayAppointmentDialog( appointment );
			}
			// If no appointments are selected, display the dialog for the selected date ranges.
			//
			else if ( this.SelectedDateRanges.Count > 0 )
			{
				foreach ( DateRange dateRange in this.SelectedDateRanges )
				{
					DateTime startDate = dateRange.StartDate;
					DayOfWeek startDay = this.CalendarInfo.DaysOfWeek[ startDate.DayOfWeek ];
					DateTime endDate = dateRange.EndDate;
					DayOfWeek endDay = this.CalendarInfo.DaysOfWeek[ endDate.DayOfWeek ];

					// Make it for the whole date.
					// 
					startDate = new DateTime( startDate.Year, startDate.Month, startDate.Day,
						startDay.WorkDayStartTime.Hour, startDay.WorkDayStartTime.Minute, startDay.WorkDayStartTime.Second );

					endDate = new DateTime( endDate.Year, endDate.Month, endDate.Day,
						endDay.WorkDayStartTime.Hour, endDay.WorkDayStartTime.Minute, endDay.WorkDayStartTime.Second );

					this.abortEdit = false;

                    // Pass the active owner when appointments are grouped by owner.
                    //
					if ( this.IsAppointmentGroupingInEffect && null != this.ActiveOwner )
					{
						// With grouping by owner in effect and an active owner set, a locked owner
						// gets no dialog for that range, while an unlocked one is passed on so the
						// new appointment is assigned to it.
						if ( ! this.ActiveOwner.Locked )
							this.CalendarInfo.DisplayAppointmentDialog( startDate, endDate.AddMinutes( 30 ), true, this.ActiveOwner );
					}
					else
						this.CalendarInfo.DisplayAppointmentDialog( startDate, endDate.AddMinutes( 30 ), true );
				}
			}
		}


		/// <summary>
		/// Creates an appointment for the most recently added selected date range, selects it,
		/// makes it the pivot item and puts it straight into edit mode.
		/// </summary>
		internal void AddNewAppointmentForSelectedDays( )
		{
			if ( this.SelectedDateRanges.Count <= 0 )
				return;

            DateRange dateRange = this.SelectedDateRanges[this.SelectedDateRanges.Count - 1];
			if ( null == dateRange )
				return;

			DateTime startDate = dateRange.StartDate;
			DayOfWeek startDay = this.CalendarInfo.DaysOfWeek[ startDate.DayOfWeek ];
			DateTime endDate = dateRange.EndDate;
			DayOfWeek endDay = this.CalendarInfo.DaysOfWeek[ endDate.DayOfWeek ];

			// Make it for the whole date.
			// 
			startDate = new DateTime( startDate.Year, startDate.Month, startDate.Day,
				startDay.WorkDayStartTime.Hour, startDay.WorkDayStartTime.Minute, startDay.WorkDayStartTime.Second );

			endDate = new DateTime( endDate.Year, endDate.Month, endDate.Day,
				endDay.WorkDayStartTime.Hour, endDay.WorkDayStartTime.Minute, endDay.WorkDayStartTime.Second );

			// When logical days differ from calendar days, the start is clamped into the logical
			// day of the range's start date, and the end becomes the start plus the range's span
			// in whole days plus 30 minutes, capped at the upper limit of the end date's logical
			// day.
			if ( this.CalendarInfo.IsLogicalDayDifferent )
			{
                // We need to make sure that the dates are on the same logical day.
				DateTime dtRangeLo = startDate.Date;
				DateTime dtRangeHi = startDate.Date;
				this.CalendarInfo.GetLogicalDayExtent(dateRange.StartDate, out dtRangeLo, out dtRangeHi);
				if( startDate < dtRangeLo || startDate > dtRangeHi ) 
					startDate = dtRangeLo;

				// The span is measured on dates only; a single-day range gives zero, so the end is
				// the start plus 30 minutes, for example 8:00 to 8:30.
				TimeSpan ts = dateRange.EndDate.Date - dateRange.StartDate.Date;
				endDate = startDate + ts;
				endDate = endDate.AddMinutes( 30 );
				dtRangeLo = endDate.Date;
				dtRangeHi = endDate.Date;
				this.CalendarInfo.GetLogicalDayExtent(dateRange.EndDate, out dtRangeLo, out dtRangeHi, false);
				if( endDate > dtRangeHi )
					endDate = dtRangeHi;
			}

			Appointment appointment = this.CalendarInfo.Appointments.Add( startDate, endDate, "" );

			// Appointments.Add can return null, in which case nothing is selected or edited.
			if ( appointment == null )
				return;

			appointment.Selected = true;
			this.pivotItem = appointment;
			
			// Force the appointment items to be recreated because there's new elements
			// that make existing items show edit fields.
			//
			this.ControlUIElement.DirtyChildElements( true );
			// Invalidates after dirtying so the rebuilt elements, including the new appointment's
			// editor element that EditActivity looks up next, are repainted.
			this.ControlUIElement.Invalidate( true );

			// UI rules are not enforced, so the new appointment enters edit mode even
			// though it has not received a mouse down.
			this.EditActivity( appointment, false );
		}


		/// <summary>
		/// Clears a day's selection once none of its appointments, holidays or notes is selected; a
		/// null day, or a day with no visible activity, is left as it is.
		/// </summary>
		internal void DeselectDayIfNoSelectedActivities( Day day )
		{
			if ( day == null )
				return;

			if ( !this.CalendarInfo.DoesDateRangeHaveVisibleActivity( day.Date ) )
				return;

			foreach ( Appointment appointment in day.Appointments )
			{
				if ( appointment.Selected )
					return;
			}

			foreach ( Holiday holiday in day.Holidays )
			{
				if ( holiday.Selected )
					return;
			}

			foreach ( Note note in day.Notes )
			{
				if ( note.Selected )
					return;
			}

			day.Selected = false;
		}

		#endregion // Activity edit related			

		#region IEmbeddableEditorOwner Members

		/// <summary>
		/// Chooses the text shown for an activity: the full subject while editing, the subject
		/// alone (with a trailing ";" when there is a location to show) in Office2007, and
		/// otherwise the first lines of subject and location, for example "Lunch" with location
		/// "Cafe" gives "Lunch (Cafe)".
		/// </summary>
		string IEmbeddableEditorOwner.GetActivityText( IEditableActivity activity )
		{
			Appointment appointment = activity as Appointment;
			Note note = activity as Note;

			string text = string.Empty;
			
			if ( appointment != null )
			{
				bool isOffice2007 = ViewStyle.Office2007 == this.ViewStyleResolved;
				// An activity counts as in edit mode during the before-enter step as well, through
				// activityEnteringEditMode, so the editor is given the raw subject from the start.
				bool isEditModeActivity = this.EditorInfoProvider.IsActivityInEditMode( activity ) || 
					object.ReferenceEquals( activity, this.activityEnteringEditMode );

				if ( isEditModeActivity || isOffice2007 )
				{
					text = appointment.Subject;

					// --------------------------------------------------------------
					if ( ! isEditModeActivity )
					{
						string location = appointment.Location;
						bool appendLocation = null != location && location.Length > 0;

						// Don't show the location if we have an appointment editor or editor control.
						//
						if ( null != this.appointmentEditor || null != this.appointmentEditorControl )
							appendLocation = false;

						if ( appendLocation )
							text = string.Format( "{0};", text );
					}
					// --------------------------------------------------------------
				}
				else
				{
					string location = "";

					// Set a string with the appointment location to be used later.
					if (appointment.Location.Length > 0)
						location = " (" + GetFirstLineOfString(appointment.Location) + ")";

					text = GetFirstLineOfString(appointment.Subject) + location;
				}
			}
			else if ( note != null )
			{
				// A note being edited shows its whole description so all lines can be changed;
				// otherwise only the first line is shown.
				if ( this.EditorInfoProvider.IsActivityInEditMode( activity ) )
					text = note.Description;
				else
					text = UltraMonthViewSingleBase.GetFirstLineOfString( note.Description );
			}
			else
			{
				Debug.Fail( "Not possible." );
			}

			return text;
		}


		/// <summary>
		/// Holidays and any other activity types get no editor, so they cannot be edited in place.
		/// </summary>
		EmbeddableEditorBase IEmbeddableEditorOwner.GetEditor( IEditableActivity activity )
		{
			// AppointmentEditorResolved and NoteEditorResolved return NULL if the control 
			// already has an editor control.
			//
			if ( activity is Appointment )
				return this.AppointmentEditorResolved;

			if ( activity is Note )
				return this.NoteEditorResolved;

			return null;
		}


		/// <summary>
		/// Appointments are edited as single-line text; notes and every other type are treated as
		/// multiline.
		/// </summary>
		bool IEmbeddableEditorOwner.IsActivityMultiline( IEditableActivity activity )
		{
			if ( ActivityTypeEnum.Appointment == activity.ActivityType )
				return false;
			else
				return true;

		}


		bool IEmbeddableEditorOwner.IsActivityInEditMode( IEditableActivity activity )
		{
			if ( null == activity )
				return false;

			// Edit mode counts only when this control owns it; an activity being edited in another
			// control returns false here.
			return activity.IsInEditMode && null != activity.EditModeControl && object.ReferenceEquals( activity.EditModeControl, this );
		}


		/// <summary>
		/// Ends the current edit through the activity's editor and then removes the click-to-add
		/// appointment if it was being edited and either the changes were not applied or its text
		/// never changed.
		/// </summary>
		bool IEmbeddableEditorOwner.ExitEditMode( bool forceExit, bool applyChanges )
		{
			bool success = false;

			IEmbeddableEditorOwner owner = this.EditorInfoProvider;

			if ( owner.IsInEditMode )
			{
				// Keep a note of whether we need to discard the newly added click to add appointment.
				//
				bool discardClickToAddAppointment =	
					null != this.clickToAddAppointment && object.ReferenceEquals( this.clickToAddAppointment, this.editModeActivity );

				success = owner.GetEditor( this.editModeActivity ).ExitEditMode( forceExit, applyChanges );

				// If the user just had an empty appointment that was newly added by clicking on
				// a day (click to add indicator) and has not made any modifications or the changes
				// are not applied, discard that appointment.
				//
				if ( discardClickToAddAppointment && ( ! applyChanges || ! this.clickToAddAppointmentModified ) )
				{						
					// This means nothing was changed.
					if ( null != this.clickToAddAppointment )
						this.CalendarInfo.Appointments.Remove( this.clickToAddAppointment );
				}
				// The click-to-add fields are reset on every exit, whether or not the appointment
				// was discarded.
				this.clickToAddAppointment = null;
				this.clickToAddAppointmentModified = false;

				// Refresh the elements after the click to add appointment has left edit mode.
				//
				if ( discardClickToAddAppointment	)
				{
					UIElement controlElement = this.ControlUIElement;
					if ( null != controlElement )
					{
						// The elements are rebuilt only when the click-to-add appointment was the
						// activity being edited, so its elements are rebuilt after any removal.
						controlElement.DirtyChildElements( false );
						controlElement.VerifyChildElements( );
						controlElement.Invalidate( true );
					}
				}
			}

			return success;
		}


		/// <summary>
		/// Enters edit mode on an activity in a fixed order: it returns if this control already
		/// owns the edit or the activity is read-only, ends an edit in another control, ends this
		/// control's own edit, and only then starts the editor.
		/// </summary>
		void IEmbeddableEditorOwner.EnterEditModeOnActivity( IEditableActivity activity, EmbeddableUIElementBase embeddableElement )
		{
			if ( object.ReferenceEquals(  activity.EditModeControl, this ) )
				return;

			if ( activity.IsReadOnly )
				return;

			// If there is an edit mode control and it's not this control, then
			// return.
			//
			// ------------------------------------------------------------------
			if ( activity.EditModeControl != null )
			{
				// Another control owns the edit, so it is asked to end it with changes applied; if
				// that control refuses, the check below stops here instead of letting two controls
				// edit the same activity.
				activity.EditModeControl.EditorInfoProvider.ExitEditMode( false, true );
			}
			if ( activity.EditModeControl != null )
				return;
			// ------------------------------------------------------------------

			// Exit edit mode, if in, before entering edit mode.
			//
			// ------------------------------------------------------------------
			if ( null != this.editModeActivity )
				this.EditorInfoProvider.ExitEditMode( false, true );
			
			// If ending this control's own edit was cancelled, editModeActivity is still set and
			// the new edit is abandoned.
			if ( null != this.editModeActivity )
				return;
			// ------------------------------------------------------------------
            
			this.EditorInfoProvider.GetEditor( activity ).EnterEditMode( embeddableElement );
		}

        
        /// <summary>
        /// Called by editor in order to allow the owner control to resolve the edit-mode appearance.
        /// </summary>
		void IEmbeddableEditorOwner.ResolveEditAppearance( IEditableActivity activity
			, bool isInEditMode, ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			// In edit mode the order is: EditAppearance, then Window back color and ControlText
			// fore color, then left-aligned text, then the calendar look; each step only fills
			// properties still requested, so earlier settings win.
			if ( isInEditMode )
			{
				if ( this.HasEditAppearance )
					this.EditAppearance.MergeData( ref appearance, ref requestedProps );

				// EditModeControl appearance.
				//
				if ( 0 != ( AppearancePropFlags.BackColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				{
					appearance.BackColor = SystemColors.Window;
					requestedProps = requestedProps & ~AppearancePropFlags.BackColor;
				}

				// EditModeControl appearance.
				//
				if ( 0 != ( AppearancePropFlags.ForeColor & requestedProps ) && ! appearance.HasPropertyBeenSet( AppearancePropFlags.ForeColor ) )
				{
					appearance.ForeColor = SystemColors.ControlText;
					requestedProps = requestedProps & ~AppearancePropFlags.ForeColor;
				}

				// Textbox text halign.
				//
				if ( 0 != ( requestedProps & AppearancePropFlags.TextHAlign )
					&& ! appearance.HasPropertyBeenSet( AppearancePropFlags.TextHAlign ) )
				{
					// isInEditMode is always true inside this branch, so the alignment set here is
					// Left.
					appearance.TextHAlign = isInEditMode ? HAlign.Left : HAlign.Center;
					requestedProps = requestedProps & ~AppearancePropFlags.TextHAlign;
				}

				// Resolve activity appearance specifics.
				//
				if ( activity.ActivityType == ActivityTypeEnum.Appointment )
				{
					Appointment appointment = activity as Appointment;

					this.CalendarLook.ResolveAppointmentAppearance( this.ScheduleControlRole, appointment, ref appearance, ref requestedProps, false );
				}
				else if ( activity.ActivityType == ActivityTypeEnum.Note )
				{
					Note note = activity as Note;
					this.CalendarLook.ResolveNoteAppearance( this.ScheduleControlRole, note, ref appearance, ref requestedProps, false );
				}
				else
				{
					Debug.Fail( "EditAppearance not supported on holidays." );
				}
			}
			else
			{
				// Resolve activity appearance specifics.
				// 
				if ( activity.ActivityType == ActivityTypeEnum.Appointment )
				{
					Appointment appointment = activity as Appointment;
					this.ResolveAppointmentAppearance( appointment, ref appearance, ref requestedProps );
				}
				else if ( activity.ActivityType == ActivityTypeEnum.Note )
				{
					Note note = activity as Note;
					this.ResolveNoteAppearance( note, ref appearance, ref requestedProps );
				}
				else
				{
					Debug.Fail( "EditAppearance not supported on holidays." );
				}
			}
		}

		bool IEmbeddableEditorOwner.IsInEditMode
		{
			get
			{
				// editModeActivity is set in Editor_OnBeforeEnterEditMode and cleared in
				// Editor_OnAfterExitEditMode, so this is true between those two events.
				return null != this.editModeActivity;
			}
		}

		bool IEmbeddableEditorOwner.IsKeyMapped( Keys keyData )
		{
			return ( this.IsKeyMapped( keyData ) );
		}


		/// <summary>
		/// Records the activity for Editor_OnBeforeEnterEditMode to pick up and attaches the editor
		/// handlers; returning false for a null editor or activity leaves both untouched.
		/// </summary>
		bool IEmbeddableEditorOwner.OnEditorBeforeEnterEditMode( EmbeddableEditorBase editor, IEditableActivity activity )
		{
			if ( null == editor || null == activity )
				return false;

			this.activityEnteringEditMode = activity;

			// Hook the editor events.
			//
			this.HookEditorEvents( editor, true );
			this.HookEditorEvents( editor, false );

			return true;
		}

        
        /// <summary>
        /// Invokes double-click handling for appointments and notes
        /// </summary>
		void IEmbeddableEditorOwner.OnActivityDoubleClick( IEditableActivity activity )
		{
            // Only appointments react to double-click; notes and holidays do nothing here.
            if (activity.ActivityType == ActivityTypeEnum.Appointment)
                this.DoAppointmentDoubleClick(activity as Appointment);
            
        }

		bool IEmbeddableEditorOwner.WrapActivityText( IEditableActivity activity )
		{
			// Text wraps only for a note being edited; appointments and notes not being edited
			// stay on one line.
			return activity.ActivityType == ActivityTypeEnum.Note && activity.IsInEditMode;
		}

		// Added support for spell checker for notes and appointments on the 
		// UltraMonthViewSingle.
		//
		IUltraSpellChecker IEmbeddableEditorOwner.GetSpellChecker( IEditableActivity activity )
		{
			// Appointments use the subject spell checker and notes the description spell checker,
			// matching the text each one edits.
			if ( ActivityTypeEnum.Appointment == activity.ActivityType )
				return this.CalendarInfo.SpellCheckerForAppointmentSubject;
			else if ( ActivityTypeEnum.Note == activity.ActivityType )
				return this.CalendarInfo.SpellCheckerForActivityDescription;
			else
				return null;
		}

		IEditableActivity IEmbeddableEditorOwner.ActivityInEditMode
		{
			get
			{
				return this.editModeActivity;
			}
		}

		#endregion

		#region Editor Event Handlers

		/// <summary>
		/// The unhook argument reverses the usual sense: true removes the six handlers and false
		/// adds them; a null or disposed editor is skipped.
		/// </summary>
		internal void HookEditorEvents( EmbeddableEditorBase editor, bool unhook )
		{
			if ( null == editor || editor.Disposed )
				return;

			if ( ! unhook )
			{ 
				editor.ValueChanged							+= new EventHandler ( Editor_OnValueChanged );
				editor.BeforeEnterEditMode					+= new CancelEventHandler( Editor_OnBeforeEnterEditMode );
				editor.AfterEnterEditMode					+= new EventHandler( Editor_OnAfterEnterEditMode );
				editor.BeforeExitEditMode					+= new BeforeExitEditModeEventHandler( Editor_OnBeforeExitEditMode );
				editor.AfterExitEditMode					+= new EventHandler( Editor_OnAfterExitEditMode );
				editor.KeyDown								+= new KeyEventHandler( Editor_OnKeyDown );
			}
			else
			{
				editor.ValueChanged							-= new EventHandler ( Editor_OnValueChanged );
				editor.BeforeEnterEditMode					-= new CancelEventHandler( Editor_OnBeforeEnterEditMode );
				editor.AfterEnterEditMode					-= new EventHandler( Editor_OnAfterEnterEditMode );
				editor.BeforeExitEditMode					-= new BeforeExitEditModeEventHandler( Editor_OnBeforeExitEditMode );
				editor.AfterExitEditMode					-= new EventHandler( Editor_OnAfterExitEditMode );
				editor.KeyDown								-= new KeyEventHandler( Editor_OnKeyDown );
			}
		}


		// Keep a note of whether the text in the click to add appointment was modified.
		//
		private void Editor_OnValueChanged( object sender, EventArgs e )
		{
			if ( null != this.clickToAddAppointment && object.ReferenceEquals( this.clickToAddAppointment, this.editModeActivity ) )
				this.clickToAddAppointmentModified = true;
		}


		/// <summary>
		/// Runs when the editor is about to enter edit mode; it raises the control's before-edit
		/// event, lets a handler cancel it, and then moves the activity from
		/// activityEnteringEditMode into editModeActivity and marks this control as its edit owner.
		/// </summary>
		private void Editor_OnBeforeEnterEditMode( object sender, CancelEventArgs e )
		{
			// With no pending activity the edit was not started through this control's owner
			// callback, so nothing is recorded and the edit is not cancelled.
			if ( null == this.activityEnteringEditMode )
				return;

			if ( ! e.Cancel )
			{
				if ( null == this.activityEnteringEditMode )
					{
						e.Cancel = true;
						return;
					}

				EmbeddableEditorBase editor = this.EditorInfoProvider.GetEditor( this.activityEnteringEditMode );
				// The activity is taken from the owner context of the element being edited; if
				// that is not an activity, the edit proceeds without the before-edit event and
				// without setting editModeActivity.
				IEditableActivity activity = editor.ElementBeingEdited.OwnerContext as IEditableActivity;

				if ( null == activity )
				{
					return;
				}

				if ( activity.ActivityType == ActivityTypeEnum.Appointment )
				{
					BeforeAppointmentEditEventArgs evArgs = new BeforeAppointmentEditEventArgs( this, activity as Appointment );
					this.OnBeforeAppointmentEdit( evArgs );
					// A cancelled BeforeAppointmentEdit cancels the editor's entry, so
					// activityEnteringEditMode is left set and no ownership is taken.
					if ( evArgs.Cancel )
					{
						e.Cancel = true;
						return;
					}
				}
                else if (activity.ActivityType == ActivityTypeEnum.Note)
                {
                    BeforeNoteEditEventArgs evArgs = new BeforeNoteEditEventArgs(this, activity as Note);
                    this.OnBeforeNoteEdit(evArgs);
                    if (evArgs.Cancel) {
                        e.Cancel = true;
                        return;
                    }
                }

				// Setting EditModeControl here is what makes IsActivityInEditMode return true and
				// lets EnterEditModeOnActivity in another control detect this edit.
				activity.EditModeControl = this;


				this.editModeActivity = activity;
			
				this.activityEnteringEditMode = null;


				if ( editor.ElementBeingEdited != null )
				{
					// The edited element is rebuilt so that GetActivityText now returns the
					// edit-mode text for it.
					editor.ElementBeingEdited.DirtyChildElements( true );
					editor.ElementBeingEdited.VerifyChildElements( true );
				}
			}
		}


		/// <summary>
		/// Hides any tooltip, places the caret at the start with nothing selected, and lets note
		/// editors accept Return, which matches notes being treated as multiline.
		/// </summary>
		private void Editor_OnAfterEnterEditMode( object sender, EventArgs e )
		{
			if ( null != this.toolTip )
				this.toolTip.Hide( );

			EmbeddableEditorBase editor = this.EditorInfoProvider.GetEditor( this.editModeActivity );

			if ( editor.SupportsSelectableText )
			{
				editor.SelectionStart  = 0;
				editor.SelectionLength = 0;
			}
			EditorWithText textEditor = editor as EditorWithText;
			if ( null != textEditor && ActivityTypeEnum.Note == this.editModeActivity.ActivityType )
				textEditor.AcceptsReturn = true;

			// Child elements are dirtied so the control's other elements are rebuilt for the new
			// edit state.
			if ( null != this.ControlUIElement )
				this.ControlUIElement.DirtyChildElements( true );
		}


		/// <summary>
		/// Commits the edited text only when the exit is not cancelled and changes are applied; the
		/// editor's value is turned into text, and if it is not valid the old subject or
		/// description is kept.
		/// </summary>
		private void Editor_OnBeforeExitEditMode( object sender, BeforeExitEditModeEventArgs e )
		{
			if ( ! e.Cancel && e.ApplyChanges )
			{
                EmbeddableEditorBase editor = this.EditorInfoProvider.GetEditor(this.editModeActivity);
                switch (this.editModeActivity.ActivityType)
                {
                    // Holidays are never given an editor, so there is nothing to commit.
                    case ActivityTypeEnum.Holiday:
                        return;
                    case ActivityTypeEnum.Appointment:
                        Appointment appointment = this.editModeActivity as Appointment;
                        string newText = editor.IsValid
                            ? editor.DataValueToText( editor.Value,
                            editor.ElementBeingEdited.Owner, editor.ElementBeingEdited.OwnerContext )
                            : appointment.Subject;
				
                        // The old text is saved before assigning, so the after-edit event can
                        // report both values.
                        string oldText = appointment.Subject;

                        appointment.Subject = newText;
                        this.OnAfterAppointmentEdit(new AfterAppointmentEditEventArgs(this, appointment, oldText));
                        break;
                    case ActivityTypeEnum.Note:
                        Note note = this.editModeActivity as Note;
                        string newNoteText = editor.IsValid
                            ? editor.DataValueToText( editor.Value,
                            editor.ElementBeingEdited.Owner, editor.ElementBeingEdited.OwnerContext )
                            : note.Description;
				
                        string oldNoteText = note.Description;

                        note.Description = newNoteText;
                        this.OnAfterNoteEdit(new AfterNoteEditEventArgs(this, note, oldNoteText));
                        break;
                }
			}
		}

		/// <summary>
		/// Final step of every edit: it detaches the handlers from the editor of the matching type,
		/// releases the activity's edit owner and clears editModeActivity, which turns IsInEditMode
		/// false.
		/// </summary>
		private void Editor_OnAfterExitEditMode( object sender, EventArgs e )
		{
            // The editor is looked up again by activity type; AppointmentEditorResolved or
            // NoteEditorResolved is assumed to be the editor whose handlers were attached.
            if (this.editModeActivity.ActivityType == ActivityTypeEnum.Appointment)
                this.HookEditorEvents( this.AppointmentEditorResolved, true );
            else if (this.editModeActivity.ActivityType == ActivityTypeEnum.Note)
                this.HookEditorEvents(this.NoteEditorResolved, true);

			this.editModeActivity.EditModeControl = null;

			this.editModeActivity = null;

			// Rebuilds the elements so the activity is drawn with its normal text again.
			if ( this.ControlUIElement != null )
				this.ControlUIElement.DirtyChildElements( true );
		}

		#endregion // Editor Event Handlers
	}
}
