/*
 * Provides the modal form for editing a single appointment, whether it already exists or is being
 * created. The constructor checks its inputs, builds the controls and, at run time, replaces the
 * two date pickers with calendar combos. For an existing appointment it also hooks change and
 * disposal notifications, then fills every control from the appointment. Edits set
 * contentsChanged. Edits to the time fields go through UpdateStartTimeInfo or UpdateEndTimeInfo,
 * which keep appointmentDuration in step and rerun CheckForConflicts to refresh the warning
 * banner. SaveItem builds a detached appointment from the controls, raises the validation event
 * through the owning calendar info, then copies the result into the live appointment (or adds a
 * new one) and applies any pending recurrence edit. Closing asks about unsaved changes and unhooks
 * the handlers. All of this shares the appointment, initialAppointment, appointmentRecurrence and
 * recurrenceDialogResult fields.
 */
#region Using directives

using System;
using System.Globalization;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabs;
using System.Collections;
using System.ComponentModel;
using Infragistics.Shared.Serialization;
using Infragistics.Win.AppStyling.Runtime;
using Infragistics.Win.AppStyling;
using Microsoft.Win32;

#endregion

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The modal dialog used to edit values of an <see cref="Appointment"/>.
	/// </summary>
	public class AppointmentDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Selects the text in the warning banner. Uninitialized is only the starting state:
		/// because Warn returns early when asked for the state it already holds, starting here
		/// makes sure the first real check always lays out the banner.
		/// </summary>
		private enum WarningType
		{
			None,
			PastAppointment,
			AppoinmentConflict,
			Uninitialized,
			AdjacentAppointment,
			AllOccurrencesInPast,
			RecurrenceConflict
		}

		#region Variables and Constants

		/// <summary>
		/// Keys used to find the two tabs of tabDescAction when their captions are replaced with
		/// localized text.
		/// </summary>
		private const string TAB_KEY_ACTION = "Action";
		private const string TAB_KEY_DESCRIPTION = "Description";

		/// <summary>
		/// Tool keys for tbmMain. A key such as Save appears both in the File menu and as a shared
		/// tool, so one assignment through Tools[key].SharedProps reaches every instance. Delete
		/// and DeleteButton are separate keys that tbmMain_ToolClick routes to the same
		/// DeleteAppointment call.
		/// </summary>
		private const string TOOL_KEY_CLOSE = "Close";
		private const string TOOL_KEY_COPY = "Copy";
		private const string TOOL_KEY_CUT = "Cut";
		private const string TOOL_KEY_DELETE = "Delete";
		private const string TOOL_KEY_DELETEBUTTON = "DeleteButton";
		private const string TOOL_KEY_EDIT = "Edit";
		private const string TOOL_KEY_FILE = "File";
		private const string TOOL_KEY_PASTE = "Paste";
		private const string TOOL_KEY_RECURRENCE = "Recurrence";
		private const string TOOL_KEY_REFRESH = "Refresh";
		private const string TOOL_KEY_SAVE = "Save";
		private const string TOOL_KEY_SAVEANDCLOSE = "SaveandClose";
		private const string TOOL_KEY_SELECTALL = "SelectAll";
		private const string TOOL_KEY_UNDO = "Undo";

		/// <summary>
		/// Pixel gap that ShowAndRepositionWarning leaves between the warning panel and
		/// pnlStandard, and again between pnlStandard and the bottom of the client area.
		/// </summary>
		private const int panelBuffer = 4;
		
		System.ComponentModel.IContainer components;
		/// <summary>
		/// calStartTime and calEndTime stay null unless SwapCalendarCombo installed them. Every
		/// reader checks for null and falls back to the matching DateTimePicker.
		/// </summary>
		Infragistics.Win.UltraWinSchedule.UltraCalendarCombo		calStartTime;
		Infragistics.Win.UltraWinSchedule.UltraCalendarCombo		calEndTime;
		System.Windows.Forms.PictureBox							picPastAppointment;
		Infragistics.Win.Misc.UltraLabel							lblStartTime;
		Infragistics.Win.UltraWinEditors.UltraComboEditor		cboReminderTime;
		Infragistics.Win.UltraWinEditors.UltraComboEditor		cboEndTime;
		Infragistics.Win.Misc.UltraLabel							lblLocation;
		Infragistics.Win.UltraWinEditors.UltraCheckEditor		chkReminder;
		Infragistics.Win.UltraWinEditors.UltraComboEditor		cboStartTime;
		Infragistics.Win.UltraWinEditors.UltraCheckEditor		chkAllDayEvent;
		Infragistics.Win.UltraWinEditors.UltraComboEditor		cboLocation;
		Infragistics.Win.Misc.UltraLabel							lblEndTime;
		/// <summary>
		/// The pickers stay referenced after a swap. Even when removed from the form they still
		/// hold the time of day that StartTimeValue and EndTimeValue combine with the calendar
		/// date.
		/// </summary>
		System.Windows.Forms.DateTimePicker						dtpStartTime;
		System.Windows.Forms.DateTimePicker						dtpEndTime;
		Infragistics.Win.Misc.UltraLabel							lblSubject;
		Infragistics.Win.UltraWinEditors.UltraTextEditor			txtSubject;
		System.Windows.Forms.Panel								pnlWarning;
		Infragistics.Win.Misc.UltraLabel						    lblWarning;
		System.Windows.Forms.Panel								pnlStandard;
		
		/// <summary>
		/// The appointment being edited. For a new appointment the constructor sets this to null
		/// after filling the controls, and it stays null until the first successful save adds one.
		/// SaveItem uses that null to choose between creating and updating.
		/// </summary>
		Appointment						appointment					= null;
		/// <summary>
		/// Working copy of the recurrence pattern edited through the recurrence dialog. It only
		/// reaches the real appointment in SaveItem, and only when recurrenceDialogResult is Ok.
		/// </summary>
		AppointmentRecurrence			appointmentRecurrence		= null;
		/// <summary>
		/// The appointment passed to the constructor, kept even when appointment is null. It
		/// supplies the owner for new appointments and the source for ExistingRecurrence. It is
		/// swapped for the series root when a recurrence edit is accepted.
		/// </summary>
		Appointment						initialAppointment			= null;
		/// <summary>
		/// Span between start and end. UpdateStartTimeInfo adds it to a new start so that moving
		/// the start shifts the end by the same amount.
		/// </summary>
		TimeSpan						appointmentDuration;
		UltraCalendarInfo				owningCalendarInfo			= null;
		
		SubObjectDisposedEventHandler	subObjectDisposedEventHandler	= null;
		/// <summary>
		/// Last state passed to Warn. It is compared there to skip redundant relayouts.
		/// </summary>
		WarningType						currentWarningState				= WarningType.Uninitialized;
		/// <summary>
		/// True while a date dropdown is open. It stops ValueChanged from recomputing on every
		/// hover so that only the close-up or Leave applies the final value.
		/// </summary>
		bool							isDTPDropped					= false;
		/// <summary>
		/// Dirty flag. It drives the save prompt in AppointmentDialog_Closing, the confirmation in
		/// DeleteAppointment and the early exit in SaveItem. InitializeFromAppointment and
		/// successful saves clear it.
		/// </summary>
		bool							contentsChanged					= false;
		SubObjectPropChangeEventHandler subObjectPropChangeHandler		= null;
		/// <summary>
		/// Set when the appointment was removed or disposed, so that closing skips the save prompt.
		/// </summary>
		bool							deleted							= false;
		/// <summary>
		/// True only inside DeleteAppointment's removal, so that change notifications raised by the
		/// removal do not pop up the reload question.
		/// </summary>
		bool							isDeleting						= false;
		/// <summary>
		/// Cleared when the open-file dialog could not be configured from resources. The browse
		/// button then does nothing.
		/// </summary>
		bool							canDisplayFileOpenDialog		= true;

		//	Subscribed to the static SystemEvents.UserPreferenceChanged event
		//
		UserPreferenceChangedEventHandler	userPreferenceChangedHandler	= null;

		/// <summary>
		/// Decides what SaveItem does with recurrence: Ok applies appointmentRecurrence,
		/// RemoveRecurrence strips the series, and Cancel leaves the recurrence alone.
		/// </summary>
		RecurrenceDialogResult		recurrenceDialogResult = RecurrenceDialogResult.Cancel;

		ImageList						ilToolbar;
		ColorDialog						colorDialogBarColor;
		PictureBox						picBarColor;
		Infragistics.Win.Misc.UltraButton btnShowColorDialog;
		Infragistics.Win.Misc.UltraLabel lblBarColor;

		/// <summary>
		/// Set by ControlTextChanged when any start or end control changes. SaveItem uses it to
		/// decide whether logical-day moves and logical-day checks apply to an existing
		/// appointment.
		/// </summary>
		bool							appointmentTimeChanged = false;
		/// <summary>
		/// Result of the last BeginInvoke queued by OnSubObjectPropChanged. While it is not
		/// completed, further collection notifications are ignored, so a burst of changes triggers
		/// one deferred conflict check.
		/// </summary>
		IAsyncResult					asyncCheckForConflicts			= null;

		/// <summary>
		/// Styling settings. They are pushed to the controls by UpdateAppStylingSettings, either
		/// right away when the handle exists or later from Load.
		/// </summary>
		string							styleSetName					= string.Empty;
		bool							useAppStyling					= true;
		string							styleLibraryName				= string.Empty;

		Infragistics.Win.UltraWinToolbars.UltraToolbarsManager tbmMain;
		System.Windows.Forms.Panel AppointmentDialog_Fill_Panel;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AppointmentDialog_Toolbars_Dock_Area_Left;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AppointmentDialog_Toolbars_Dock_Area_Right;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AppointmentDialog_Toolbars_Dock_Area_Top;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _AppointmentDialog_Toolbars_Dock_Area_Bottom;
		private Infragistics.Win.AppStyling.Runtime.InboxControlStyler inboxControlStyler1;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtDescription;
		private Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage ultraTabSharedControlsPage2;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor chkActionEnabled;
		private Infragistics.Win.UltraWinEditors.UltraComboEditor cboActionCommand;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl1;
		private Infragistics.Win.UltraWinTabControl.UltraTabPageControl ultraTabPageControl2;
		private Infragistics.Win.Misc.UltraLabel lblActionCommand;
		private Infragistics.Win.Misc.UltraButton btnLoadFileName;
		private Infragistics.Win.UltraWinEditors.UltraTextEditor txtActionParameters;
		private Infragistics.Win.Misc.UltraLabel lblActionParameters;
		private OpenFileDialog openFileDialogAction;
		private Infragistics.Win.UltraWinTabControl.UltraTabControl tabDescAction;
		private Infragistics.Win.Misc.UltraLabel lblRecurrenceInfo;
        private Infragistics.Win.Misc.UltraGroupBox grpMain;
        private Panel pnlStartEndTime;
        private Panel pnlSubjectLocation;
        private Panel pnlRecurrenceDescription;
        private Panel pnlReminderInfo;

		#endregion Variables and Constants

		#region Constructor
         
		/// <summary>
		/// Creates a new <see cref="AppointmentDialog"/>
		/// </summary>
		/// <param name="owningCalendarInfo">The <see cref="UltraCalendarInfo"/> from which this <see cref="AppointmentDialog"/> was accessed.</param>
		/// <param name="appointment">Value of the appointment to be edited.</param>
		/// <param name="isExistingAppointment">When true, is an existing <see cref="Appointment"/> to be edited. Also causes <see cref="AppointmentDialog"/> to create events on the appointment associated with Delete or Save menu and toolbar actions.</param>
		public AppointmentDialog(UltraCalendarInfo owningCalendarInfo, Appointment appointment, bool isExistingAppointment) : base()		
		{
			// Both arguments are required. The null checks run before anything touches the
			// appointment.
			if ( owningCalendarInfo == null )
				throw new ArgumentNullException( );

			if (null == appointment)
				throw new ArgumentNullException( );

			// An appointment not yet attached to a calendar is moved into the owner's logical day
			// before the controls are filled from it, so the dialog shows the adjusted times.
			if (null == appointment.CalendarInfo &&
				owningCalendarInfo.IsLogicalDayDifferent)
				appointment.MoveIntoToLogicalDay(owningCalendarInfo);

			// The controls must exist before the swap and the formatting below.
			// FormatDateTimeControls runs after the swap so the calendar combos receive the
			// culture format too.
			InitializeComponent();

			// Skipped at design time, so the designer keeps working with the plain pickers.
			if (!owningCalendarInfo.DesignMode)
			{
				SwapCalendarCombo(this.dtpStartTime);
				SwapCalendarCombo(this.dtpEndTime);
			}

			FormatDateTimeControls();

			// Subscribe to the static event
			try
			{
				// The demand guards the subscription to the static SystemEvents event. If it
				// throws, the catch swallows it and the dialog works without reformatting on
				// locale changes.
				System.Security.Permissions.UIPermission unrestricted = new System.Security.Permissions.UIPermission(System.Security.Permissions.UIPermissionWindow.AllWindows);
				unrestricted.Demand();
				this.InitUserPreferenceChanged();
			}
			catch
			{ }

			// These fields must be set before the Initialize calls below, which read
			// owningCalendarInfo and appointment.
			this.owningCalendarInfo = owningCalendarInfo;
			
			this.appointment = appointment;
			this.initialAppointment = this.appointment;

			// Only an existing appointment is hooked. Collection changes feed the conflict checks;
			// the appointment's own changes and disposal feed reloads and closing.
			// AppointmentDialog_Closing removes these handlers.
			if (isExistingAppointment)
			{
				this.owningCalendarInfo.Appointments.SubObjectPropChanged	+= this.SubObjectPropChangeHandler;
				appointment.SubObjectDisposed	+= this.SubObjectDisposedEventHandler;
				appointment.SubObjectPropChanged			+= this.SubObjectPropChangeHandler;
			}			

			// InitializeFromAppointment runs while appointment still refers to the passed object,
			// even for a new one, so new appointments also start with their initial values shown.
			this.InitializeFileOpenDialog( );
			this.InitializeLocalizableDialogStrings( );
			this.InitializeFromAppointment( );

			// With all-day events disallowed, the checkbox is hidden and the time combos are
			// forced visible, because AllDayEventEnabledChange would otherwise hide them for a
			// checked box.
			if (!this.owningCalendarInfo.AllowAllDayEvents)
			{
				chkAllDayEvent.Visible = false;

				this.cboStartTime.Visible = true;
				this.cboEndTime.Visible = true;
			}
			else 
				this.chkAllDayEvent.Visible = true;

			//Initialize the UI counterparts of items that relate to the Recurrence Pattern.
			//
			this.ShowRecurrenceInfoLabel(this.appointment.IsRecurringAppointmentRoot);

			// From here on, a null appointment means "create on save". initialAppointment still
			// holds the template.
			if (isExistingAppointment == false)
				this.appointment = null;

			// Refresh is enabled only after the user declines to reload following an outside
			// change, or after a recurrence edit changes the contents.
			this.tbmMain.Tools[TOOL_KEY_REFRESH].SharedProps.Enabled = false;

			// Recurrence stays disabled for the dialog's whole life when the calendar forbids
			// recurring appointments. SetControlsEnabledState respects this as well.
			if (!this.owningCalendarInfo.AllowRecurringAppointments)
				this.tbmMain.Tools[TOOL_KEY_RECURRENCE].SharedProps.Enabled = false;

			// In partial trust, the apartment state will not be STA and 
			// the clipboard access will cause a SecurityException.
			//
			if (this.CurrentApartmentState != ApartmentState.STA)
			{
				// Clipboard tools are hidden rather than disabled because they can never work on a
				// thread that is not STA. ShouldEnabledCutCopy and ShouldEnablePaste make the same
				// test.
				this.tbmMain.Tools[TOOL_KEY_COPY].SharedProps.Visible = false;
				this.tbmMain.Tools[TOOL_KEY_CUT].SharedProps.Visible = false;
				this.tbmMain.Tools[TOOL_KEY_PASTE].SharedProps.Visible = false;
			}

			if (this.owningCalendarInfo != null)
			{
				// The setters only restyle when a handle exists, which is not yet the case here.
				// AppointmentDialog_Load applies the styling once the form loads.
				this.StyleSetName = this.owningCalendarInfo.StyleSetName;
				this.UseAppStyling = this.owningCalendarInfo.UseAppStyling;
				this.SpellCheckerForActivityDescription = this.owningCalendarInfo.SpellCheckerForActivityDescription;
				this.SpellCheckerForAppointmentSubject = this.owningCalendarInfo.SpellCheckerForAppointmentSubject;

                // Giving the dialog the calendar's owner form keeps it tied to that window.
                if (this.owningCalendarInfo.DialogOwner != null)
                    this.Owner = this.owningCalendarInfo.DialogOwner;
			}
		}

		#endregion Constructor

		#region Public Memebers

		#region SpellCheckerForActivityDescription

		/// <summary>
		/// Has no storage of its own: it reads and writes the description editor's spell checker
		/// and only assigns when the value differs.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarInfo_P_SpellCheckerForActivityDescription")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellCheckerForActivityDescription 
		{
			get 
			{
				return this.txtDescription.SpellChecker;
			}
			set 
			{
				if (this.txtDescription.SpellChecker != value)
					this.txtDescription.SpellChecker = value;
			}
		}

		#endregion SpellCheckerForActivityDescription

		#region SpellCheckerForAppointmentSubject

		/// <summary>
		/// Same pass-through as the description property, applied to the subject editor.
		/// </summary>
		[LocalizedDescription("LD_UltraCalendarInfo_P_SpellCheckerForAppointmentSubject")]
		[LocalizedCategory("LC_Behavior")]
		[DefaultValue(null)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public Infragistics.Win.UltraWinSpellChecker.IUltraSpellChecker SpellCheckerForAppointmentSubject 
		{
			get 
			{
				return this.txtSubject.SpellChecker;
			}
			set 
			{
				if (this.txtSubject.SpellChecker != value)
					this.txtSubject.SpellChecker = value;
			}
		}

		#endregion SpellCheckerForAppointmentSubject

		#region StyleSetName

		/// <summary>
		/// The name of the associated StyleSet.
		/// </summary>
		[LocalizedDescription("LD_P_StyleSetName")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string StyleSetName
		{
			get { return this.styleSetName;	}
			// Only a real change restyles, and only once the handle exists. Before that, Load
			// applies the stored name.
			set
			{
				if (value != this.styleSetName)
				{
					this.styleSetName = value;

					if (this.IsHandleCreated)
						this.UpdateAppStylingSettings();
				}
			}
		}
		#endregion StyleSetName

		#region UseAppStyling

		/// <summary>
		/// Indicates whether the component will use AppStyling.
		/// </summary>
		[LocalizedDescription("LD_P_UseAppStyling")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue(true)]
		public bool UseAppStyling
		{
			get { return this.useAppStyling; }
			// Same pattern as StyleSetName: the value is stored, and the restyle waits for a
			// handle.
			set
			{
				if (value != this.useAppStyling)
				{
					this.useAppStyling = value;

					if (this.IsHandleCreated)
						this.UpdateAppStylingSettings();
				}
			}
		}

		#endregion UseAppStyling

		#region StyleLibraryName

		/// <summary>
		/// The name of the associated StyleLibrary.
		/// </summary>
		[LocalizedDescription("LD_P_StyleLibraryName")]
		[LocalizedCategory("LC_Appearance")]
		[DefaultValue("")]
		public string StyleLibraryName
		{
			get { return this.styleLibraryName;	}
			set
			{
				// Null is turned into an empty string so that the comparison and the DefaultValue
				// of an empty string agree.
				if (null == value) value = string.Empty;

				if (value != this.styleLibraryName)
				{
					this.styleLibraryName = value;

					if (this.IsHandleCreated)
						this.UpdateAppStylingSettings();
				}
			}
		}
		#endregion StyleLibraryName

		#endregion Public Members

		#region Protected Members
  
		/// <summary>
		/// Property that returns an event handler that processes changes in a contained object's property. 
		/// </summary>
		protected SubObjectPropChangeEventHandler SubObjectPropChangeHandler
		{
			// Created once and cached, so that every += and -= uses the same delegate instance and
			// removal actually detaches it.
			get
			{
				if ( this.subObjectPropChangeHandler == null )
					this.subObjectPropChangeHandler = new SubObjectPropChangeEventHandler( OnSubObjectPropChanged );

				return this.subObjectPropChangeHandler;
			}
		}


		#endregion Protected Members

		#region Private Members

		#region EndTimeValue

		/// <summary>
		/// With a calendar combo, the date comes from its Value (a DateTime, or a string that
		/// DateTime.Parse accepts) and the time of day comes from dtpEndTime. For example, a combo
		/// date D and a picker time of 14:30:00 give D at 14:30:00. An unparsable string yields
		/// DateTime.MinValue. Without the combo, the picker supplies both parts.
		/// </summary>
		private DateTime EndTimeValue
		{
			get
			{

				if (null != this.calEndTime)
				{
					object timeEdit = this.calEndTime.Value;

					if (timeEdit is DateTime)
						return CombineDateAndTime((DateTime)timeEdit, this.dtpEndTime.Value);
					else if (timeEdit is string)
					{
						try
						{
							return CombineDateAndTime(DateTime.Parse((string)timeEdit), this.dtpEndTime.Value);
						}
						catch { }
					}

					return DateTime.MinValue;
				}
				else
					return this.dtpEndTime.Value;
			}
		}

		#endregion EndTimeValue	

		#region StartTimeValue

		/// <summary>
		/// Mirror of EndTimeValue for the start: combo date plus dtpStartTime time,
		/// DateTime.MinValue on an unparsable string, or the picker alone when there is no combo.
		/// </summary>
		private DateTime StartTimeValue
		{
			get
			{
				if (null != this.calStartTime)
				{
					object timeEdit = this.calStartTime.Value;

					if (timeEdit is DateTime)
						return CombineDateAndTime((DateTime)timeEdit, this.dtpStartTime.Value);
					else if (timeEdit is string)
					{
						try
						{
							return CombineDateAndTime(DateTime.Parse((string)timeEdit), this.dtpStartTime.Value);
						}
						catch { }
					}

					return DateTime.MinValue;
				}
				else
					return this.dtpStartTime.Value;
			}
		}	
		#endregion StartTimeValue

		#region Dispose

		/// <summary>
		/// Releases the resources used by this instance.
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose( bool disposing )
		{
			// Only on explicit disposal. The handlers are removed from whichever start and end
			// controls are live (calendar combos or pickers), and any exception during unhooking
			// is ignored.
			if ( disposing )
			{
				try
				{
					//Remove them if this object is being Disposed. A call to UnHook is expensive and wasteful.
					this.tbmMain.ToolClick -= new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tbmMain_ToolClick);
					this.tbmMain.BeforeToolDropdown -= new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.tbmMain_BeforeToolDropdown);

					if (null != this.calStartTime)
					{
						this.calStartTime.AfterDropDown -= new EventHandler(this.dtpStartTime_DropDown);
						this.calStartTime.TextChanged   -= new EventHandler(this.ControlTextChanged);
						this.calStartTime.AfterCloseUp  -= new EventHandler(this.dtpStartTime_CloseUp);
						this.calStartTime.Leave         -= new EventHandler(this.dtpStartTime_Leave);
						this.calStartTime.ValueChanged  -= new EventHandler(this.dtpStartTime_ValueChanged);
					}
					else
					{
						this.dtpStartTime.DropDown -= new EventHandler(this.dtpStartTime_DropDown);
						this.dtpStartTime.TextChanged -= new EventHandler(this.ControlTextChanged);
						this.dtpStartTime.CloseUp -= new EventHandler(this.dtpStartTime_CloseUp);
						this.dtpStartTime.Leave -= new EventHandler(this.dtpStartTime_Leave);
						this.dtpStartTime.ValueChanged -= new EventHandler(this.dtpStartTime_ValueChanged);
					}

					if (null != this.calEndTime)
					{
						this.calEndTime.AfterDropDown -= new EventHandler(this.dtpEndTime_DropDown);
						this.calEndTime.TextChanged   -= new EventHandler(this.ControlTextChanged);
						this.calEndTime.AfterCloseUp  -= new EventHandler(this.dtpEndTime_CloseUp);
						this.calEndTime.Leave         -= new EventHandler(this.dtpEndTime_Leave);
						this.calEndTime.ValueChanged  -= new EventHandler(this.dtpEndTime_ValueChanged);
					}
					else
					{
						this.dtpEndTime.DropDown -= new EventHandler(this.dtpEndTime_DropDown);
						this.dtpEndTime.TextChanged -= new EventHandler(this.ControlTextChanged);
						this.dtpEndTime.CloseUp -= new EventHandler(this.dtpEndTime_CloseUp);
						this.dtpEndTime.Leave -= new EventHandler(this.dtpEndTime_Leave);
						this.dtpEndTime.ValueChanged -= new EventHandler(this.dtpEndTime_ValueChanged);
					}
				}
				catch (Exception)
				{
					//Don't care about exceptions thrown when unhooking.
				}

				// Disposes the designer container, which owns the image list, toolbar manager and
				// styler.
				if (this.components != null)
				{
					this.components.Dispose();
				}

				// Unsubscribe from the static.
				//
				try
				{
					// Removing the static SystemEvents subscription matters because the static
					// event would otherwise keep a reference to the form.
					this.DisposeUserPrefChanged();
				}
				catch { }
			}

			base.Dispose( disposing );
		}

		#endregion Dispose

		#region InitializeLocalizableDialogStrings

		/// <summary>
		/// Replaces the designer's hard-coded captions and accessibility texts with resource
		/// strings. The constructor calls it after FormatDateTimeControls, so a resource time mask
		/// set here wins over the culture-based format.
		/// </summary>
		private void InitializeLocalizableDialogStrings( )
		{
			this.tbmMain.Tools	[ TOOL_KEY_UNDO						].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Undo"					);
			this.tbmMain.Tools	[ TOOL_KEY_CUT						].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Cut"					);
			this.tbmMain.Tools	[ TOOL_KEY_COPY						].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Copy"					);
			this.tbmMain.Tools	[ TOOL_KEY_PASTE					].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Paste"				);
			this.tbmMain.Tools	[ TOOL_KEY_DELETE					].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Delete"				);


			string timeEditMaskString = SR.GetString("LDR_AppointmentDialog_Custom");

			// An empty or missing mask resource leaves the culture-based format from
			// FormatDateTimeControls in place. The combos are updated only when they exist.
			if (null != timeEditMaskString && timeEditMaskString.Length > 0)
			{
				this.dtpStartTime.CustomFormat = timeEditMaskString;
				this.dtpEndTime.CustomFormat = timeEditMaskString;

				if (null != this.calStartTime)
					this.calStartTime.Format = timeEditMaskString;

				if (null != this.calEndTime)
					this.calEndTime.Format = timeEditMaskString;
			}

			this.lblEndTime.Text					= SR.GetString("LDR_AppointmentDialog_EndTime"				);
			this.lblActionCommand.Text				= SR.GetString("LDR_AppointmentDialog_Program"				);
			this.tbmMain.Tools	[ TOOL_KEY_SAVE						].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Save"					);
			this.tbmMain.Tools	[ TOOL_KEY_FILE						].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_File"					);
			this.tbmMain.Tools	[ TOOL_KEY_CLOSE					].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Close"				);
			this.tabDescAction.Tabs[ TAB_KEY_DESCRIPTION			].Text							= SR.GetString("LDR_AppointmentDialog_Description"			);
			this.tabDescAction.Tabs[ TAB_KEY_ACTION					].Text							= SR.GetString("LDR_AppointmentDialog_Action"				);
			this.lblActionParameters.Text			= SR.GetString("LDR_AppointmentDialog_Parameters"			);
			this.chkActionEnabled.Text				= SR.GetString("LDR_AppointmentDialog_ActionEnabled"		);
			this.lblStartTime.Text					= SR.GetString("LDR_AppointmentDialog_StartTime"			);
			this.tbmMain.Tools	[ TOOL_KEY_REFRESH					].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Refresh"				);
			this.tbmMain.Tools	[ TOOL_KEY_EDIT						].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Edit"					);
			this.tbmMain.Tools	[ TOOL_KEY_SAVEANDCLOSE				].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_SaveAndClose"			);
			this.chkReminder.Text					= SR.GetString("LDR_AppointmentDialog_Reminder"				);
			this.lblLocation.Text					= SR.GetString("LDR_AppointmentDialog_Location"				);
			this.chkAllDayEvent.Text				= SR.GetString("LDR_AppointmentDialog_AllDayEvent"			);
			this.lblBarColor.Text					= SR.GetString("LDR_AppointmentDialog_BarColor"				);
			this.lblSubject.Text					= SR.GetString("LDR_AppointmentDialog_Subject"				);
			this.Text								= SR.GetString("LDR_AppointmentDialog_Appointment"			);
			this.tbmMain.Tools	[ TOOL_KEY_SELECTALL				].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_SelectAll"			);
			this.tbmMain.Tools	[ TOOL_KEY_RECURRENCE				].SharedProps.Caption			= SR.GetString("LDR_AppointmentDialog_Recurrence"			);

			this.AccessibleDescription										= SR.GetString("LDR_AppointmentDialog_AccessibleDescription"					);
			this.tbmMain.Tools	[ TOOL_KEY_SELECTALL				].SharedProps.AccessibleDescription = SR.GetString("LDR_AppointmentDialog_SelectAll_AccessibleDescription"			);
			this.tbmMain.Tools	[ TOOL_KEY_RECURRENCE				].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Recurrence_AccessibleDescription"			);
			this.tbmMain.Tools	[ TOOL_KEY_UNDO						].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Undo_AccessibleDescription"				);
			this.tbmMain.Tools	[ TOOL_KEY_CUT						].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Cut_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_COPY						].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Copy_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_PASTE					].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Paste_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_DELETE					].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Delete_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_SAVE						].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Save_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_FILE						].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_File_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_CLOSE					].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Close_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_REFRESH					].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Refresh_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_EDIT						].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_Edit_AccessibleDescription"				);										
			this.tbmMain.Tools	[ TOOL_KEY_SAVEANDCLOSE				].SharedProps.AccessibleDescription	= SR.GetString("LDR_AppointmentDialog_SaveAndClose_AccessibleDescription"		);										
			this.cboEndTime.AccessibleDescription							= SR.GetString("LDR_AppointmentDialog_EndTime_AccessibleDescription"			);
			this.dtpEndTime.AccessibleDescription							= SR.GetString("LDR_AppointmentDialog_EndTime_AccessibleDescription"			);
			this.cboActionCommand.AccessibleDescription						= SR.GetString("LDR_AppointmentDialog_Program_AccessibleDescription"			);
			this.txtActionParameters.AccessibleDescription					= SR.GetString("LDR_AppointmentDialog_Parameters_AccessibleDescription"			);
			this.chkActionEnabled.AccessibleDescription						= SR.GetString("LDR_AppointmentDialog_ActionEnabled_AccessibleDescription"		);
			this.cboStartTime.AccessibleDescription							= SR.GetString("LDR_AppointmentDialog_StartTime_AccessibleDescription"			);
			this.dtpStartTime.AccessibleDescription							= SR.GetString("LDR_AppointmentDialog_StartTime_AccessibleDescription"			);
			this.chkReminder.AccessibleDescription							= SR.GetString("LDR_AppointmentDialog_Reminder_AccessibleDescription"			);
			this.cboLocation.AccessibleDescription							= SR.GetString("LDR_AppointmentDialog_Location_AccessibleDescription"			);
			this.chkAllDayEvent.AccessibleDescription						= SR.GetString("LDR_AppointmentDialog_AllDayEvent_AccessibleDescription"		);
			this.btnShowColorDialog.AccessibleDescription					= SR.GetString("LDR_AppointmentDialog_BarColor_AccessibleDescription"			);
			this.txtSubject.AccessibleDescription							= SR.GetString("LDR_AppointmentDialog_Subject_AccessibleDescription"			);

		}

		#endregion	//InitializeLocalizableDialogStrings

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AppointmentDialog));
			Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("MainMenuBar");
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(TOOL_KEY_FILE);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(TOOL_KEY_EDIT);
			Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("toolbarMain");
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_SAVEANDCLOSE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_DELETEBUTTON);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_RECURRENCE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_REFRESH);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(TOOL_KEY_FILE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_SAVE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_DELETE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_CLOSE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_SAVE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_DELETE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_CLOSE);
			Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(TOOL_KEY_EDIT);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_UNDO);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_CUT);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_COPY);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_PASTE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_SELECTALL);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_UNDO);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_CUT);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_COPY);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_PASTE);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_SELECTALL);
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_SAVEANDCLOSE);
			Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_DELETEBUTTON);
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_RECURRENCE);
			Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool(TOOL_KEY_REFRESH);
			Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.txtDescription = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.ultraTabPageControl2 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.lblActionParameters = new Infragistics.Win.Misc.UltraLabel();
			this.txtActionParameters = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.btnLoadFileName = new Infragistics.Win.Misc.UltraButton();
			this.lblActionCommand = new Infragistics.Win.Misc.UltraLabel();
			this.cboActionCommand = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.chkActionEnabled = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.ilToolbar = new System.Windows.Forms.ImageList(this.components);
			this.colorDialogBarColor = new System.Windows.Forms.ColorDialog();
			this.btnShowColorDialog = new Infragistics.Win.Misc.UltraButton();
			this.lblEndTime = new Infragistics.Win.Misc.UltraLabel();
			this.pnlWarning = new System.Windows.Forms.Panel();
			this.picPastAppointment = new System.Windows.Forms.PictureBox();
			this.lblWarning = new Infragistics.Win.Misc.UltraLabel();
			this.picBarColor = new System.Windows.Forms.PictureBox();
			this.cboEndTime = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.txtSubject = new Infragistics.Win.UltraWinEditors.UltraTextEditor();
			this.openFileDialogAction = new System.Windows.Forms.OpenFileDialog();
			this.lblStartTime = new Infragistics.Win.Misc.UltraLabel();
			this.dtpStartTime = new System.Windows.Forms.DateTimePicker();
			this.dtpEndTime = new System.Windows.Forms.DateTimePicker();
			this.cboStartTime = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.chkReminder = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.cboReminderTime = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblLocation = new Infragistics.Win.Misc.UltraLabel();
			this.chkAllDayEvent = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
			this.pnlStandard = new System.Windows.Forms.Panel();
			this.tabDescAction = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage2 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.pnlReminderInfo = new System.Windows.Forms.Panel();
			this.lblBarColor = new Infragistics.Win.Misc.UltraLabel();
			this.pnlRecurrenceDescription = new System.Windows.Forms.Panel();
			this.lblRecurrenceInfo = new Infragistics.Win.Misc.UltraLabel();
			this.pnlStartEndTime = new System.Windows.Forms.Panel();
			this.pnlSubjectLocation = new System.Windows.Forms.Panel();
			this.cboLocation = new Infragistics.Win.UltraWinEditors.UltraComboEditor();
			this.lblSubject = new Infragistics.Win.Misc.UltraLabel();
			this.tbmMain = new Infragistics.Win.UltraWinToolbars.UltraToolbarsManager(this.components);
			this.AppointmentDialog_Fill_Panel = new System.Windows.Forms.Panel();
			this.grpMain = new Infragistics.Win.Misc.UltraGroupBox();
			this._AppointmentDialog_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AppointmentDialog_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AppointmentDialog_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
			this.inboxControlStyler1 = new Infragistics.Win.AppStyling.Runtime.InboxControlStyler(this.components);
			this.ultraTabPageControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtDescription)).BeginInit();
			this.ultraTabPageControl2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.txtActionParameters)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboActionCommand)).BeginInit();
			this.pnlWarning.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboEndTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSubject)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboStartTime)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cboReminderTime)).BeginInit();
			this.pnlStandard.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.tabDescAction)).BeginInit();
			this.tabDescAction.SuspendLayout();
			this.pnlReminderInfo.SuspendLayout();
			this.pnlRecurrenceDescription.SuspendLayout();
			this.pnlStartEndTime.SuspendLayout();
			this.pnlSubjectLocation.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cboLocation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.tbmMain)).BeginInit();
			this.AppointmentDialog_Fill_Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.grpMain)).BeginInit();
			this.grpMain.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).BeginInit();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.txtDescription);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(4, 26);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(676, 131);
			// 
			// txtDescription
			// 
			this.txtDescription.AcceptsReturn = true;
			this.txtDescription.AcceptsTab = true;
			this.txtDescription.AlwaysInEditMode = true;
			this.tbmMain.SetContextMenuUltra(this.txtDescription, TOOL_KEY_EDIT);
			this.txtDescription.Dock = System.Windows.Forms.DockStyle.Fill;
			this.txtDescription.Multiline = true;
			this.txtDescription.Name = "txtDescription";
			this.txtDescription.Scrollbars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtDescription.Size = new System.Drawing.Size(676, 131);
			this.txtDescription.TabIndex = 13;
			this.txtDescription.Text = "txtDescription";
			this.txtDescription.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			this.txtDescription.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// ultraTabPageControl2
			// 
			this.ultraTabPageControl2.Controls.Add(this.lblActionParameters);
			this.ultraTabPageControl2.Controls.Add(this.txtActionParameters);
			this.ultraTabPageControl2.Controls.Add(this.btnLoadFileName);
			this.ultraTabPageControl2.Controls.Add(this.lblActionCommand);
			this.ultraTabPageControl2.Controls.Add(this.cboActionCommand);
			this.ultraTabPageControl2.Controls.Add(this.chkActionEnabled);
			this.ultraTabPageControl2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabPageControl2.Name = "ultraTabPageControl2";
			this.ultraTabPageControl2.Size = new System.Drawing.Size(676, 131);
			// 
			// lblActionParameters
			// 
			appearance1.BackColor = System.Drawing.Color.Transparent;
			this.lblActionParameters.Appearance = appearance1;
			this.lblActionParameters.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblActionParameters.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblActionParameters.Location = new System.Drawing.Point(12, 68);
			this.lblActionParameters.Name = "lblActionParameters";
			this.lblActionParameters.Size = new System.Drawing.Size(92, 12);
			this.lblActionParameters.TabIndex = 5;
			this.lblActionParameters.Text = "Parameters:";
			// 
			// txtActionParameters
			// 
			this.txtActionParameters.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbmMain.SetContextMenuUltra(this.txtActionParameters, TOOL_KEY_EDIT);
			this.txtActionParameters.Location = new System.Drawing.Point(108, 64);
			this.txtActionParameters.Name = "txtActionParameters";
			this.txtActionParameters.Size = new System.Drawing.Size(532, 22);
			this.txtActionParameters.TabIndex = 4;
			this.txtActionParameters.Text = "txtActionParameters";
			this.txtActionParameters.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			this.txtActionParameters.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// btnLoadFileName
			// 
			this.btnLoadFileName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnLoadFileName.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnLoadFileName.Location = new System.Drawing.Point(648, 36);
			this.btnLoadFileName.Name = "btnLoadFileName";
			this.btnLoadFileName.Size = new System.Drawing.Size(24, 20);
			this.btnLoadFileName.TabIndex = 3;
			this.btnLoadFileName.Text = "...";
			this.btnLoadFileName.Click += new System.EventHandler(this.btnLoadFileName_Click);
			// 
			// lblActionCommand
			// 
			appearance2.BackColor = System.Drawing.Color.Transparent;
			this.lblActionCommand.Appearance = appearance2;
			this.lblActionCommand.BackColorInternal = System.Drawing.Color.Transparent;
			this.lblActionCommand.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblActionCommand.Location = new System.Drawing.Point(12, 40);
			this.lblActionCommand.Name = "lblActionCommand";
			this.lblActionCommand.Size = new System.Drawing.Size(92, 16);
			this.lblActionCommand.TabIndex = 2;
			this.lblActionCommand.Text = "Program:";
			// 
			// cboActionCommand
			// 
			this.cboActionCommand.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbmMain.SetContextMenuUltra(this.cboActionCommand, TOOL_KEY_EDIT);
			this.cboActionCommand.Location = new System.Drawing.Point(108, 36);
			this.cboActionCommand.Name = "cboActionCommand";
			this.cboActionCommand.Size = new System.Drawing.Size(532, 22);
			this.cboActionCommand.TabIndex = 1;
			this.cboActionCommand.Text = "cboActionCommand";
			this.cboActionCommand.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.cboActionCommand.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			// 
			// chkActionEnabled
			// 
			this.chkActionEnabled.BackColor = System.Drawing.Color.Transparent;
			this.chkActionEnabled.Checked = true;
			this.chkActionEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkActionEnabled.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkActionEnabled.Location = new System.Drawing.Point(12, 8);
			this.chkActionEnabled.Name = "chkActionEnabled";
			this.chkActionEnabled.Size = new System.Drawing.Size(260, 16);
			this.chkActionEnabled.TabIndex = 0;
			this.chkActionEnabled.Text = "&Action Enabled";
			this.chkActionEnabled.UseMnemonics = true;
			this.chkActionEnabled.CheckedChanged += new System.EventHandler(this.chkActionEnabled_CheckedChanged);
			// 
			// ilToolbar
			// 
			this.ilToolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.ilToolbar.ImageSize = new System.Drawing.Size(16, 16);
			this.ilToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilToolbar.ImageStream")));
			this.ilToolbar.TransparentColor = System.Drawing.Color.Magenta;
			// 
			// btnShowColorDialog
			// 
			this.btnShowColorDialog.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.btnShowColorDialog.Location = new System.Drawing.Point(416, 8);
			this.btnShowColorDialog.Name = "btnShowColorDialog";
			this.btnShowColorDialog.Size = new System.Drawing.Size(24, 16);
			this.btnShowColorDialog.TabIndex = 15;
			this.btnShowColorDialog.Text = "...";
			this.btnShowColorDialog.Click += new System.EventHandler(this.btnShowColorDialog_Click);
			// 
			// lblEndTime
			// 
			appearance3.BackColor = System.Drawing.Color.Transparent;
			this.lblEndTime.Appearance = appearance3;
			this.lblEndTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblEndTime.Location = new System.Drawing.Point(8, 32);
			this.lblEndTime.Name = "lblEndTime";
			this.lblEndTime.Size = new System.Drawing.Size(96, 16);
			this.lblEndTime.TabIndex = 5;
			this.lblEndTime.Text = "End Ti&me:";
			// 
			// pnlWarning
			// 
			this.pnlWarning.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.pnlWarning.Controls.Add(this.picPastAppointment);
			this.pnlWarning.Controls.Add(this.lblWarning);
			this.pnlWarning.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlWarning.Location = new System.Drawing.Point(1, 0);
			this.pnlWarning.Name = "pnlWarning";
			this.pnlWarning.Size = new System.Drawing.Size(686, 20);
			this.inboxControlStyler1.SetStyleSettings(this.pnlWarning, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.pnlWarning.TabIndex = 14;
			// 
			// picPastAppointment
			// 
			this.picPastAppointment.BackColor = System.Drawing.Color.Transparent;
			this.picPastAppointment.BackgroundImage = ((System.Drawing.Bitmap)(resources.GetObject("picPastAppointment.BackgroundImage")));
			this.picPastAppointment.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.picPastAppointment.Location = new System.Drawing.Point(4, 1);
			this.picPastAppointment.Name = "picPastAppointment";
			this.picPastAppointment.Size = new System.Drawing.Size(16, 16);
			this.picPastAppointment.TabIndex = 1;
			this.picPastAppointment.TabStop = false;
			// 
			// lblWarning
			// 
			appearance4.BackColor = System.Drawing.Color.Transparent;
			this.lblWarning.Appearance = appearance4;
			this.lblWarning.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblWarning.Location = new System.Drawing.Point(28, 4);
			this.lblWarning.Name = "lblWarning";
			this.lblWarning.Size = new System.Drawing.Size(552, 14);
			this.lblWarning.TabIndex = 0;
			this.lblWarning.Text = "lblWarning";
			// 
			// picBarColor
			// 
			this.picBarColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.picBarColor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.picBarColor.Location = new System.Drawing.Point(368, 8);
			this.picBarColor.Name = "picBarColor";
			this.picBarColor.Size = new System.Drawing.Size(40, 16);
			this.inboxControlStyler1.SetStyleSettings(this.picBarColor, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.picBarColor.TabIndex = 14;
			this.picBarColor.TabStop = false;
			// 
			// cboEndTime
			// 
			this.cboEndTime.AutoSize = false;
			this.cboEndTime.Location = new System.Drawing.Point(296, 28);
			this.cboEndTime.Name = "cboEndTime";
			this.cboEndTime.Size = new System.Drawing.Size(120, 21);
			this.cboEndTime.TabIndex = 8;
			this.cboEndTime.Text = "cboEndTime";
			this.cboEndTime.SelectionChanged += new System.EventHandler(this.cboEndTime_SelectionChanged);
			this.cboEndTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboEndTime_KeyDown);
			this.cboEndTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.cboEndTime.SelectionChangeCommitted += new System.EventHandler(this.cboEndTime_SelectionChangeCommitted);
			this.cboEndTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			this.cboEndTime.Leave += new System.EventHandler(this.cboEndTime_Leave);
			// 
			// txtSubject
			// 
			this.txtSubject.AlwaysInEditMode = true;
			this.txtSubject.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbmMain.SetContextMenuUltra(this.txtSubject, TOOL_KEY_EDIT);
			this.txtSubject.Location = new System.Drawing.Point(112, 4);
			this.txtSubject.Name = "txtSubject";
			this.txtSubject.Size = new System.Drawing.Size(568, 22);
			this.txtSubject.TabIndex = 2;
			this.txtSubject.Text = "txtSubject";
			this.txtSubject.Leave += new System.EventHandler(this.txtSubject_Leave);
			this.txtSubject.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			this.txtSubject.TextChanged += new System.EventHandler(this.ControlTextChanged);
			// 
			// lblStartTime
			// 
			appearance5.BackColor = System.Drawing.Color.Transparent;
			this.lblStartTime.Appearance = appearance5;
			this.lblStartTime.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblStartTime.Location = new System.Drawing.Point(8, 8);
			this.lblStartTime.Name = "lblStartTime";
			this.lblStartTime.Size = new System.Drawing.Size(96, 16);
			this.lblStartTime.TabIndex = 4;
			this.lblStartTime.Text = "Start Time&:";
			// 
			// dtpStartTime
			// 
			this.dtpStartTime.CustomFormat = "ddd MM/dd/yyyy";
			this.dtpStartTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpStartTime.Location = new System.Drawing.Point(112, 4);
			this.dtpStartTime.Name = "dtpStartTime";
			this.dtpStartTime.Size = new System.Drawing.Size(160, 21);
			this.inboxControlStyler1.SetStyleSettings(this.dtpStartTime, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this.dtpStartTime.TabIndex = 6;
			this.dtpStartTime.DropDown += new System.EventHandler(this.dtpStartTime_DropDown);
			this.dtpStartTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.dtpStartTime.CloseUp += new System.EventHandler(this.dtpStartTime_CloseUp);
			this.dtpStartTime.Leave += new System.EventHandler(this.dtpStartTime_Leave);
			this.dtpStartTime.ValueChanged += new System.EventHandler(this.dtpStartTime_ValueChanged);
			// 
			// dtpEndTime
			// 
			this.dtpEndTime.CustomFormat = "ddd MM/dd/yyyy";
			this.dtpEndTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dtpEndTime.Location = new System.Drawing.Point(112, 28);
			this.dtpEndTime.Name = "dtpEndTime";
			this.dtpEndTime.Size = new System.Drawing.Size(160, 21);
			this.dtpEndTime.TabIndex = 6;
			this.dtpEndTime.Value = new System.DateTime(2001, 8, 16, 0, 0, 0, 0);
			this.dtpEndTime.DropDown += new System.EventHandler(this.dtpEndTime_DropDown);
			this.dtpEndTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.dtpEndTime.CloseUp += new System.EventHandler(this.dtpEndTime_CloseUp);
			this.dtpEndTime.Leave += new System.EventHandler(this.dtpEndTime_Leave);
			this.dtpEndTime.ValueChanged += new System.EventHandler(this.dtpEndTime_ValueChanged);
			// 
			// cboStartTime
			// 
			this.cboStartTime.AutoSize = false;
			this.cboStartTime.Location = new System.Drawing.Point(296, 4);
			this.cboStartTime.Name = "cboStartTime";
			this.cboStartTime.Size = new System.Drawing.Size(120, 21);
			this.cboStartTime.TabIndex = 7;
			this.cboStartTime.Text = "cboStartTime";
			this.cboStartTime.SelectionChanged += new System.EventHandler(this.cboStartTime_SelectionChanged);
			this.cboStartTime.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboStartTime_KeyDown);
			this.cboStartTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.cboStartTime.SelectionChangeCommitted += new System.EventHandler(this.cboStartTime_SelectionChangeCommitted);
			this.cboStartTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			this.cboStartTime.Leave += new System.EventHandler(this.cboStartTime_Leave);
			// 
			// chkReminder
			// 
			this.chkReminder.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkReminder.Location = new System.Drawing.Point(16, 8);
			this.chkReminder.Name = "chkReminder";
			this.chkReminder.Size = new System.Drawing.Size(92, 16);
			this.chkReminder.TabIndex = 10;
			this.chkReminder.Text = "&Reminder:";
			this.chkReminder.UseMnemonics = true;
			this.chkReminder.CheckedChanged += new System.EventHandler(this.chkReminder_CheckedChanged);
			// 
			// cboReminderTime
			// 
			appearance6.BackColor = System.Drawing.SystemColors.Window;
			this.cboReminderTime.Appearance = appearance6;
			this.cboReminderTime.BackColor = System.Drawing.SystemColors.Window;
			this.cboReminderTime.Enabled = false;
			this.cboReminderTime.Location = new System.Drawing.Point(112, 4);
			this.cboReminderTime.Name = "cboReminderTime";
			this.cboReminderTime.Size = new System.Drawing.Size(145, 22);
			this.cboReminderTime.TabIndex = 12;
			this.cboReminderTime.Text = "cboReminderTime";
			this.cboReminderTime.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.cboReminderTime.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			// 
			// lblLocation
			// 
			appearance7.BackColor = System.Drawing.Color.Transparent;
			this.lblLocation.Appearance = appearance7;
			this.lblLocation.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblLocation.Location = new System.Drawing.Point(8, 36);
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.Size = new System.Drawing.Size(96, 16);
			this.lblLocation.TabIndex = 1;
			this.lblLocation.Text = "&Location:";
			// 
			// chkAllDayEvent
			// 
			this.chkAllDayEvent.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.chkAllDayEvent.Location = new System.Drawing.Point(432, 8);
			this.chkAllDayEvent.Name = "chkAllDayEvent";
			this.chkAllDayEvent.Size = new System.Drawing.Size(248, 16);
			this.chkAllDayEvent.TabIndex = 11;
			this.chkAllDayEvent.Text = "All Da&y Event";
			this.chkAllDayEvent.UseMnemonics = true;
			this.chkAllDayEvent.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.chkAllDayEvent.CheckedChanged += new System.EventHandler(this.chkAllDayEvent_CheckedChanged);
			// 
			// pnlStandard
			// 
			this.pnlStandard.BackColor = System.Drawing.Color.Transparent;
			this.pnlStandard.Controls.Add(this.tabDescAction);
			this.pnlStandard.Controls.Add(this.pnlReminderInfo);
			this.pnlStandard.Controls.Add(this.pnlRecurrenceDescription);
			this.pnlStandard.Controls.Add(this.pnlStartEndTime);
			this.pnlStandard.Controls.Add(this.pnlSubjectLocation);
			this.pnlStandard.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pnlStandard.Location = new System.Drawing.Point(1, 20);
			this.pnlStandard.Name = "pnlStandard";
			this.pnlStandard.Size = new System.Drawing.Size(686, 335);
			this.inboxControlStyler1.SetStyleSettings(this.pnlStandard, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.pnlStandard.TabIndex = 15;
			// 
			// tabDescAction
			// 
			this.tabDescAction.Controls.Add(this.ultraTabSharedControlsPage2);
			this.tabDescAction.Controls.Add(this.ultraTabPageControl1);
			this.tabDescAction.Controls.Add(this.ultraTabPageControl2);
			this.tabDescAction.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabDescAction.Location = new System.Drawing.Point(0, 172);
			this.tabDescAction.Name = "tabDescAction";
			this.tabDescAction.SharedControlsPage = this.ultraTabSharedControlsPage2;
			this.tabDescAction.Size = new System.Drawing.Size(686, 163);
			this.tabDescAction.TabIndex = 24;
			this.tabDescAction.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.TopLeft;
			this.tabDescAction.TabPageMargins.Bottom = 3;
			this.tabDescAction.TabPageMargins.Left = 3;
			this.tabDescAction.TabPageMargins.Right = 3;
			this.tabDescAction.TabPageMargins.Top = 3;
			ultraTab1.Key = TAB_KEY_DESCRIPTION;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = TAB_KEY_DESCRIPTION;
			ultraTab2.Key = TAB_KEY_ACTION;
			ultraTab2.TabPage = this.ultraTabPageControl2;
			ultraTab2.Text = TAB_KEY_ACTION;
			this.tabDescAction.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			// 
			// ultraTabSharedControlsPage2
			// 
			this.ultraTabSharedControlsPage2.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage2.Name = "ultraTabSharedControlsPage2";
			this.ultraTabSharedControlsPage2.Size = new System.Drawing.Size(676, 131);
			// 
			// pnlReminderInfo
			// 
			this.pnlReminderInfo.Controls.Add(this.lblBarColor);
			this.pnlReminderInfo.Controls.Add(this.chkReminder);
			this.pnlReminderInfo.Controls.Add(this.btnShowColorDialog);
			this.pnlReminderInfo.Controls.Add(this.cboReminderTime);
			this.pnlReminderInfo.Controls.Add(this.picBarColor);
			this.pnlReminderInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlReminderInfo.Location = new System.Drawing.Point(0, 140);
			this.pnlReminderInfo.Name = "pnlReminderInfo";
			this.pnlReminderInfo.Size = new System.Drawing.Size(686, 32);
			this.inboxControlStyler1.SetStyleSettings(this.pnlReminderInfo, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.pnlReminderInfo.TabIndex = 23;
			// 
			// lblBarColor
			// 
			appearance8.BackColor = System.Drawing.Color.Transparent;
			appearance8.TextHAlignAsString = "Right";
			this.lblBarColor.Appearance = appearance8;
			this.lblBarColor.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblBarColor.Location = new System.Drawing.Point(264, 8);
			this.lblBarColor.Name = "lblBarColor";
			this.lblBarColor.Size = new System.Drawing.Size(92, 16);
			this.lblBarColor.TabIndex = 16;
			this.lblBarColor.Text = "&Bar Color:";
			// 
			// pnlRecurrenceDescription
			// 
			this.pnlRecurrenceDescription.BackColor = System.Drawing.Color.Transparent;
			this.pnlRecurrenceDescription.Controls.Add(this.lblRecurrenceInfo);
			this.pnlRecurrenceDescription.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlRecurrenceDescription.Location = new System.Drawing.Point(0, 112);
			this.pnlRecurrenceDescription.Name = "pnlRecurrenceDescription";
			this.pnlRecurrenceDescription.Size = new System.Drawing.Size(686, 28);
			this.inboxControlStyler1.SetStyleSettings(this.pnlRecurrenceDescription, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.pnlRecurrenceDescription.TabIndex = 22;
			this.pnlRecurrenceDescription.Visible = false;
			// 
			// lblRecurrenceInfo
			// 
			appearance9.BackColor = System.Drawing.Color.Transparent;
			this.lblRecurrenceInfo.Appearance = appearance9;
			this.lblRecurrenceInfo.AutoSize = true;
			this.lblRecurrenceInfo.Location = new System.Drawing.Point(8, 8);
			this.lblRecurrenceInfo.Name = "lblRecurrenceInfo";
			this.lblRecurrenceInfo.Size = new System.Drawing.Size(92, 15);
			this.lblRecurrenceInfo.TabIndex = 19;
			this.lblRecurrenceInfo.Text = "lblRecurrenceInfo";
			// 
			// pnlStartEndTime
			// 
			this.pnlStartEndTime.BackColor = System.Drawing.Color.Transparent;
			this.pnlStartEndTime.Controls.Add(this.cboEndTime);
			this.pnlStartEndTime.Controls.Add(this.dtpStartTime);
			this.pnlStartEndTime.Controls.Add(this.chkAllDayEvent);
			this.pnlStartEndTime.Controls.Add(this.lblEndTime);
			this.pnlStartEndTime.Controls.Add(this.lblStartTime);
			this.pnlStartEndTime.Controls.Add(this.dtpEndTime);
			this.pnlStartEndTime.Controls.Add(this.cboStartTime);
			this.pnlStartEndTime.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlStartEndTime.Location = new System.Drawing.Point(0, 60);
			this.pnlStartEndTime.Name = "pnlStartEndTime";
			this.pnlStartEndTime.Size = new System.Drawing.Size(686, 52);
			this.inboxControlStyler1.SetStyleSettings(this.pnlStartEndTime, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.pnlStartEndTime.TabIndex = 20;
			// 
			// pnlSubjectLocation
			// 
			this.pnlSubjectLocation.BackColor = System.Drawing.Color.Transparent;
			this.pnlSubjectLocation.Controls.Add(this.cboLocation);
			this.pnlSubjectLocation.Controls.Add(this.lblLocation);
			this.pnlSubjectLocation.Controls.Add(this.txtSubject);
			this.pnlSubjectLocation.Controls.Add(this.lblSubject);
			this.pnlSubjectLocation.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlSubjectLocation.Name = "pnlSubjectLocation";
			this.pnlSubjectLocation.Size = new System.Drawing.Size(686, 60);
			this.inboxControlStyler1.SetStyleSettings(this.pnlSubjectLocation, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.pnlSubjectLocation.TabIndex = 21;
			// 
			// cboLocation
			// 
			this.cboLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbmMain.SetContextMenuUltra(this.cboLocation, TOOL_KEY_EDIT);
			this.cboLocation.Location = new System.Drawing.Point(112, 32);
			this.cboLocation.Name = "cboLocation";
			this.cboLocation.Size = new System.Drawing.Size(568, 22);
			this.cboLocation.TabIndex = 3;
			this.cboLocation.Text = "cboLocation";
			this.cboLocation.TextChanged += new System.EventHandler(this.ControlTextChanged);
			this.cboLocation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnButtonDown);
			// 
			// lblSubject
			// 
			appearance10.BackColor = System.Drawing.Color.Transparent;
			this.lblSubject.Appearance = appearance10;
			this.lblSubject.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.lblSubject.Location = new System.Drawing.Point(8, 8);
			this.lblSubject.Name = "lblSubject";
			this.lblSubject.Size = new System.Drawing.Size(96, 16);
			this.lblSubject.TabIndex = 0;
			this.lblSubject.Text = "Sub&ject:";
			// 
			// tbmMain
			// 
			this.tbmMain.AlwaysShowMenusExpanded = Infragistics.Win.DefaultableBoolean.True;
			this.tbmMain.DesignerFlags = 1;
			this.tbmMain.DockWithinContainer = this;
			this.tbmMain.ShowFullMenusDelay = 500;
			this.tbmMain.ShowQuickCustomizeButton = false;
			this.tbmMain.Style = Infragistics.Win.UltraWinToolbars.ToolbarStyle.OfficeXP;
			ultraToolbar1.DockedColumn = 0;
			ultraToolbar1.DockedRow = 0;
			ultraToolbar1.IsMainMenuBar = true;
			ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowDockTop = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.AllowHiding = Infragistics.Win.DefaultableBoolean.False;
			ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			ultraToolbar1.Text = "MainMenu";
			ultraToolbar1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            popupMenuTool2});
			ultraToolbar2.DockedColumn = 0;
			ultraToolbar2.DockedRow = 1;
			ultraToolbar2.Settings.CaptionPlacement = Infragistics.Win.TextPlacement.BelowImage;
			ultraToolbar2.Text = "toolbarMain";
			buttonTool1.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.True;
			buttonTool2.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.True;
			buttonTool3.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.True;
			buttonTool4.InstanceProps.Visible = Infragistics.Win.DefaultableBoolean.True;
			ultraToolbar2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4});
			this.tbmMain.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
			this.tbmMain.ToolbarSettings.AllowDockBottom = Infragistics.Win.DefaultableBoolean.False;
			this.tbmMain.ToolbarSettings.AllowDockLeft = Infragistics.Win.DefaultableBoolean.False;
			this.tbmMain.ToolbarSettings.AllowDockRight = Infragistics.Win.DefaultableBoolean.False;
			this.tbmMain.ToolbarSettings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
			this.tbmMain.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			this.tbmMain.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			popupMenuTool3.SharedProps.Caption = "&File";
			buttonTool7.InstanceProps.IsFirstInGroup = true;
			popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7});
			buttonTool8.SharedProps.Caption = "&Save";
			buttonTool8.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
			buttonTool9.SharedProps.Caption = "&Delete";
			buttonTool9.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
			buttonTool10.SharedProps.Caption = "&Close";
			buttonTool10.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.F4 | System.Windows.Forms.Keys.Alt)));
			popupMenuTool4.SharedProps.Caption = "&Edit";
			buttonTool12.InstanceProps.IsFirstInGroup = true;
			buttonTool15.InstanceProps.IsFirstInGroup = true;
			popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool11,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15});
			buttonTool16.SharedProps.Caption = "&Undo";
			buttonTool16.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
			buttonTool17.SharedProps.Caption = "Cu&t";
			buttonTool17.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
			buttonTool18.SharedProps.Caption = "&Copy";
			buttonTool18.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			buttonTool19.SharedProps.Caption = "&Paste";
			buttonTool19.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
			buttonTool20.SharedProps.Caption = "Select &All";
			buttonTool20.SharedProps.Shortcut = ((System.Windows.Forms.Shortcut)((System.Windows.Forms.Keys.A | System.Windows.Forms.Keys.Control)));
			appearance11.BackColor = System.Drawing.Color.Transparent;
			appearance11.Image = ((object)(resources.GetObject("appearance11.Image")));
			buttonTool21.SharedProps.AppearancesSmall.Appearance = appearance11;
			buttonTool21.SharedProps.Caption = "Save and Close";
			buttonTool21.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance12.Image = ((object)(resources.GetObject("appearance12.Image")));
			buttonTool22.SharedProps.AppearancesSmall.Appearance = appearance12;
			buttonTool22.SharedProps.Caption = TOOL_KEY_DELETE;
			buttonTool22.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance13.Image = ((object)(resources.GetObject("appearance13.Image")));
			buttonTool23.SharedProps.AppearancesSmall.Appearance = appearance13;
			buttonTool23.SharedProps.Caption = TOOL_KEY_RECURRENCE;
			buttonTool23.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			appearance14.Image = ((object)(resources.GetObject("appearance14.Image")));
			buttonTool24.SharedProps.AppearancesSmall.Appearance = appearance14;
			buttonTool24.SharedProps.Caption = TOOL_KEY_REFRESH;
			buttonTool24.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageOnlyOnToolbars;
			this.tbmMain.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool3,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            popupMenuTool4,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            buttonTool23,
            buttonTool24});
			this.tbmMain.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.tbmMain_ToolClick);
			this.tbmMain.BeforeToolDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventHandler(this.tbmMain_BeforeToolDropdown);
			// 
			// AppointmentDialog_Fill_Panel
			// 
			this.AppointmentDialog_Fill_Panel.Controls.Add(this.grpMain);
			this.AppointmentDialog_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.AppointmentDialog_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.AppointmentDialog_Fill_Panel.Location = new System.Drawing.Point(0, 50);
			this.AppointmentDialog_Fill_Panel.Name = "AppointmentDialog_Fill_Panel";
			this.AppointmentDialog_Fill_Panel.Size = new System.Drawing.Size(688, 356);
			this.inboxControlStyler1.SetStyleSettings(this.AppointmentDialog_Fill_Panel, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.False));
			this.AppointmentDialog_Fill_Panel.TabIndex = 17;
			// 
			// grpMain
			// 
			this.grpMain.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular;
			this.grpMain.Controls.Add(this.pnlStandard);
			this.grpMain.Controls.Add(this.pnlWarning);
			this.grpMain.Dock = System.Windows.Forms.DockStyle.Fill;
			this.grpMain.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopLeft;
			this.grpMain.Name = "grpMain";
			this.grpMain.Size = new System.Drawing.Size(688, 356);
			this.grpMain.TabIndex = 16;
			this.grpMain.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2003;
			// 
			// _AppointmentDialog_Toolbars_Dock_Area_Left
			// 
			this._AppointmentDialog_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AppointmentDialog_Toolbars_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._AppointmentDialog_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
			this._AppointmentDialog_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AppointmentDialog_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 50);
			this._AppointmentDialog_Toolbars_Dock_Area_Left.Name = "_AppointmentDialog_Toolbars_Dock_Area_Left";
			this._AppointmentDialog_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 356);
			this._AppointmentDialog_Toolbars_Dock_Area_Left.ToolbarsManager = this.tbmMain;
			// 
			// _AppointmentDialog_Toolbars_Dock_Area_Right
			// 
			this._AppointmentDialog_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AppointmentDialog_Toolbars_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._AppointmentDialog_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
			this._AppointmentDialog_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AppointmentDialog_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(688, 50);
			this._AppointmentDialog_Toolbars_Dock_Area_Right.Name = "_AppointmentDialog_Toolbars_Dock_Area_Right";
			this._AppointmentDialog_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 356);
			this._AppointmentDialog_Toolbars_Dock_Area_Right.ToolbarsManager = this.tbmMain;
			// 
			// _AppointmentDialog_Toolbars_Dock_Area_Top
			// 
			this._AppointmentDialog_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AppointmentDialog_Toolbars_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._AppointmentDialog_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
			this._AppointmentDialog_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AppointmentDialog_Toolbars_Dock_Area_Top.Name = "_AppointmentDialog_Toolbars_Dock_Area_Top";
			this._AppointmentDialog_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(688, 50);
			this._AppointmentDialog_Toolbars_Dock_Area_Top.ToolbarsManager = this.tbmMain;
			// 
			// _AppointmentDialog_Toolbars_Dock_Area_Bottom
			// 
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(158)), ((System.Byte)(190)), ((System.Byte)(245)));
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 406);
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.Name = "_AppointmentDialog_Toolbars_Dock_Area_Bottom";
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(688, 0);
			this._AppointmentDialog_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.tbmMain;
			// 
			// inboxControlStyler1
			// 
			this.inboxControlStyler1.ApplyAppStyling = Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.DoNotApplyIGAppStyling;
			// 
			// AppointmentDialog
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(688, 406);
			this.Controls.Add(this.AppointmentDialog_Fill_Panel);
			this.Controls.Add(this._AppointmentDialog_Toolbars_Dock_Area_Left);
			this.Controls.Add(this._AppointmentDialog_Toolbars_Dock_Area_Right);
			this.Controls.Add(this._AppointmentDialog_Toolbars_Dock_Area_Top);
			this.Controls.Add(this._AppointmentDialog_Toolbars_Dock_Area_Bottom);
			this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.Name = "AppointmentDialog";
			this.inboxControlStyler1.SetStyleSettings(this, new Infragistics.Win.AppStyling.Runtime.InboxControlStyleSettings("", Infragistics.Win.DefaultableBoolean.Default));
			this.Text = "Appointment";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.AppointmentDialog_Closing);
			this.Load += new System.EventHandler(this.AppointmentDialog_Load);
			this.Closed += new System.EventHandler(this.AppointmentDialog_Closed);
			this.ultraTabPageControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtDescription)).EndInit();
			this.ultraTabPageControl2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.txtActionParameters)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboActionCommand)).EndInit();
			this.pnlWarning.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cboEndTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtSubject)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboStartTime)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cboReminderTime)).EndInit();
			this.pnlStandard.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.tabDescAction)).EndInit();
			this.tabDescAction.ResumeLayout(false);
			this.pnlReminderInfo.ResumeLayout(false);
			this.pnlRecurrenceDescription.ResumeLayout(false);
			this.pnlStartEndTime.ResumeLayout(false);
			this.pnlSubjectLocation.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cboLocation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.tbmMain)).EndInit();
			this.AppointmentDialog_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.grpMain)).EndInit();
			this.grpMain.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.inboxControlStyler1)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region CombineDateAndTime

		/// <summary>
		/// Takes year, month and day from date and hour, minute and second from time. Milliseconds
		/// and smaller ticks are dropped, so D at 08:00 combined with a time of 13:45:20.500 gives
		/// D at 13:45:20.
		/// </summary>
		private DateTime CombineDateAndTime(DateTime date, DateTime time)
		{
			return new DateTime(
				date.Year, 
				date.Month,
				date.Day,
				time.Hour,
				time.Minute,
				time.Second);
		}

		#endregion CombineDateAndTime

		#region InitializeLabels

		private void InitializeLabels()
		{
		}

		#endregion InitializeLabels

		#region InitializeCombos

		/// <summary>
		/// Rebuilds the location and program dropdown suggestions from every appointment in the
		/// calendar. Empty values are skipped, and a value is added only when FindString reports no
		/// existing match. The Action is read only when HasAction is true.
		/// </summary>
		private void InitializeCombos()
		{
			this.cboLocation.Items.Clear();
			this.cboActionCommand.Items.Clear();

			Appointment tempApt;
			for(AppointmentEnumerator enumerator = owningCalendarInfo.Appointments.GetEnumerator();
				enumerator.MoveNext();)
			{
				tempApt = enumerator.Current;

				#region Set Item Data for dropdowns

				string location = tempApt.Location;

				if ( location != null && location.Length > 0 )
				{
					if ( this.cboLocation.FindString( location ) < 0 )
						this.cboLocation.Items.Add( location );
				}

				AppointmentAction appointmentAction = tempApt.HasAction ? tempApt.Action : null;

				string command = appointmentAction != null ? appointmentAction.Command : null;

				if ( command != null && command.Length > 0 )
				{
					if ( this.cboActionCommand.FindString( command ) < 0 )
						this.cboActionCommand.Items.Add( command );
				}

				#endregion Set Item Data for dropdowns
			}//ENDFOR
		}

		#endregion InitializeCombos

		#region InitializeTimeCombos
		/// <summary>
		/// Fills the start and end time combos with the same list of times supplied by the calendar
		/// info, so both offer identical choices. ParseStartTime and ParseEndTime do nothing until
		/// these lists have items.
		/// </summary>
		private void InitializeTimeCombos()
		{
			this.cboStartTime.Items.Clear();
			this.cboEndTime.Items.Clear();

			ArrayList timeArray = new ArrayList(48);

			UltraCalendarInfo.PopulateListWithAppointmentTimes(this.owningCalendarInfo, timeArray);

			foreach(object timeString in timeArray)
			{
				this.cboStartTime.Items.Add(timeString);
				this.cboEndTime.Items.Add(timeString);
			}
		}
		#endregion InitializeTimeCombos

		#region DoesDateIntersectWithLogicalDay

		/// <summary>
		/// With no calendar info every date counts as valid. Otherwise the answer comes from the
		/// calendar's logical-day test, which SaveItem uses to block saves that fall outside any
		/// logical day.
		/// </summary>
		private bool DoesDateIntersectWithLogicalDay(DateTime dateToTest)
		{
			if (null == this.owningCalendarInfo)
				return true;

			return this.owningCalendarInfo.DoesDateIntersectWithAnyLogicalDay(dateToTest);
		}
		#endregion DoesDateIntersectWithLogicalDay

		#region InitializeReminderCombo
		/// <summary>
		/// Offers a fixed set of reminder lead times, from zero minutes through twelve hours and
		/// one or two days. SaveItem turns the chosen text back into a SnoozeTimeItem, and
		/// InitializeFromAppointment writes the text of one built from the stored units and
		/// interval.
		/// </summary>
		private void InitializeReminderCombo()
		{
			this.cboReminderTime.Items.Clear();
			SnoozeTimeItem[] snoozeTimes = { 
											   new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 0),
											   new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 5),
											   new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 10),
											   new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 15), 
											   new SnoozeTimeItem(DisplayIntervalUnits.Minutes, 30),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 1), 
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 2),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 3),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 4),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 5),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 6),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 7),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 8),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 9),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 10),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 11),
											   new SnoozeTimeItem(DisplayIntervalUnits.Hours, 12),
											   new SnoozeTimeItem(DisplayIntervalUnits.Days, 1),
											   new SnoozeTimeItem(DisplayIntervalUnits.Days, 2)
										   };

			foreach (SnoozeTimeItem snoozeTime in snoozeTimes )
				this.cboReminderTime.Items.Add(snoozeTime);

		}

		#endregion InitializeReminderCombo

		#region SubObjectDisposedEventHandler
		/// <summary>
		/// Cached for the same reason as SubObjectPropChangeHandler: it lets SaveItem and Closing
		/// detach exactly the delegate that was attached.
		/// </summary>
		private SubObjectDisposedEventHandler SubObjectDisposedEventHandler
		{
			get
			{
				if (null == this.subObjectDisposedEventHandler)
					this.subObjectDisposedEventHandler = new SubObjectDisposedEventHandler(this.OnSubObjectDisposedChanged);

				return this.subObjectDisposedEventHandler;
			}
		}
		#endregion SubObjectDisposedEventHandler

		#region OnSubObjectDisposedChanged
		/// <summary>
		/// Runs when the edited appointment is disposed elsewhere. Setting deleted first makes the
		/// Closing handler skip the save prompt, because there is nothing left to save into.
		/// </summary>
		protected void OnSubObjectDisposedChanged(SubObjectBase notifier)
		{
			this.deleted = true;
			this.Close();

		}
		#endregion OnSubObjectDisposedChanged

		#region Warn
		void Warn(WarningType warningType)
		{
			// A count of -1 means "no count supplied". For RecurrenceConflict this keeps the
			// previous banner text.
			this.Warn(warningType, -1);
		}
		void Warn(WarningType warningType, int conflicts)
		{
			// Returning when the state is unchanged avoids a relayout on every keystroke. That is
			// why CheckForConflicts resets the state to Uninitialized before a recurrence check,
			// so a changed conflict count still refreshes the text.
			if (warningType == this.currentWarningState)
				return;

			switch(warningType)
			{
				case WarningType.AppoinmentConflict:
					this.lblWarning.Text			= SR.GetString("AppointmentDialogWarningConflict");
					break;
				case WarningType.PastAppointment:
					this.lblWarning.Text			= SR.GetString("AppointmentDialogWarningPastAppointment");
					break;
				case WarningType.AdjacentAppointment:
					this.lblWarning.Text			= SR.GetString("AppointmentDialogWarningAdjacentAppointment");
					break;
				case WarningType.AllOccurrencesInPast:
					this.lblWarning.Text			= SR.GetString("AppointmentDialogWarningAllOccurrencesInPast");
					break;
				case WarningType.RecurrenceConflict:					

					// Count 0 selects the unknown-count text, 1 the single text, and anything
					// larger the multiple text formatted with the number. For example, 3 conflicts
					// show the multiple message with 3.
					if (conflicts != -1)
					{
						if (0 == conflicts)
							this.lblWarning.Text	= SR.GetString("AppointmentDialogWarningConflictingRecurrence_Unknown");
						else if (1 == conflicts)
							this.lblWarning.Text	= SR.GetString("AppointmentDialogWarningConflictingRecurrence_Single");
						else
							this.lblWarning.Text	= SR.GetString("AppointmentDialogWarningConflictingRecurrence_Multiple", conflicts);
					}
					break;
				// None leaves the text as it was. ShowAndRepositionWarning hides the panel in that
				// case.
				case WarningType.None:
					break;
			}

			// The new state is recorded before the layout call, because ShowAndRepositionWarning
			// reads currentWarningState.
			this.currentWarningState		= warningType;

			this.ShowAndRepositionWarning();
		}
		#endregion Warn
				
		#region ShowAndRepositionWarning
		/// <summary>
		/// With no warning, the banner is hidden and pnlStandard moves up into its place, with
		/// height = client height − (4 + top). A 406-pixel client with top 0 gives 402. Otherwise
		/// the banner is shown once and pnlStandard starts 4 pixels below it: a banner at Y 0 with
		/// height 20 gives top 24 and height 406 − 28 = 378.
		/// </summary>
		private void ShowAndRepositionWarning()
		{
			if (WarningType.None == this.currentWarningState)
			{
				this.SuspendLayout();
				this.pnlWarning.Visible							= false;

				this.pnlStandard.Location						= this.pnlWarning.Location;
				this.pnlStandard.Height							= ClientSize.Height - (panelBuffer + this.pnlStandard.Location.Y);
				this.ResumeLayout();
			}
			else
			{
				// When the banner is already showing, only its text changed in Warn, so the layout
				// stays as it is.
				if (this.pnlWarning.Visible)
					return;

				this.SuspendLayout();
				this.pnlWarning.Visible							= true;

				this.pnlStandard.Top							= (this.pnlWarning.Location).Y + this.pnlWarning.Height + panelBuffer;
				this.pnlStandard.Height							= ClientSize.Height - (panelBuffer+ this.pnlStandard.Location.Y);

				this.ResumeLayout();
			}
		}
		#endregion ShowAndRepositionWarning

		#region CheckForConflicts
		/// <summary>
		/// A recurring appointment is judged by its pattern, using the working copy when there is
		/// one: all occurrences past, pattern conflicts, or nothing. Otherwise the current start
		/// and end are checked for being in the past, then compared with every other appointment
		/// for overlap or touching edges. The result goes to Warn.
		/// </summary>
		private void CheckForConflicts()
		{
			// First determine if we don't need to do anything
			//

			AppointmentRecurrence currentRecurrence = this.appointmentRecurrence != null
				? this.appointmentRecurrence
				: this.ExistingRecurrence;

			if (currentRecurrence != null)
			{
				//	There are no occurrences to check because they are
				//	all in the past.
				//
				if (currentRecurrence.EndOfRecurrence < DateTime.Now)
				{
					this.Warn(WarningType.AllOccurrencesInPast);
					return;
				}

				// Forces Warn to redraw even if the previous state was also RecurrenceConflict,
				// because the count may differ.
				this.currentWarningState = WarningType.Uninitialized;

				int confictCount = 0;

				if ( currentRecurrence.HasConflicts( out confictCount ) )
				{
					this.Warn( WarningType.RecurrenceConflict, confictCount );
					return;
				}

				this.Warn( WarningType.None );

				return;
			}		

			// Because && binds tighter than ||, a timed appointment is past when its end is before
			// now, and an all-day one only when its end is before the start of today. A timed
			// appointment ending at 09:00 when it is 10:00 is past; an all-day one ending at 09:00
			// today is not.
			DateTime adjustedEndValue				= EndTimeValue;

			if (adjustedEndValue < DateTime.Now && !this.chkAllDayEvent.Checked ||
				adjustedEndValue < UltraCalendarInfo.ForceEarliestTimeOfDay(DateTime.Now))
			{
				this.Warn(WarningType.PastAppointment);
				return;
			}

			bool	conflict = false;
			bool	adjacent = false;

			// All-day appointments are never checked for overlaps, and in the loop other all-day
			// appointments are skipped as well.
			if ( !this.chkAllDayEvent.Checked )
			{
				DateTime adjustedStartValue	= this.StartTimeValue;
				Appointment tempAppointment			= null;

				for(AppointmentEnumerator myEnum = owningCalendarInfo.Appointments.GetEnumerator();
					myEnum.MoveNext();)
				{
					tempAppointment					= myEnum.Current;

					// Skips the edited appointment itself (for a new one, appointment is null so
					// nothing is skipped). It then only compares appointments whose owner the
					// initial appointment is associated with.
					if (tempAppointment != appointment)
					{
						//	If the parent AppointmentsCollection is associated with a data
						//	source, don't consider possible conflicts with Appointments created 
						//	from other data sources.
						//
						if (null == this.initialAppointment || this.initialAppointment.IsAssociatedWithOwner(tempAppointment.Owner))
						{
							if (!tempAppointment.AllDayEvent)
							{
								// The XOR marks touching edges as adjacent only when exactly one
								// edge touches. For example, 10:00–11:00 next to 11:00–12:00 is
								// adjacent. The loop keeps going, because a later overlap still
								// wins.
								if ((adjustedEndValue == tempAppointment.StartDateTime) ^
									(adjustedStartValue == tempAppointment.EndDateTime))
								{
									adjacent		= true;
								}
								else if ((adjustedStartValue >= tempAppointment.StartDateTime && adjustedStartValue <= tempAppointment.EndDateTime) ||
										(adjustedEndValue >= tempAppointment.StartDateTime && adjustedEndValue <= tempAppointment.EndDateTime) ||
										(adjustedStartValue < tempAppointment.StartDateTime && adjustedEndValue > tempAppointment.EndDateTime))
								{
									// Overlap uses inclusive bounds plus full containment:
									// 10:00–11:00 against 10:30–12:00 hits the end test. The first
									// conflict ends the loop, since nothing can outrank it.
									conflict		= true;
									break;
								}
							}
						}
					}
				}
			}

			if (conflict)
				this.Warn(WarningType.AppoinmentConflict);
			else if (adjacent)
				this.Warn(WarningType.AdjacentAppointment);
			else
				this.Warn(WarningType.None);
		}
		#endregion CheckForConflicts

		#region UpdateCaption

		/// <summary>
		/// Picks one of eight title strings from three facts: whether the subject is empty, whether
		/// this is an all-day event (only when the calendar allows them), and whether it is locked.
		/// A new, unsaved appointment never counts as locked because appointment is null.
		/// </summary>
		private void UpdateCaption()
		{
			string newText			= string.Empty;
			
			bool bAllDayEvent	=  this.chkAllDayEvent.Checked &&
										this.owningCalendarInfo.AllowAllDayEvents;
			bool bLocked		= null != this.appointment && 
									this.appointment.LockedResolved;

			if (this.txtSubject.Text == null || this.txtSubject.Text.Length == 0)
			{
				if ( bAllDayEvent && bLocked )
					newText = SR.GetString("AppointmentDialogTitleAllDayEventUntitledLocked");
				else if (bAllDayEvent)
					newText = SR.GetString("AppointmentDialogTitleAllDayEventUntitled"   );
				else if ( bLocked )
					newText = SR.GetString("AppointmentDialogTitleAppointmentUntitledLocked");
				else
					newText = SR.GetString("AppointmentDialogTitleAppointmentUntitled"   );
			}
			else
			{
				if (bAllDayEvent && bLocked)
					newText = SR.GetString("AppointmentDialogTitleAllDayEventLocked", this.txtSubject.Text);
				else if (bAllDayEvent)
					newText = SR.GetString("AppointmentDialogTitleAllDayEvent", this.txtSubject.Text	);
				else if (bLocked)
					newText = SR.GetString("AppointmentDialogTitleAppointmentLocked",this.txtSubject.Text 	);
				else
					newText = SR.GetString("AppointmentDialogTitleAppointment", this.txtSubject.Text	);
			}
			
			this.Text = newText;
		}

		#endregion UpdateCaption

		#region ControlTextChanged
		/// <summary>
		/// Shared TextChanged handler for most editors. Any change marks the dialog dirty; a change
		/// from a start or end control also flags appointmentTimeChanged for SaveItem's logical-day
		/// handling.
		/// </summary>
		private void ControlTextChanged(object sender, System.EventArgs e)
		{
			this.contentsChanged = true;

			//Check to see if the Appointment Time Changed
			if (sender == this.dtpStartTime		||
				sender == this.dtpEndTime		||
				sender == this.calStartTime		||
				sender == this.calEndTime		||
				sender == this.cboStartTime		||
				sender == this.cboEndTime)
			{
				this.appointmentTimeChanged = true;
			}

		}

		#endregion ControlTextChanged

		#region SaveItem
		/// <summary>
		/// Returns false when nothing was saved and a pending close should be cancelled, which the
		/// Closing handler relies on, and true when validation ran. Flow: parse the times, reject
		/// bad values, build a detached copy, raise the validation event, copy the result into the
		/// live appointment or add a new one, apply the recurrence result, then close or reload the
		/// controls.
		/// </summary>
		private bool SaveItem(bool closeAfterSave)
		{
			// if our calendar was disposed, we exit
			if ( this.owningCalendarInfo == null || owningCalendarInfo.IsDisposed)
				return false;


			// An unchanged appointment that is already in a calendar needs no save. It closes if
			// asked and reports false.
			if (this.appointment != null && 
				this.appointment.CalendarInfo != null &&
				this.contentsChanged == false)
			{
				if (closeAfterSave)
					this.Close();

				return false;
			}


			// Pushes whatever is typed in the time combos into the date controls, so that
			// StartTimeValue and EndTimeValue below include edits not yet committed by Leave.
			this.ParseStartTime(true);
			this.ParseEndTime(true);

			DateTime startTime					= this.StartTimeValue;
			DateTime endTime					= this.EndTimeValue;

			// Equal start and end pass (a zero-length appointment); only an end before the start
			// is refused.
			if (startTime > endTime)
			{
				MessageBox.Show(this, SR.GetString("AppointmentDialogEndTimeBeforeStartTimeError"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				return false;
			}

			// Defaults stored on the appointment when the reminder is off: 15 minutes.
			int snoozeInterval = 15;
			DisplayIntervalUnits snoozeIntervalUnits = DisplayIntervalUnits.Minutes;

			SnoozeTimeItem newSnoozeTimeItem;

			if (this.chkReminder.Checked) 
			{
				try
				{
					// Uses SnoozeTimeItem's explicit conversion from the combo text. Text that
					// does not name a valid interval raises InvalidCastException and aborts the
					// save with a message.
					newSnoozeTimeItem				= (SnoozeTimeItem)this.cboReminderTime.Text;
				}
				catch(InvalidCastException)
				{
					MessageBox.Show(this, SR.GetString("AppointmentDialogReminderTimeInvalid"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

					return false;
				}

				newSnoozeTimeItem.GetDisplayIntervals(out snoozeIntervalUnits, out snoozeInterval);

				// The reminder would already have fired. For a series, the reminder stays on if
				// the series still runs and is turned off silently if it has ended. For a single
				// appointment the user is asked: No aborts the save, Yes saves with the reminder
				// off.
				if (newSnoozeTimeItem.GetReminderTimeFromDate(startTime) < DateTime.Now)
				{
					AppointmentRecurrence recurrence = this.appointmentRecurrence != null
						? this.appointmentRecurrence
						: this.ExistingRecurrence;

					if (null != recurrence)
					{
						if (recurrence.EndOfRecurrence < DateTime.Now)
						{
							chkReminder.Checked = false;
						}
						else
						{
							chkReminder.Checked = true;
						}	

					}
					else
					{
						DialogResult result = MessageBox.Show(this, SR.GetString("AppointmentDialogReminderTimePastError", this.txtSubject.Text), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

						if(result == DialogResult.No)
							return false;

						chkReminder.Checked = false;
					}
				}
			}

			Appointment tempAppointment			= null;

			if (this.appointment == null)
			{
				// New appointment built from the controls. It takes the owner of the template
				// appointment, so an appointment started from a particular owner's view stays with
				// that owner.
				tempAppointment						= new Appointment(owningCalendarInfo, startTime, endTime, this.txtSubject.Text);
				
				// When saving a new appointment and we have an initial appointment (i.e. not one that was doubleclicked),
				// use it to determine the owner of the one to be saved. It should be associated with the same if the 
				// user is adding it from a dblclick in one of the views.
				//
				if (this.initialAppointment != null)
					tempAppointment.Owner = this.initialAppointment.Owner;
			}
			else
			{
				// Edits go to a clone detached from any calendar, so nothing changes on the live
				// appointment until validation allows the save.
				tempAppointment						= appointment.InternalClone();

				// make sure our clone isn't associated with the dialog
				tempAppointment.InitCalendarInfo(null);

				tempAppointment.StartDateTime		= StartTimeValue;
				tempAppointment.EndDateTime			= EndTimeValue;
				tempAppointment.Subject				= this.txtSubject.Text;

			}//ENDIF
			
			// The remaining fields are copied the same way for both branches.
			tempAppointment.Location			= this.cboLocation.Text;
			tempAppointment.AllDayEvent			= this.chkAllDayEvent.Checked;
			tempAppointment.Description			= this.txtDescription.Text;
			tempAppointment.BarColor			= this.picBarColor.BackColor;
			tempAppointment.Reminder.DisplayInterval		= snoozeInterval;
			tempAppointment.Reminder.DisplayIntervalUnits	= snoozeIntervalUnits;
			tempAppointment.Reminder.Enabled	= this.chkReminder.Checked;
			tempAppointment.Action.Command		= this.cboActionCommand.Text;
			tempAppointment.Action.Parameters	= this.txtActionParameters.Text;
			tempAppointment.Action.Enabled		= this.chkActionEnabled.Checked;

			// The event arguments carry the proposed state, the original appointment (null for a
			// new one) and whether to close. Handlers may rewrite SaveChanges, CloseDialog and
			// Message.
			ValidateAppointmentEventArgs validateAppointmentArgs = new ValidateAppointmentEventArgs(tempAppointment, this.appointment, closeAfterSave);

			// With a logical-day offset, an all-day appointment is moved into the logical day. The
			// first test reduces to datesModified being false (not yet in a calendar), so the move
			// applies to new appointments or when the times were edited.
			if (this.owningCalendarInfo.IsLogicalDayDifferent &&
				tempAppointment.AllDayEvent)
			{
				bool datesModified		= null != this.appointment && 
										null != this.appointment.CalendarInfo;

				if (false != datesModified == false ||
					this.appointmentTimeChanged)
					tempAppointment.MoveIntoToLogicalDay(this.owningCalendarInfo);
			}

			// Both ends must fall in some logical day. For an existing appointment whose times
			// were not touched, the test is skipped by forcing both results true.
			bool isStartOnWorkDay		= this.DoesDateIntersectWithLogicalDay(tempAppointment.StartDateTime);
			bool isEndOnWorkDay			= this.DoesDateIntersectWithLogicalDay(tempAppointment.EndDateTime);

			if (this.appointmentTimeChanged == false && 
				this.appointment != null &&
				this.appointment.CalendarInfo != null)
			{
				isStartOnWorkDay = true;
				isEndOnWorkDay = true;
			}

			// Any end outside a logical day defaults to neither saving nor closing. The message
			// below says which end failed, and the event handler may still override all three
			// values.
			if (false == isStartOnWorkDay ||
				false == isEndOnWorkDay)
			{
				validateAppointmentArgs.CloseDialog		= false;
				validateAppointmentArgs.SaveChanges		= false;
			}

			if  (false == isStartOnWorkDay &&
				 false == isEndOnWorkDay)
				validateAppointmentArgs.Message = SR.GetString("AppointmentDialog_ValidateAppointment_Message_InvalidTime");
			else if (false == isStartOnWorkDay)
				validateAppointmentArgs.Message = SR.GetString("AppointmentDialog_ValidateAppointment_Message_LogicalDayOffset");
			else if (false == isEndOnWorkDay)
				validateAppointmentArgs.Message = SR.GetString("AppointmentDialog_ValidateAppointment_Message_LogicalDayDuration");
			else
				validateAppointmentArgs.Message = string.Empty;

			// The owning calendar raises its validation event here, and the results are read back
			// from the arguments afterwards.
			this.owningCalendarInfo.FireValidateAppointment(validateAppointmentArgs);

			// Shown after the event so that a handler can clear or replace the message.
			if (validateAppointmentArgs.Message != null && validateAppointmentArgs.Message.Length > 0)
			{
				string caption = SR.GetString("AppointmentDialog_ValidateAppointment_Title");
				MessageBox.Show(validateAppointmentArgs.Message, caption, MessageBoxButtons.OK);
			}

			// Close without saving. contentsChanged is cleared first so that the Closing handler
			// does not ask to save again.
			if (false == validateAppointmentArgs.SaveChanges && 
				false != validateAppointmentArgs.CloseDialog)
			{
				this.contentsChanged		= false;
				this.Close();
					
				return true;
			}

			// The handlers are detached while the fields are copied, so the dialog's own
			// assignments do not come back through OnSubObjectPropChanged as outside changes. They
			// are attached again afterwards.
			if  (validateAppointmentArgs.SaveChanges && this.appointment != null)
			{
				this.appointment.SubObjectDisposed		-= this.SubObjectDisposedEventHandler;
				this.appointment.SubObjectPropChanged	-= this.subObjectPropChangeHandler;

				if (this.appointment.IsRecurringAppointmentRoot)
				{
					// StartDateTime and EndDateTime of the Root appointment
					// must stay unchanged unless the date has changed. The change to the time component
					// of StartDateTime won't be reflected in the calendar but will cause the tooltip
					// to display that time. Move whatever user did with StartDateTime to the Recurrence.
					this.appointment.SetDateProperties( tempAppointment.StartDateTime, 
						tempAppointment.EndDateTime, false );
				}
				else
				{
					this.appointment.StartDateTime			= tempAppointment.StartDateTime;
					this.appointment.EndDateTime			= tempAppointment.EndDateTime;
				}

				this.appointment.Subject				= tempAppointment.Subject;
				this.appointment.Location				= tempAppointment.Location;
				this.appointment.AllDayEvent			= tempAppointment.AllDayEvent;
				this.appointment.Description			= tempAppointment.Description;
				this.appointment.BarColor				= tempAppointment.BarColor;				
				this.appointment.Reminder.DisplayInterval			= tempAppointment.Reminder.DisplayInterval;
				this.appointment.Reminder.DisplayIntervalUnits		= tempAppointment.Reminder.DisplayIntervalUnits;
				this.appointment.Reminder.Enabled		= tempAppointment.Reminder.Enabled;
				this.appointment.Action.Command			= tempAppointment.Action.Command;
				this.appointment.Action.Parameters		= tempAppointment.Action.Parameters;
				this.appointment.Action.Enabled			= tempAppointment.Action.Enabled;

				this.appointment.SubObjectDisposed		+= this.SubObjectDisposedEventHandler;
				this.appointment.SubObjectPropChanged	+= this.subObjectPropChangeHandler;

				// Everything is saved, so the dirty flag is cleared and a later close will not
				// prompt.
				this.contentsChanged					= false;
			}
			else if (validateAppointmentArgs.SaveChanges && null == this.appointment)
			{
				// The new appointment joins the calendar, becomes the edited appointment with a
				// link back to this dialog (cleared in Closing), and is hooked like an existing
				// one. Later saves therefore update it instead of adding another.
				this.owningCalendarInfo.Appointments.Add(tempAppointment);
				
				this.appointment						= tempAppointment;

				this.appointment.apptDialog				= this;
				
				this.appointment.InitCalendarInfo(owningCalendarInfo);

				this.appointment.SubObjectDisposed		+= this.SubObjectDisposedEventHandler;
				this.appointment.SubObjectPropChanged	+= this.SubObjectPropChangeHandler;
				this.contentsChanged					= false;
			}

			// Removal clears the recurrence on whichever object owns it: the appointment if it is
			// the series root, otherwise its root.
			if (validateAppointmentArgs.SaveChanges && this.recurrenceDialogResult == RecurrenceDialogResult.RemoveRecurrence)
			{
				if ( this.appointment.IsRecurringAppointmentRoot )
					this.appointment.Recurrence = null;
				else if ( null != this.appointment.RecurringAppointmentRoot )
					this.appointment.RecurringAppointmentRoot.Recurrence = null;
			}
			else if (validateAppointmentArgs.SaveChanges && this.recurrenceDialogResult == RecurrenceDialogResult.Ok)
			{
				// An existing recurrence is updated in place from the working copy. Variances are
				// cleared only when the pattern really differs, and the root is notified so its
				// occurrences are rebuilt. Without an existing recurrence, a new one copied from
				// the working copy is attached.
				AppointmentRecurrence appRecurrence = this.ExistingRecurrence;
				
				if ( null != appRecurrence )
				{
					if ( !appRecurrence.IsSameAs(this.appointmentRecurrence) &&
						 appRecurrence.Variances.Count > 0)
					{
						// Clear variances
						appRecurrence.Variances.Clear();	
					}

					appRecurrence.InitializeFrom(this.appointmentRecurrence, false);
					
					if ( this.appointment.IsRecurringAppointmentRoot )
						this.appointment.NotifyRecurrenceChange();
					else if ( null != this.appointment.RecurringAppointmentRoot )
						this.appointment.RecurringAppointmentRoot.NotifyRecurrenceChange();
				}
				else
				{
					AppointmentRecurrence temp = new AppointmentRecurrence();
					temp.InitializeFrom( this.appointmentRecurrence, false );
					this.appointment.Recurrence = temp;					

				}
			}

			// Closing ends the dialog. Otherwise the controls are reloaded. For a new appointment
			// that was not saved, appointment briefly points at the event's appointment so the
			// reload shows the handler's values, then goes back to null so the next save still
			// creates a new one.
			if (validateAppointmentArgs.CloseDialog)
			{
				this.Close();
					
				return true;
			}
			else
			{
				// The appointment should be null if it was never saved and the dialog
				// was accessed via the OnInitializeAppointment event.
				
				if (!validateAppointmentArgs.SaveChanges && this.appointment == null)
				{
					// set this so it can be used below
					this.appointment = validateAppointmentArgs.Appointment;
					
					// reinitialize the UI with the returned appointment
					this.InitializeFromAppointment();
					
					// restore the null appointment.
					this.appointment = null;
				}
				else
				{
					this.InitializeFromAppointment();
				}
			}

			return true;
		}
		#endregion SaveItem

		#region DelayedCheckForConflicts
		/// <summary>
		/// Runs later through BeginInvoke. By then the form may be closed or the appointment
		/// deleted or disposed, so those cases skip the check.
		/// </summary>
		private void DelayedCheckForConflicts()
		{
			if (this.IsDisposed || this.Disposing || this.deleted)
				return;

			if (this.appointment != null && this.appointment.Disposed)
				return;

			this.CheckForConflicts();
		}
		#endregion DelayedCheckForConflicts
				
		#region OnSubObjectPropChanged
		
		// Note: We are currently prompting the user about the change.
		protected virtual void OnSubObjectPropChanged(PropChangeInfo propChangeInfo)
		{
			// do nothing, if disposed
			if (this.IsDisposed)
				return;

			// Changes anywhere in the appointments collection only affect conflicts, so this
			// branch never reloads the editor fields.
			if (propChangeInfo.Source is AppointmentsCollection)
			{
				// For the DB operations such as Dataset.Fill, BaseTable.EndLoadData
				// and DataColumn.ConvertTo, Table.Clear, etc..., check for the trigger
				// being null and apply the changes in the property. Not doing so
				// causes for the schedule, and inadvertently the open dialog, to be
				// out of date.
				// 
				if ( null == propChangeInfo.Trigger )
				{
					// A notification with no trigger comes from bulk data operations. The check
					// runs at once so the banner does not fall out of date.
					this.CheckForConflicts( );
					return;
				}

				// don't do anything while a delayed check is still pending
				//
				if ( asyncCheckForConflicts != null )
				{
					// A deferred check is already queued and will see this change too.
					if (asyncCheckForConflicts.IsCompleted == false)
						return;
				}

				if (! this.IsDisposed && ! Disposing )
				{
					// Only start, end or date changes of the triggering appointment can alter
					// conflicts. Those queue one deferred check that runs after the current
					// message completes, which coalesces bursts of notifications.
					PropChangeInfo firstTriggerInfo = 
						propChangeInfo.FindTrigger(null);

					if (firstTriggerInfo.PropId is PropertyIds)
					{
						PropertyIds propId = (PropertyIds)firstTriggerInfo.PropId;
						switch (propId)
						{
							case PropertyIds.StartDateTime:
							case PropertyIds.EndDateTime:
							case PropertyIds.StartDate:
								asyncCheckForConflicts 
									= BeginInvoke( new MethodInvoker(this.DelayedCheckForConflicts) );
								break;
						}
					}
				}



			}
			else
			{
				// Changes to the edited appointment itself. Visibility is ignored and locking only
				// switches the editors. Reminder changes other than snoozing and enabling, and all
				// other properties, fall through to the reload logic below.
				PropertyIds propId			= (PropertyIds)propChangeInfo.PropId;
				
				switch (propId)
				{
					case PropertyIds.Visible:
						return;
					
					case PropertyIds.Locked:
						this.SetControlsEnabledState(!appointment.LockedResolved);
						return;

					case PropertyIds.Reminder :
												{
													PropChangeInfo trigger = propChangeInfo.Trigger;

													if ( null != trigger )
													{
														propId = (PropertyIds)trigger.PropId;

														switch ( propId )
														{
															case PropertyIds.SnoozeInterval:
															case PropertyIds.SnoozeIntervalUnits:
															case PropertyIds.Snoozed:
															case PropertyIds.SnoozeTime:
																// don't do anything for these values
																return;

															// Enabling or disabling the reminder elsewhere only
															// updates the checkbox and leaves the other edits
															// alone.
															case PropertyIds.Enabled:
																this.chkReminder.Checked
																	= this.appointment.Reminder.Enabled;
																return;
														}
													}
													break;
												}
				}


				// While the user is working in the dialog, they are asked whether to reload, which
				// discards their edits; declining enables Refresh for later. If the dialog is not
				// focused, it reloads silently. During a delete no question is asked.
				if (true == this.Focused)
				{
					// Handling the subobject prop changed through deletion and recurrence
					// dialogs is difficult under new mechanism.
					if ( !isDeleting )
					{
						DialogResult result = MessageBox.Show(this, SR.GetString("AppointmentDialogContentsHaveChanged"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

						if (result == DialogResult.Yes)
							this.InitializeFromAppointment();
						else
							this.tbmMain.Tools[TOOL_KEY_REFRESH].SharedProps.Enabled = true;
					}
				}
				else
					this.InitializeFromAppointment();
			}

			
		}

		#endregion OnSubObjectPropChanged

		#region InitializeFromAppointment
		
		/// <summary>
		/// The the Appointment associated with this dialog instance, this method will
		/// transfer the property values from the Appointment object to the visual components
		/// shown on the Dialog.
		/// </summary>
		private void InitializeFromAppointment()
		{
			//Check if the Appointment is null. If it is, nothing to do.
			//
			if (this.appointment == null)
				return;

			// The duration comes from the appointment and is later used by UpdateStartTimeInfo.
			// Setting the date controls below fires their ValueChanged handlers, which mark the
			// dialog dirty. The flags are therefore reset at the end, after all assignments.
			this.appointmentDuration			= 
				this.appointment.EndDateTime.Subtract(this.appointment.StartDateTime);

			//Now set the start time of the Dialog
			this.dtpStartTime.Value			= appointment.StartDateTime;
			
			// set start and end times
			this.dtpEndTime.Value			= this.appointment.EndDateTime;

			// set up the cals if they are used
			if (null != this.calStartTime)
				this.calStartTime.Value		= this.appointment.StartDateTime;

			if (null != this.calEndTime)
				this.calEndTime.Value		= this.appointment.EndDateTime;

			// The list controls are rebuilt on every reload, so suggestions include appointments
			// added since the dialog opened.
			this.InitializeLabels();
			this.InitializeTimeCombos();
			this.InitializeCombos();
			this.InitializeReminderCombo();

			this.chkAllDayEvent.Checked		= this.appointment.AllDayEvent;
			this.chkReminder.Checked		= this.appointment.Reminder.Enabled;
			this.txtSubject.Text			= this.appointment.Subject;
			this.txtDescription.Text		= this.appointment.Description;
			
			// Time combo texts use the seconds-free TimeFormatString, the same format the parse
			// methods write back.
			this.cboStartTime.Text			= this.dtpStartTime.Value.ToString(TimeFormatString);
			this.cboEndTime.Text			= this.dtpEndTime.Value.ToString(TimeFormatString);
			this.cboLocation.Text			= this.appointment.Location;

			// The text of a SnoozeTimeItem built from the stored units and interval matches the
			// list items, and it parses back through the conversion SaveItem uses.
			this.cboReminderTime.Text		= new SnoozeTimeItem(this.appointment.Reminder.DisplayIntervalUnits, this.appointment.Reminder.DisplayInterval).ToString();
			
			this.picBarColor.BackColor		= this.appointment.BarColor;

			// Without an action, the action fields are cleared and the action checkbox is
			// unchecked.
			if (this.appointment.HasAction)
			{
				this.cboActionCommand.Text		= this.appointment.Action.Command;
				this.txtActionParameters.Text	= this.appointment.Action.Parameters;
				this.chkActionEnabled.Checked	= this.appointment.Action.Enabled;
			}
			else
			{
				this.txtActionParameters.Text	= string.Empty;
				this.cboActionCommand.Text		= string.Empty;
				this.chkActionEnabled.Checked	= false;
			}

			this.UpdateCaption();

			// A locked appointment opens read-only. OnSubObjectPropChanged calls the same method
			// when the lock changes later.
			this.SetControlsEnabledState(!this.appointment.LockedResolved);

			// The flags are cleared only after every control assignment above, since those
			// assignments fire change handlers.
			this.contentsChanged	=
			this.appointmentTimeChanged = false;

			// The banner reflects the freshly loaded times.
			this.CheckForConflicts();
		}
		
		#endregion InitializeFromAppointment

		#region SetControlsEnabledState
		/// <summary>
		/// Focus moves to the tab control before disabling, so focus is not left on a control that
		/// is about to be disabled. The helper calls afterwards recompute the dependent states;
		/// ActionEnabledChanged and ReminderEnabledChange read the checkboxes' Enabled values, so
		/// they must run after those are set.
		/// </summary>
		private void SetControlsEnabledState(bool enabled)
		{

			if ( false == enabled)
				this.ActiveControl			= this.tabDescAction;

			this.txtActionParameters.Enabled	= enabled;
			this.txtDescription.Enabled			= enabled;
			this.txtSubject.Enabled				= enabled;
			this.cboActionCommand.Enabled		= enabled;
			this.cboEndTime.Enabled				= enabled;
			this.cboLocation.Enabled			= enabled;
			this.cboReminderTime.Enabled		= enabled;
			this.cboStartTime.Enabled			= enabled;
			this.btnLoadFileName.Enabled		= enabled;
			this.btnShowColorDialog.Enabled		= enabled;
			this.chkActionEnabled.Enabled		= enabled;
			this.chkAllDayEvent.Enabled			= enabled;
			this.chkReminder.Enabled			= enabled;
			this.dtpEndTime.Enabled				= enabled;
			this.dtpStartTime.Enabled			= enabled;

			if (null != this.calStartTime)
				this.calStartTime.Enabled		= enabled;

			if (null != this.calEndTime)
				this.calEndTime.Enabled			= enabled;

			ActionEnabledChanged();
			
			AllDayEventEnabledChange();

			ReminderEnabledChange();

			this.tbmMain.Enabled = enabled;

			// Do not turn on the ability to change the recurrence if
			// the AllowRecurringAppointments is false.
			//
			foreach(ToolBase tool in tbmMain.Tools)
			{
				// Re-enabling never turns on the Recurrence tool when the calendar forbids
				// recurring appointments. Disabling turns every tool off.
				if (enabled && 
					tool.Key == TOOL_KEY_RECURRENCE && 
					!owningCalendarInfo.AllowRecurringAppointments)
				{
					tool.SharedProps.Enabled = false;
				}
				else
					tool.SharedProps.Enabled = enabled;
			}

		}
		#endregion SetControlsEnabledState

		#region InitializeFileOpenDialog
		/// <summary>
		/// Configures the browse dialog from resources. If any assignment throws (for example, an
		/// invalid filter string), browsing is turned off instead of failing later.
		/// </summary>
		private void InitializeFileOpenDialog( )
		{
			try
			{
				this.openFileDialogAction.DefaultExt	= SR.GetString("AppointmentDialogActionFileDialogDefaultExt"	);
				this.openFileDialogAction.Filter		= SR.GetString("AppointmentDialogActionFileDialogFilter"		);
				this.openFileDialogAction.Title			= SR.GetString("AppointmentDialogActionFileDialogTitle"		);
			}
			catch
			{
				this.canDisplayFileOpenDialog			= false;
			}

		}

		#endregion InitializeFileOpenDialog

		#region DeleteAppointment
		/// <summary>
		/// A dirty dialog asks for confirmation before deleting. A new, unsaved appointment has
		/// nothing to remove, so the dialog simply closes.
		/// </summary>
		private void DeleteAppointment()
		{
			// if our calendar was disposed, we exit
			if ( this.owningCalendarInfo == null || owningCalendarInfo.IsDisposed)
				return;

			if(this.contentsChanged)
			{
				DialogResult result = MessageBox.Show(SR.GetString("AppointmentDialogBeforeDeleteChangedItem"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

				if(result == DialogResult.No)
					return;
			}

			bool bDeletedAppointment = true;

			if (this.appointment != null)
			{
				// Don't want to receive PropChanged notifications in this case
				this.isDeleting = true;

				try
				{
					if ( null != appointment.RecurringAppointmentRoot &&
						null != appointment.RecurringAppointmentRoot.Recurrence)
					{
						// Occurrences of a series are deleted through the calendar info. A false
						// result leaves the dialog open.
						bDeletedAppointment = owningCalendarInfo.DeleteRecurringAppointment( appointment );
					}
					else
					{
						// Read before Remove, because removing a root clears its recurrence. If
						// the appointment really left the collection, the after-recurring-deleted
						// event is raised with the captured flag.
						bool isRecurringRoot = appointment.IsRecurringAppointmentRoot;
						this.owningCalendarInfo.Appointments.Remove(this.appointment);

						// The remove call will cause the appointment to nullify the recurrence collection since
						// the appointment owns that recurrence collection and fires an event that the appointment
						// was removed. If the we had a recurring master appointment that we removed, note that.
						//
						if (isRecurringRoot && !this.owningCalendarInfo.Appointments.Contains(this.appointment))
							this.owningCalendarInfo.FireAfterRecurringAppointmentDeleted(new AfterRecurringAppointmentDeletedEventArgs(this.appointment, false, isRecurringRoot));
					}
				}
				finally
				{
					// Reset in finally, so change notifications resume even if the removal throws.
					this.isDeleting = false;
				}
			}//ENDIF

			if (true == bDeletedAppointment)
			{
				// Marked deleted before Close, so the Closing handler skips its save prompt.
				deleted				= true;
				this.Close();
			}
		}
		#endregion DeleteAppointment

		#region ActionEnabledChanged
		/// <summary>
		/// The action fields are editable only when the checkbox is both checked and enabled, so a
		/// locked appointment keeps them disabled even when its action is on.
		/// </summary>
		private void ActionEnabledChanged()
		{
			bool bActionEnabled = this.chkActionEnabled.Checked && 
									this.chkActionEnabled.Enabled;

			this.txtActionParameters.Enabled	= bActionEnabled;
			this.cboActionCommand.Enabled		= bActionEnabled;
			this.btnLoadFileName.Enabled		= bActionEnabled;
		}
		#endregion ActionEnabledChanged

		#region AllDayEventEnabledChange
		/// <summary>
		/// All-day events hide the time-of-day combos because only the dates matter. The title
		/// changes too, since it names all-day events differently.
		/// </summary>
		private void AllDayEventEnabledChange()
		{
			this.cboStartTime.Visible			= ! this.chkAllDayEvent.Checked;
			this.cboEndTime.Visible				= ! this.chkAllDayEvent.Checked;

			this.UpdateCaption();
		}
        #endregion AllDayEventEnabledChange

		#region ReminderEnabledChange
		/// <summary>
		/// Same rule as the action fields: the reminder time is editable only while its checkbox is
		/// checked and enabled.
		/// </summary>
		private void ReminderEnabledChange()
		{
			this.cboReminderTime.Enabled		= this.chkReminder.Checked && this.chkReminder.Enabled;
		}
		#endregion ReminderEnabledChange

		#region SwapCalendarCombo
		/// <summary>
		/// Replaces a picker with a calendar combo of the same geometry (one pixel taller),
		/// visibility, format and tab order. AllowNull is false so its Value always holds a date.
		/// The handlers move across. A SecurityException is swallowed; when it is thrown before the
		/// field is assigned, the original picker simply stays in use.
		/// </summary>
		private void SwapCalendarCombo(DateTimePicker picker)
		{
			UltraCalendarCombo cal = new UltraCalendarCombo();
			cal.AllowNull = false;

			cal.Size										= new Size(picker.Size.Width, picker.Size.Height + 1);
			cal.Location									= picker.Location;
			cal.Visible										= picker.Visible;
			cal.Enabled										= picker.Enabled;
			cal.Format										= picker.CustomFormat;
			cal.TabIndex									= picker.TabIndex;

			try
			{
				Control parentControl						= ScheduleUtilities.GetParent(picker);

				parentControl.Controls.Remove(picker);
				parentControl.Controls.Add(cal);

				if ( picker == this.dtpStartTime)
				{
					this.calStartTime							= cal;

					this.calStartTime.AfterDropDown				+= new EventHandler(this.dtpStartTime_DropDown );
					this.calStartTime.TextChanged				+= new EventHandler(this.ControlTextChanged);
					this.calStartTime.AfterCloseUp				+= new EventHandler(this.dtpStartTime_CloseUp  );
					this.calStartTime.Leave						+= new EventHandler(this.dtpStartTime_Leave  );
					this.calStartTime.ValueChanged				+= new EventHandler(this.dtpStartTime_ValueChanged  );

					
					this.dtpStartTime.DropDown					-= new EventHandler(this.dtpStartTime_DropDown);
					this.dtpStartTime.TextChanged				-= new EventHandler(this.ControlTextChanged);
					this.dtpStartTime.CloseUp					-= new EventHandler(this.dtpStartTime_CloseUp);
					this.dtpStartTime.Leave						-= new EventHandler(this.dtpStartTime_Leave);
					this.dtpStartTime.ValueChanged				-= new EventHandler(this.dtpStartTime_ValueChanged);
				}
				else if (picker == this.dtpEndTime)
				{
					this.calEndTime							= cal;
				
					this.calEndTime.AfterDropDown			+= new EventHandler(this.dtpEndTime_DropDown );
					this.calEndTime.TextChanged				+= new EventHandler(this.ControlTextChanged);
					this.calEndTime.AfterCloseUp			+= new EventHandler(this.dtpEndTime_CloseUp  );
					this.calEndTime.Leave					+= new EventHandler(this.dtpEndTime_Leave  );
					this.calEndTime.ValueChanged			+= new EventHandler(this.dtpEndTime_ValueChanged  );


					this.dtpEndTime.DropDown				-= new EventHandler(this.dtpEndTime_DropDown);
					this.dtpEndTime.TextChanged				-= new EventHandler(this.ControlTextChanged);
					this.dtpEndTime.CloseUp					-= new EventHandler(this.dtpEndTime_CloseUp);
					this.dtpEndTime.Leave					-= new EventHandler(this.dtpEndTime_Leave);
					this.dtpEndTime.ValueChanged			-= new EventHandler(this.dtpEndTime_ValueChanged);
				}
			}
			catch (System.Security.SecurityException)
			{
			}
		}

		#endregion //SwapCalendarCombo

		#region chkAllDayEvent_CheckedChanged
		/// <summary>
		/// Toggling all-day changes which check applies (past-day and no overlaps), so conflicts
		/// are rechecked before the time combos are shown or hidden.
		/// </summary>
		private void chkAllDayEvent_CheckedChanged(object sender, System.EventArgs e)
		{
			contentsChanged = true;

			this.CheckForConflicts();			
			AllDayEventEnabledChange();
		}
		#endregion chkAllDayEvent_CheckedChanged

		#region chkReminder_CheckedChanged
		/// <summary>
		/// Only changes whether the reminder time can be edited; the value is read at save time.
		/// </summary>
		private void chkReminder_CheckedChanged(object sender, System.EventArgs e)
		{
			contentsChanged = true;

			ReminderEnabledChange();
		}
		#endregion chkReminder_CheckedChanged
		
		#region cboReminderTime_EnabledChanged
		private void cboReminderTime_EnabledChanged(object sender, System.EventArgs e)
		{
			this.cboReminderTime.BackColor = this.cboReminderTime.Enabled 
											? SystemColors.Window
											: SystemColors.Control;

			this.cboReminderTime.ForeColor = this.cboReminderTime.Enabled
											? SystemColors.WindowText
											: SystemColors.GrayText;										
		}
		#endregion cboReminderTime_EnabledChanged

		#region txtSubject_Leave
		/// <summary>
		/// The title is refreshed when focus leaves the subject rather than on every keystroke.
		/// </summary>
		private void txtSubject_Leave(object sender, System.EventArgs e)
		{
			UpdateCaption();
		}
		#endregion txtSubject_Leave

		#region dtpStartTime_ValueChanged
		/// <summary>
		/// Changes made while the dropdown is open are applied on close-up, so the end time is not
		/// shifted repeatedly while the user browses.
		/// </summary>
		private void dtpStartTime_ValueChanged(object sender, System.EventArgs e)
		{
			this.contentsChanged		= true;

			if (!isDTPDropped)
				UpdateStartTimeInfo();
		}
		#endregion dtpStartTime_ValueChanged

		#region dtpStartTime_Leave
		/// <summary>
		/// Leaving also applies the start, catching typed edits that never opened the dropdown.
		/// </summary>
		private void dtpStartTime_Leave(object sender, System.EventArgs e)
		{
			UpdateStartTimeInfo();
		}
		#endregion dtpStartTime_Leave

		#region dtpStartTime_DropDown
		private void dtpStartTime_DropDown(object sender, System.EventArgs e)
		{
			this.isDTPDropped = true;
		}
		#endregion dtpStartTime_DropDown

		#region dtpStartTime_CloseUp
		private void dtpStartTime_CloseUp(object sender, System.EventArgs e)
		{
			isDTPDropped = false;

			UpdateStartTimeInfo();
		}
		#endregion dtpStartTime_CloseUp

		#region UpdateStartTimeInfo
		/// <summary>
		/// Keeps the duration by moving the end. For example, a start of 09:00 with a 1:30 duration
		/// gives an end of 10:30 in the picker, the combo and the end time text. The text is not
		/// overwritten while the user is typing in the end combo.
		/// </summary>
		private void UpdateStartTimeInfo()
		{
			DateTime startTime		= this.StartTimeValue;

			DateTime newEndTime		= startTime.Add(this.appointmentDuration);

			this.dtpEndTime.Value	= newEndTime;
			
			if (null != this.calEndTime )
				this.calEndTime.Value = newEndTime;

			if (false == this.cboEndTime.ContainsFocus)
				this.cboEndTime.Text = newEndTime.ToString(TimeFormatString);

			this.CheckForConflicts();
		}
		#endregion UpdateStartTimeInfo

		#region dtpEndTime_ValueChanged
		private void dtpEndTime_ValueChanged(object sender, System.EventArgs e)
		{			
			this.contentsChanged	= true;

			if (!isDTPDropped)
				UpdateEndTimeInfo();
		}
		#endregion dtpEndTime_ValueChanged

		#region dtpEndTime_Leave
		private void dtpEndTime_Leave(object sender, System.EventArgs e)
		{
			UpdateEndTimeInfo();
		}
		#endregion dtpEndTime_Leave

		#region dtpEndTime_DropDown
		private void dtpEndTime_DropDown(object sender, System.EventArgs e)
		{
			this.isDTPDropped = true;
		}
		#endregion dtpEndTime_DropDown

		#region dtpEndTime_CloseUp
		private void dtpEndTime_CloseUp(object sender, System.EventArgs e)
		{
			isDTPDropped = false;

			UpdateEndTimeInfo();
		}
		#endregion dtpEndTime_CloseUp

		#region UpdateEndTimeInfo
		/// <summary>
		/// Opposite of UpdateStartTimeInfo: editing the end changes the stored duration instead of
		/// moving anything. Start 09:00 and end 11:00 store 2:00. An end before the start gives a
		/// negative span, which SaveItem later rejects.
		/// </summary>
		private void UpdateEndTimeInfo()
		{
			this.appointmentDuration	= this.EndTimeValue.Subtract(this.StartTimeValue);

			this.CheckForConflicts();
		}
		#endregion UpdateEndTimeInfo

		#region ParseStartTime
		/// <summary>
		/// Applies the start time combo text. It does nothing until the time list is filled. On a
		/// parse error it shows a message and, when restoreTextOnError is true (Leave and save
		/// paths), puts back the current start time. The Enter key and list selection pass false.
		/// </summary>
		private void ParseStartTime(bool restoreTextOnError)
		{
			if (this.cboStartTime.Items.Count < 1)
				return;

			DateTime parsedStartTime	= DateTime.MinValue;

			try
			{
				parsedStartTime			= DateTime.Parse(this.cboStartTime.Text);
			}
			catch(Exception)
			{
				MessageBox.Show(SR.GetString("AppointmentDialogInvalidTimeError"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				if (restoreTextOnError)
					this.cboStartTime.Text	= this.StartTimeValue.ToString(TimeFormatString);

				return;
			}

			// The text is normalized only when the combo does not have focus, so typing is not
			// disturbed.
			if (false == this.cboStartTime.ContainsFocus)
				this.cboStartTime.Text = parsedStartTime.ToString(TimeFormatString);

			// The date stays and only the time comes from the text. "2:15 PM" with a start on day
			// D gives D at 14:15:00, and the end is then moved to keep the duration.
			this.dtpStartTime.Value		= this.CombineDateAndTime(this.StartTimeValue, parsedStartTime);

			if (null != this.calStartTime)
				this.calStartTime.Value	= this.dtpStartTime.Value;

			this.UpdateStartTimeInfo();
		}
		#endregion ParseStartTime

		#region cboStartTime_Leave
		private void cboStartTime_Leave(object sender, System.EventArgs e)
		{
			ParseStartTime(true);	
		}

		#endregion cboStartTime_Leave

		#region cboStartTime_KeyDown
		private void cboStartTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
				ParseStartTime(false);
		}
		#endregion cboStartTime_KeyDown

		#region cboStartTime_SelectionChangeCommitted
		private void cboStartTime_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}
		#endregion cboStartTime_SelectionChangeCommitted
		
		#region cboStartTime_SelectionChanged
		private void cboStartTime_SelectionChanged(object sender, System.EventArgs e)
		{
			ParseStartTime(false);
		}
		#endregion cboStartTime_SelectionChanged

		#region ParseEndTime
		/// <summary>
		/// Same parsing as ParseStartTime for the end, except that UpdateEndTimeInfo recomputes the
		/// duration instead of moving the other end.
		/// </summary>
		private void ParseEndTime(bool restoreTextOnError)
		{
			if (this.cboEndTime.Items.Count < 1)
				return;

			DateTime parsedEndTime	= DateTime.MinValue;

			try
			{
				parsedEndTime			= DateTime.Parse(this.cboEndTime.Text);
			}
			catch(System.Exception)
			{
				MessageBox.Show(SR.GetString("AppointmentDialogInvalidTimeError"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

				if(restoreTextOnError)
					this.cboEndTime.Text = this.EndTimeValue.ToString(TimeFormatString);

				return;
			}

			// As for the start, the text is reformatted only when the combo does not have focus.
			if (this.cboEndTime.ContainsFocus == false)
				this.cboEndTime.Text = parsedEndTime.ToString(TimeFormatString);

			this.dtpEndTime.Value		= this.CombineDateAndTime(this.EndTimeValue, parsedEndTime);
            if (null != this.calEndTime)
				this.calEndTime.Value	= this.dtpEndTime.Value;

			this.UpdateEndTimeInfo();
		}
		#endregion ParseEndTime

		#region cboEndTime_Leave
		private void cboEndTime_Leave(object sender, System.EventArgs e)
		{
			ParseEndTime(true);
		}
		#endregion cboEndTime_Leave
		
		#region cboEndTime_KeyDown
		private void cboEndTime_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyData == Keys.Enter || e.KeyData == Keys.Return)
				ParseEndTime(false);
		}
		#endregion cboEndTime_KeyDown
		
		#region cboEndTime_SelectionChangeCommitted
		private void cboEndTime_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
		}
		#endregion cboEndTime_SelectionChangeCommitted
		
		#region cboEndTime_SelectionChanged
		private void cboEndTime_SelectionChanged(object sender, System.EventArgs e)
		{
			ParseEndTime(false);
		}
		#endregion cboEndTime_SelectionChanged

		#region AppointmentDialog_Closing

		/// <summary>
		/// Skipped entirely when the calendar is gone. Unsaved changes on a live appointment prompt
		/// Yes, No or Cancel: Yes saves and cancels the close if SaveItem returns false, No
		/// discards, and Cancel keeps the dialog open.
		/// </summary>
		private void AppointmentDialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// if our calendar was disposed, we exit
			if ( this.owningCalendarInfo == null || owningCalendarInfo.IsDisposed)
				return;

			if (this.contentsChanged && false == this.deleted)
			{
				DialogResult result = MessageBox.Show(this, SR.GetString("AppointmentDialogSaveChangesPrompt"), SR.GetString("AppointmentDialogMessageTitle"), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);

				switch(result)
				{
					case DialogResult.Yes:
						if (false == SaveItem(true))
						{
							e.Cancel = true;
							return;
						}
						break;
					case DialogResult.No:
						break;
					default:
						e.Cancel = true;
						return;
				}
			}


			// Unhook the SubObjectDisposed event
			if ( null != appointment )
			{
				// Undoes the constructor's and SaveItem's subscriptions and clears the
				// appointment's link back to this dialog. A new appointment that was never saved
				// was never hooked, hence the null check.
				appointment.SubObjectDisposed	-= this.SubObjectDisposedEventHandler;
				appointment.SubObjectPropChanged -= this.subObjectPropChangeHandler;

				this.owningCalendarInfo.Appointments.SubObjectPropChanged -= this.SubObjectPropChangeHandler;
				appointment.apptDialog = null;
			}
		}
		#endregion AppointmentDialog_Closing

		#region btnShowColorDialog_Click
		/// <summary>
		/// Starts from the current bar color. Only a result other than Cancel changes the swatch
		/// and marks the dialog dirty; any exception from the dialog is ignored.
		/// </summary>
		private void btnShowColorDialog_Click(object sender, System.EventArgs e)
		{
			try
			{
				this.colorDialogBarColor.Color			= this.picBarColor.BackColor;
				DialogResult result						= this.colorDialogBarColor.ShowDialog();

				if (result != DialogResult.Cancel)
				{
					this.picBarColor.BackColor			= this.colorDialogBarColor.Color;
					this.contentsChanged				= true;
				}
			}
			catch {}
		}
		#endregion btnShowColorDialog_Click

		#region AppointmentDialog_Closed
		private void AppointmentDialog_Closed(object sender, EventArgs e)
		{
			// A disposed or never-saved appointment is reported as null. Otherwise its reminder
			// dialog, if any, is refreshed to match the edits before the after-close event is
			// raised.
			Appointment apt = null == this.appointment || this.appointment.Disposed
								? null : this.appointment;

			// update the reminder info with the current appointment
			if ( null != apt && null != apt.reminderDialog )
				apt.reminderDialog.SetListItemValuesFromAppointment(apt);

			this.owningCalendarInfo.FireAfterCloseAppointmentDialog(apt);
		}
		#endregion AppointmentDialog_Closed

		#region AppointmentDialog_Load
		/// <summary>
		/// The styling waits until load, because the property setters only apply it once a handle
		/// exists.
		/// </summary>
		private void AppointmentDialog_Load(object sender, EventArgs e)
		{
			this.UpdateAppStylingSettings();
		}
		#endregion AppointmentDialog_Load

		#region UpdateAppStylingSettings
		/// <summary>
		/// Maps UseAppStyling onto the inbox styler and its default style set and library, then
		/// pushes the same settings to every child control.
		/// </summary>
		private void UpdateAppStylingSettings()
		{
			// update the appstyling settings on the dialog per the
			// control's setting
			this.inboxControlStyler1.ApplyAppStyling =
				this.useAppStyling 
				? Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.ApplyIGAppStyling
				: Infragistics.Win.AppStyling.Runtime.ApplyAppStyling.DoNotApplyIGAppStyling;

			this.inboxControlStyler1.DefaultStyleSetName = this.styleSetName;
			this.inboxControlStyler1.DefaultStyleLibraryName = this.styleLibraryName;

			// ensure all child elements get the appearance updated.
			Infragistics.Win.AppStyling.StyleUtilities.SynchronizeComponentRoleSettingsOnChildren(
				this, this.useAppStyling, this.styleSetName, true, this.styleLibraryName);
		}
		#endregion //UpdateAppStylingSettings

		#region chkActionEnabled_CheckedChanged
		/// <summary>
		/// Re-evaluates the action fields in addition to marking the dialog dirty.
		/// </summary>
		private void chkActionEnabled_CheckedChanged(object sender, System.EventArgs e)
		{
			contentsChanged = true;

			this.ActionEnabledChanged();
		}
		#endregion chkActionEnabled_CheckedChanged

		#region btnLoadFileName_Click
		/// <summary>
		/// Accepting the file dialog puts the chosen path in the program combo, whose TextChanged
		/// handler marks the dialog dirty.
		/// </summary>
		private void btnLoadFileName_Click(object sender, EventArgs e)
		{
			if ( this.canDisplayFileOpenDialog)
			{
				DialogResult result = this.openFileDialogAction.ShowDialog();

				if (result == DialogResult.OK)
					this.cboActionCommand.Text = this.openFileDialogAction.FileName;
			}
		}
		#endregion btnLoadFileName_Click

		#region CopyActiveControlTextToClipboard
		/// <summary>
		/// Works only when the active control is a TextBox. Cut goes through the text box itself;
		/// copy puts just the selected text on the clipboard.
		/// </summary>
		private void CopyActiveControlTextToClipboard(bool cut)
		{
			if (this.IsTextBoxActive)
			{
				TextBox textBox			= this.ActiveControl as TextBox;

				if (null != textBox)
				{
					if (cut)
						textBox.Cut();
					else
						Clipboard.SetDataObject(textBox.SelectedText);
				}
			}
		}
		#endregion CopyActiveControlTextToClipboard

		#region CheckEditMenuState
		/// <summary>
		/// Runs just before the Edit menu drops down, so each item reflects the focused text box at
		/// that moment. Cut and Copy share one result.
		/// </summary>
		private void CheckEditMenuState()
		{			
			this.tbmMain.Tools		[ TOOL_KEY_UNDO		].SharedProps.Enabled = 
				(this.IsTextBoxActive &&
				((TextBox)this.ActiveControl).CanUndo);

			this.tbmMain.Tools		[ TOOL_KEY_PASTE	].SharedProps.Enabled = this.ShouldEnablePaste;
			this.tbmMain.Tools		[ TOOL_KEY_COPY		].SharedProps.Enabled =
			this.tbmMain.Tools		[ TOOL_KEY_CUT		].SharedProps.Enabled = this.ShouldEnabledCutCopy;
			this.tbmMain.Tools		[ TOOL_KEY_UNDO		].SharedProps.Enabled = this.ShouldEnableUndoMenu;
			this.tbmMain.Tools		[ TOOL_KEY_SELECTALL].SharedProps.Enabled = this.ShouldEnableSelectAll;
		}
		#endregion CheckEditMenuState

		#region Props Used to set enable state of menu.

		#region ShouldEnabledCutCopy
		/// <summary>
		/// Cut and copy need a thread that is STA for clipboard access, plus a text box with a
		/// non-empty selection.
		/// </summary>
		private bool ShouldEnabledCutCopy
		{
			get
			{
				// In partial trust, the apartment state will not be STA and 
				// the clipboard access will cause a SecurityException.
				//
				if (this.CurrentApartmentState != ApartmentState.STA)
					return false;

				return this.ActiveControl is TextBox && ((TextBox)this.ActiveControl).SelectionLength > 0;
			}
		}
		#endregion ShouldEnabledCutCopy

		#region ShouldEnablePaste

		/// <summary>
		/// Paste needs a thread that is STA, a text box with focus, and string data on the
		/// clipboard.
		/// </summary>
		private bool ShouldEnablePaste
		{
			get
			{
				// In partial trust, the apartment state will not be STA and 
				// the clipboard access will cause a SecurityException.
				//
				if (this.CurrentApartmentState != ApartmentState.STA)
					return false;

				if (!this.IsTextBoxActive)
					return false;

				IDataObject iData				= Clipboard.GetDataObject();

				return iData.GetDataPresent(typeof(string));
			}
		}

		#endregion ShouldEnablePaste

		#region IsTextBoxActive
		private bool IsTextBoxActive
		{
			get
			{
				return this.ActiveControl is TextBox;		
			}
		}
		#endregion IsTextBoxActive

		#region OnButtonDown
		/// <summary>
		/// A right-click on an unfocused, enabled control that has a context menu focuses it first,
		/// so the Edit menu commands act on the control that was clicked.
		/// </summary>
		private void OnButtonDown(object sender, MouseEventArgs e)
		{
			// Only controls that have a context menu are of interest here.
			//
			Control control									= sender as Control;

			if (null == control ||
				null == control.ContextMenu)
				return;
			
			// The control may already have the focus so there's no
			// need to focus it.
			bool focused = control.Focused;

			if (focused)
				return;

			// The right button should bring the control in focus.
			// Otherwise, nothing else should bring it in focus.
			//
			if ((e.Button & MouseButtons.Right) != MouseButtons.Right)
				return;
		
			if (control.Enabled && control.CanFocus)
				ScheduleUtilities.FocusIGControl(control);
		}
		#endregion OnButtonDown

		#endregion Props Used to set enable state of menu.

		#region FormatDateTimeControls
		/// <summary>
		/// Builds the date format as the abbreviated day name followed by the culture's short date
		/// pattern. A pattern of "M/d/yyyy" gives "ddd M/d/yyyy". Both pickers and any calendar
		/// combos get the same format.
		/// </summary>
		private void FormatDateTimeControls()
		{
			// The date controls show the day name followed by the short date pattern
			// of the current culture.
			//
			string format = string.Format("ddd {0}", System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern);

			this.dtpEndTime.CustomFormat = format;
			this.dtpStartTime.CustomFormat = format;

			if (this.calEndTime != null)
				this.calEndTime.Format = format;

			if (this.calStartTime != null)
				this.calStartTime.Format = format;
		}
		#endregion //FormatDateTimeControls

		#region InitUserPreferenceChanged
		// Respond to changes of the user's regional settings so the appearance of the
		// date time controls stays consistent with the current state of the settings.
		//
		private void InitUserPreferenceChanged()
		{
			// The handler is cached so that DisposeUserPrefChanged can detach exactly this
			// instance from the static event.
			if (this.userPreferenceChangedHandler == null)
				this.userPreferenceChangedHandler = new UserPreferenceChangedEventHandler(this.OnUserPreferenceChanged);

			Microsoft.Win32.SystemEvents.UserPreferenceChanged += this.userPreferenceChangedHandler;
		}

		private void OnUserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
		{
			// Only locale changes affect date formatting; every other preference change is
			// ignored.
			if (e.Category != Microsoft.Win32.UserPreferenceCategory.Locale)
				return;

			this.FormatDateTimeControls();
		}

		/// <summary>
		/// Clearing the field makes a second call do nothing.
		/// </summary>
		private void DisposeUserPrefChanged()
		{
			if (this.userPreferenceChangedHandler != null)
			{
				Microsoft.Win32.SystemEvents.UserPreferenceChanged -= this.userPreferenceChangedHandler;
				this.userPreferenceChangedHandler = null;
			}
		}
		#endregion //InitUserPreferenceChanged

		#region TimeFormatString

		/// <summary>
		/// Derives a time-of-day format without seconds from the culture's long time pattern, as
		/// the comment below describes: ":s" is removed first, then any remaining "s", and literals
		/// at the ends are trimmed. "h:mm:ss tt" becomes "h:mms tt" and then "h:mm tt". The parse
		/// methods and the reload use this format for the time combos.
		/// </summary>
		internal static string TimeFormatString
		{
			get
			{
				string timeFormat = CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

				// Strip off the seconds, but not where they appear in a text literal.
				//
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString(":s", string.Empty, ref timeFormat);
				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("s", string.Empty, ref timeFormat);

				UltraScheduleControlBase.StripLiteralsOffEndsOfTimeFormatString(ref timeFormat);

				return timeFormat;
			}
		}

		#endregion //TimeFormatString

		#region Props Used for List Dropdown

		#region ShouldEnableUndoMenu
		/// <summary>
		/// Undo is offered only when the focused text box reports that its text has been modified.
		/// </summary>
		internal bool ShouldEnableUndoMenu
		{
			get
			{
				if (!(this.ActiveControl is TextBox))
					return false;

				TextBox box				= this.ActiveControl as TextBox;

				return box.Modified;
			}
		}

		#endregion ShouldEnableUndoMenu

		#region ShouldEnableSelectAll
		/// <summary>
		/// Select All is offered only when the text box has text and not all of it is selected
		/// already: 3 of 5 characters selected enables it, 5 of 5 does not.
		/// </summary>
		internal bool ShouldEnableSelectAll
		{
			get
			{
				if (!(this.ActiveControl is TextBox))
					return false;

				TextBox box = this.ActiveControl as TextBox;

				if (box.Text == null ||
					box.Text.Length == 0)
					return false;

				return box.SelectionLength != box.Text.Length;
			}
		}
		#endregion ShouldEnableSelectAll

		#endregion Props Used for List Dropdown

		#region ShowRecurrenceInfoLabel
		/// <summary>
		/// For a recurring appointment with a known pattern (the working copy first, otherwise the
		/// existing one), the start and end rows are hidden and the pattern description is shown
		/// when the resource flag allows it. In every other case the time rows are shown, with the
		/// all-day checkbox handled according to the calendar's setting.
		/// </summary>
		private void ShowRecurrenceInfoLabel(bool show)
		{
			// The resource object is cast directly to bool and decides whether the description
			// panel may appear at all.
			bool showDescription	= (bool)SR.GetObject("AppointmentDialogRecurrenceDescriptionVisible");

			bool showStartEndTime	= !show;

			if (show)
			{
				AppointmentRecurrence currentRecurrence = this.appointmentRecurrence != null
					? this.appointmentRecurrence
					: this.ExistingRecurrence;

				if (null == currentRecurrence)
					showStartEndTime	= true;
				else
					this.lblRecurrenceInfo.Text = currentRecurrence.Description;
			}
			else
			{
				showStartEndTime		= true;
			}

			// Set some labels visibility
			this.lblStartTime.Visible	= showStartEndTime;
			this.lblEndTime.Visible		= showStartEndTime;
			this.dtpStartTime.Visible	= showStartEndTime;
			this.dtpEndTime.Visible		= showStartEndTime;

			if (null != this.calStartTime)
				this.calStartTime.Visible	= showStartEndTime;

			if (null != this.calEndTime)
				this.calEndTime.Visible		= showStartEndTime;

			this.pnlStartEndTime.Visible	= showStartEndTime;

			if (!showStartEndTime)
			{
				this.chkAllDayEvent.Visible = false;
				this.cboStartTime.Visible = false;
				this.cboEndTime.Visible = false;
			}
			else
			{
				if (!owningCalendarInfo.AllowAllDayEvents)
				{
					this.cboStartTime.Visible = true;
					this.cboEndTime.Visible = true;

					// When all-day events are disallowed, the checkbox is forced off so its hidden
					// state cannot still hide the time combos.
					this.chkAllDayEvent.Checked = false;
					this.chkAllDayEvent.Visible = false;
				}
				else 
				{
					this.chkAllDayEvent.Visible = true;

					this.AllDayEventEnabledChange();
				}

			}

			this.pnlRecurrenceDescription.Visible	= 
				showStartEndTime ? false : showDescription;
		}
		#endregion //ShowRecurrenceInfoLabel

		#region tbmMain_ToolClick
		private void tbmMain_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
		{
			// Once the calendar is disposed, only the close tools work; every other tool is
			// ignored.
			if ( this.owningCalendarInfo == null || owningCalendarInfo.IsDisposed )
			{
				if ( ( e.Tool.Key == TOOL_KEY_SAVEANDCLOSE ) ||
						e.Tool.Key == TOOL_KEY_CLOSE )
				{
					Close();
				}

				return;
			}


			// Simple tools are handled and return here. Save does not parse here because SaveItem
			// parses the times itself. The keys that fall through (Save and Close, Refresh,
			// Recurrence and the menu headers) get the times parsed first.
			switch (e.Tool.Key)
			{
				case TOOL_KEY_CLOSE :
					this.Close();
					return;

				case TOOL_KEY_COPY :		
					this.CopyActiveControlTextToClipboard(false);		
					return;

				case TOOL_KEY_CUT :
					this.CopyActiveControlTextToClipboard(true);
					return;

				case TOOL_KEY_DELETE :		
				case TOOL_KEY_DELETEBUTTON:			
					this.DeleteAppointment();
					return;
				
				case TOOL_KEY_UNDO :
					{
						TextBox textBox			= this.ActiveControl as TextBox;

						if (null != textBox && textBox.CanUndo)
							textBox.Undo();
					}
					return;

				case TOOL_KEY_PASTE :
					if (this.IsTextBoxActive)
					{
						TextBox textBox			= this.ActiveControl as TextBox;
						
						if (null != textBox)
							textBox.Paste();
					}
					return;

				case TOOL_KEY_SELECTALL :
					{
						TextBox textBox			= this.ActiveControl as TextBox;

						if (null != textBox)
							textBox.SelectAll();
					}
					return;

				case TOOL_KEY_SAVE :
					this.SaveItem(false);
					return;
			}

			this.ParseStartTime(true);
			this.ParseEndTime(true);
			
			if (e.Tool.Key == TOOL_KEY_SAVEANDCLOSE)
			{
				// Since we'll be validating the contents of the dialog, we need to ensure
				// that the users changes are accurately applied such as in the start/end times. 
				// The issue where it is occurring is that the user changes the office 2000 
				// dropdown list's text to some valid start/end time and then presses the 
				// save and close tool. The timeparse in the Leave event handler get's invoked 
				// causing the ValueChanged event to be fired. The Leave event handler is 
				// invoked after this event handler is invoked. Therefore, the value that was 
				// changed in the valuechanged event handler ends up getting discarded. To 
				// avoid that problem, we need to do another time parse here.
				//
				this.ParseStartTime(false);
				
				// The return value is ignored; SaveItem closes the dialog itself when validation
				// allows it.
				SaveItem(true);
				return;
			}
			else if (e.Tool.Key == TOOL_KEY_REFRESH)
			{
				// Reloads from the appointment and discards the edits, then disables Refresh until
				// the next declined reload.
				this.InitializeFromAppointment();
				this.tbmMain.Tools[TOOL_KEY_REFRESH].SharedProps.Enabled = false;

				return;
			}
			else if (e.Tool.Key == TOOL_KEY_RECURRENCE)
			{
				// Opens the recurrence editor. The current field values seed the proposed
				// occurrence, and a clone of the series root (or of the appointment itself) goes
				// to the before-display event. A cancelled event lets the handler's recurrence
				// decide; otherwise the dialog's result is applied to appointmentRecurrence and
				// recurrenceDialogResult for SaveItem.
				AppointmentRecurrence currentRecurrence = this.ExistingRecurrence;

				Appointment tempAppointment = this.RecurrenceDialogAppointment;

				// The event receives a copy of the recurring appointment root, or of the
				// appointment itself when it is not an occurrence of a series.
				//
				Appointment eventAppointment = null;

				// A single appointment or a series root is cloned directly. An occurrence clones
				// its root, so handlers always see the series pattern.
				if ( this.initialAppointment.IsRecurringAppointmentRoot ||
					null == this.initialAppointment.RecurringAppointmentRoot )
					eventAppointment = this.initialAppointment.Clone(true, false);
				else
					eventAppointment = this.initialAppointment.RecurringAppointmentRoot.Clone(true, false);

				DisplayAppointmentRecurrenceDialogEventArgs args = new DisplayAppointmentRecurrenceDialogEventArgs( eventAppointment );
				this.owningCalendarInfo.FireBeforeDisplayAppointmentRecurrenceDialog( args );

				if ( !args.Cancel)
				{
					// Records whether the working copy is created by this visit, so that Cancel
					// can throw it away again.
					bool fWillCreateNewRecurrence	= this.appointmentRecurrence == null;

					bool haveRecurrence				= currentRecurrence != null ||
						this.appointmentRecurrence != null;

					// The working copy starts as a clone of the existing pattern, or as a fresh
					// pattern derived from the current field values.
					if (this.appointmentRecurrence == null)
					{
						if (currentRecurrence != null)
						{
							this.appointmentRecurrence = currentRecurrence.Clone();
						}
						else
						{
							this.appointmentRecurrence = new AppointmentRecurrence();
							this.appointmentRecurrence.InitializeFromAppointment( tempAppointment );
						}
					}

					// Discarding changes is offered when the series has variances, or when an
					// occurrence of a series has unsaved edits.
					bool discardChangesEnabled = 
						currentRecurrence != null && 
						currentRecurrence.Variances.Count > 0;

					discardChangesEnabled = discardChangesEnabled ||
						( this.initialAppointment.RecurringAppointmentRoot != null && this.contentsChanged );

					RecurrenceDialog recurrenceDialog	= new RecurrenceDialog(tempAppointment, this.appointmentRecurrence
						, args.AllowNoEndDate, haveRecurrence, discardChangesEnabled, currentRecurrence != null);

					recurrenceDialog.UseAppStyling  = this.useAppStyling;
					recurrenceDialog.StyleSetName	= this.styleSetName;

					recurrenceDialog.ShowDialog(this);
				
					recurrenceDialogResult = recurrenceDialog.Result;

					switch (this.recurrenceDialogResult)
					{
						case RecurrenceDialogResult.Ok:
							// An accepted, changed pattern becomes the working copy. An occurrence
							// switches editing over to its series root. The controls are then set
							// to the first occurrence's times. The duration is assigned last
							// because setting the date pickers fires ValueChanged, which
							// recomputes the duration from intermediate values.
							if (recurrenceDialog.ContentsChanged)
							{
								appointmentRecurrence = recurrenceDialog.Recurrence;

								this.contentsChanged = true;
							
								this.ShowRecurrenceInfoLabel(true);
							
								// tempAppointment may not be RecurringAppointmentRoot,
								// so the data won't be saved after closing the dialog.
								// That's why the following code is here.
								if ( null != this.initialAppointment.RecurringAppointmentRoot )
								{
									this.initialAppointment = this.initialAppointment.RecurringAppointmentRoot;
									this.appointment = this.initialAppointment;

									InitializeFromAppointment();
							
									bool isRoot = null != this.appointment && this.appointment.IsRecurringAppointmentRoot;

									this.ShowRecurrenceInfoLabel(isRoot );
								}
						
								DateTime occurrenceStartTime = appointmentRecurrence.OccurrenceStartTime;
								DateTime occurrenceEndTime = occurrenceStartTime.Add(appointmentRecurrence.OccurrenceDuration);

								this.cboStartTime.Text =  occurrenceStartTime.ToString(TimeFormatString);
								this.cboEndTime.Text =  occurrenceEndTime.ToString(TimeFormatString);

								// and sets the values of the date edits
								this.dtpStartTime.Value = occurrenceStartTime.Date;

								this.dtpEndTime.Value = occurrenceEndTime.Date;

								// This line has to come after the two above
								this.appointmentDuration = occurrenceEndTime.Subtract( occurrenceStartTime );

							}
							break;

						case RecurrenceDialogResult.RemoveRecurrence:
							// Removing marks the dialog dirty only if there was a pattern to
							// remove.
							if ( !this.contentsChanged )
								this.contentsChanged = null != this.ExistingRecurrence;
							this.ShowRecurrenceInfoLabel(false);
							break;					

						case RecurrenceDialogResult.Cancel:

							// Cancel throws away a working copy created by this visit. An older
							// copy keeps the result Ok, so an earlier accepted edit is still
							// applied at save time.
							if ( fWillCreateNewRecurrence )
								this.appointmentRecurrence = null;
							else
								this.recurrenceDialogResult = RecurrenceDialogResult.Ok;

							break;
					}

					// Refresh follows the dirty flag after a recurrence edit.
					this.tbmMain.Tools[TOOL_KEY_REFRESH].SharedProps.Enabled = this.contentsChanged;

					if ( null != recurrenceDialog)
						recurrenceDialog.Dispose(); 
				} 
				else 
				{
					// The recurrence returned through the event argument's appointment
					// determines the outcome.
					// 
					if ( null != eventAppointment.Recurrence )
					{
						// With the display event cancelled, the recurrence left on the cloned
						// appointment by the handler decides the result. A new or different
						// pattern becomes the working copy with result Ok. No pattern means
						// removal when one existed, otherwise nothing.
						if ( null == this.ExistingRecurrence ||
							!this.ExistingRecurrence.IsSameAs( eventAppointment.Recurrence ) )
						{
							this.appointmentRecurrence = eventAppointment.Recurrence;
							this.recurrenceDialogResult = RecurrenceDialogResult.Ok;
						}
					}
					else // if the recurrence has been deleted by the user
					{
						if ( null == this.ExistingRecurrence )
							this.recurrenceDialogResult = RecurrenceDialogResult.Cancel;
						else
							this.recurrenceDialogResult = 
								RecurrenceDialogResult.RemoveRecurrence;
					}
				}// if..else

				// Any outcome except Cancel is treated as an unsaved change. The banner is then
				// rechecked against the new pattern.
				if ( this.recurrenceDialogResult != RecurrenceDialogResult.Cancel)
				{
					this.contentsChanged = true;
				}	
				CheckForConflicts();			
			}//ENDIF
		}
		#endregion tbmMain_ToolClick

		#region tbmMain_BeforeToolDropdown
		/// <summary>
		/// Only the Edit menu needs preparing; its item states are computed just before it opens.
		/// </summary>
		private void tbmMain_BeforeToolDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolDropdownEventArgs e)
		{
			switch (e.Tool.Key)
			{
				case TOOL_KEY_EDIT:
					CheckEditMenuState();
					break;
			}
		}
		#endregion tbmMain_BeforeToolDropdown

		#region RecurrenceDialogAppointment
		/// <summary>
		/// Builds a new appointment on every read from the current subject, times, location,
		/// all-day flag, description and bar color. The recurrence dialog and a fresh pattern are
		/// seeded from it.
		/// </summary>
		internal Appointment RecurrenceDialogAppointment
		{
			get
			{
				Appointment tempAppointment	= null;

				tempAppointment					= new Appointment(owningCalendarInfo, this.StartTimeValue, this.EndTimeValue, this.txtSubject.Text);
				
				tempAppointment.Location		= this.cboLocation.Text;
				tempAppointment.AllDayEvent		= this.chkAllDayEvent.Checked;
				tempAppointment.Description		= this.txtDescription.Text;
				tempAppointment.BarColor		= this.picBarColor.BackColor;

				return tempAppointment;
			}
		}

		#endregion RecurrenceDialogAppointment

		#region ExistingRecurrence
		/// <summary>
		/// Always read from initialAppointment, never from the working copy: a root returns its own
		/// pattern, an occurrence returns its root's pattern, and anything else returns null.
		/// </summary>
		internal AppointmentRecurrence ExistingRecurrence
		{
			get
			{
				if (this.initialAppointment.IsRecurringAppointmentRoot)
				{
					return this.initialAppointment.Recurrence;
				}
				else if (this.initialAppointment.RecurringAppointmentRoot != null)
					return this.initialAppointment.RecurringAppointmentRoot.Recurrence;

				return null;
			}
		}
		#endregion //ExistingRecurrence

		#region CurrentApartmentState
		/// <summary>
		/// Used to hide or disable the clipboard tools when the current thread is not STA.
		/// </summary>
		private ApartmentState CurrentApartmentState
		{
			get { return Thread.CurrentThread.ApartmentState; }
		}
		#endregion //CurrentApartmentState

		#endregion Private Members

	}//END: public class AppointmentDialog : System.Windows.Forms.Form 
}// namespace Infragistics.Win.UltraWinSchedule
