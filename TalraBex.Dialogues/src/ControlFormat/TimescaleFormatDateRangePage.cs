/*
 * Provides a dialogue page for choosing the start and end dates of a timeline, and turns the
 * choice into an undoable command. Initialise binds the page to a TimelineControlState, unwrapping
 * it from an ActivityGroupDetailControlState when needed, and loads its dates into the calendar
 * control. The user can then edit the dates directly, shift them by weeks, months or years with
 * Apply, or copy them from the project's activity group with Autofit. Calendar edits and
 * WeekStartChanged set the Dirty flag. SaveChanges snaps the start back and the end forward to the
 * working-week start day taken from the linked working-week page, and builds an update for each
 * property whose value differs.
 */
#region -------------------- IMPORTS --------------------

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

#endregion

namespace TalraBex.Dialogues.ControlFormat
{
	/// <summary>
	/// Dialogue page used to control the timescale of the timeline
	/// </summary>
	public class TimescaleFormatDateRangePage : ControlFormatDialoguePageBase
	{
		#region -------------------- CONTROLS --------------------
		
		private Label lblMoveStartDate;
		private Label lblMoveEndDate;
		private System.Windows.Forms.Button btnApplyDateChanges;
		private System.Windows.Forms.ComboBox cbxEndDateUnit;
		private System.Windows.Forms.ComboBox cbxStartDateUnit;
		private System.Windows.Forms.NumericUpDown nudEndDateIncrement;
		private System.Windows.Forms.NumericUpDown nudStartDateIncrement;
		private TalraBex.ControlLib.Misc.StartEndDateCalendar usrStartEndDate;
		private System.Windows.Forms.Label lblShowWholeWeeksExplanation;
		private System.Windows.Forms.Label lblAutofitHeader;
		private System.Windows.Forms.Label lblAutofitBlurb;
		private System.Windows.Forms.Button cmdAutofit;
		private System.Windows.Forms.Label lblDateRangeDisplayed;
		private System.Windows.Forms.Label lblMoveCurrentDates;
		#endregion
    
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Timeline state chosen in Initialise. It stays null when the given state is neither
		/// supported kind, and SaveChanges then returns null.
		/// </summary>
		private TimelineControlState mState;
		/// <summary>
		/// Optional link to the sibling page that holds the working-week start day. When it is
		/// null, SaveChanges snaps the dates to Monday.
		/// </summary>
		private TimescaleFormatWorkingWeekPage mWorkingWeekPage;

		#region -------------------- PUBLIC METHODS --------------------

		/// <summary>
		/// Default constructor
		/// </summary>
		public TimescaleFormatDateRangePage()
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage.TimescaleFormatDialoguePage");

			InitializeComponent();

			// Any calendar change both raises OnChanged through this handler and marks the page
			// dirty through PageDataChanged, which is subscribed further down.
			this.usrStartEndDate.DateChanged += this.Calendar_DateChanged;

			// The combo boxes are drop-down lists filled only with UnitOfTime values, so
			// btnApplyDateChanges_Click can cast SelectedItem straight to UnitOfTime.
			this.cbxEndDateUnit.Items.AddRange(new object[]{UnitOfTime.None,UnitOfTime.Week,UnitOfTime.Month,UnitOfTime.Year});
			this.cbxStartDateUnit.Items.AddRange(new object[]{UnitOfTime.None,UnitOfTime.Week,UnitOfTime.Month,UnitOfTime.Year});

			// Starting both units at None means Apply leaves the dates as they are until the user
			// picks a unit.
			this.cbxEndDateUnit.SelectedItem = UnitOfTime.None;
			this.cbxStartDateUnit.SelectedItem = UnitOfTime.None;

			this.usrStartEndDate.MonthHeaderColour = CustomSettings.Colours.CalendarHeaderColour;
			this.usrStartEndDate.MonthTextColour = CustomSettings.Colours.CalendarHeaderTextColour;
			this.usrStartEndDate.WeekLetterColour = CustomSettings.Colours.CalendarWeekLetterColour;
			this.usrStartEndDate.TodayAppearance = CustomSettings.Colours.CalendarTodayBorderColour;
			this.usrStartEndDate.SelectedColour = CustomSettings.Colours.CalendarSelectedColour;

			// The second argument is the day before the working-week start, because DayOfWeek
			// counts Sunday as 0. For example, Monday (1) gives (1+6)%7 = 0, which is Sunday.
			lblDateRangeDisplayed.Text = String.Format(TalraBex.Language.StringCache.Instance["FirstDayOfWorkingWeek"],
				Interface.Instance.CurrentProject.FirstDayInWorkingWeek.ToString(), 
				((DayOfWeek)(((int)Interface.Instance.CurrentProject.FirstDayInWorkingWeek+6) %7)).ToString());
			DialoguePageBase.FormatSubsectionLabel(lblDateRangeDisplayed);

			lblMoveCurrentDates.Text = TalraBex.Language.StringCache.Instance["MoveCurrentDates"];
			DialoguePageBase.FormatSubsectionLabel(lblMoveCurrentDates);

			usrStartEndDate.StartDateLabelText = TalraBex.Language.StringCache.Instance["StartDate"];
			usrStartEndDate.EndDateLabelText = TalraBex.Language.StringCache.Instance["EndDate"];

			this.lblMoveEndDate.Text = TalraBex.Language.StringCache.Instance["Extend/Reduce End Date By"];
			this.lblMoveStartDate.Text = TalraBex.Language.StringCache.Instance["Extend/Reduce Start Date By"];
			this.btnApplyDateChanges.Text = TalraBex.Language.StringCache.Instance["Apply"];
			
			this.lblShowWholeWeeksExplanation.Text = String.Format(TalraBex.Language.StringCache.Instance["ShowWholeWeeks"],
				Interface.Instance.CurrentProject.FirstDayInWorkingWeek.ToString(), 
				((DayOfWeek)(((int)Interface.Instance.CurrentProject.FirstDayInWorkingWeek+6) %7)).ToString());
			
			// This handler runs in addition to Calendar_DateChanged, and it is the one that sets
			// Dirty for calendar edits.
			this.usrStartEndDate.DateChanged += new EventHandler(this.PageDataChanged);
			DialoguePageBase.FormatSubsectionLabel(this.lblAutofitHeader);
			lblAutofitHeader.Text= TalraBex.Language.StringCache.Instance["AutofitHeading"];
			lblAutofitBlurb.Text = TalraBex.Language.StringCache.Instance["AutofitBlurb"];
			cmdAutofit.Text = TalraBex.Language.StringCache.Instance["Autofit Now"];

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage.TimescaleFormatDialoguePage : complete");
		}

		/// <summary>
		/// Gets or sets the page's working week control.
		/// </summary>
		public TimescaleFormatWorkingWeekPage WorkingWeekPage
		{
			set 
			{
				this.mWorkingWeekPage = value;
			}
			get 
			{
				return this.mWorkingWeekPage;
			}
		}

		/// <summary>
		/// Initialises the dialogue page with the given state object.
		/// </summary>
		/// <param name="xiState">The current state of the target control.</param>
		public override void Initialise(ControlState xiState)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::Initialise");

			base.Initialise(xiState);
			TimelineControlState controlState;

			// An activity-group detail state wraps the timeline state it formats, so the page
			// always edits a TimelineControlState.
			if (xiState is ActivityGroupDetailControlState)
			{
				controlState = ((ActivityGroupDetailControlState)xiState).TimelineControlState;
			}
			else
			{
				controlState = xiState as TimelineControlState;
			}
			mState = controlState;
			if (mState == null)
			{
				// Returns with the calendar untouched; SaveChanges later sees the null state and
				// produces no command.
				return;
			}

			// The 14-day minimum matches the check in ValidatePage.
			usrStartEndDate.MinimumDuration = 14;
			usrStartEndDate.MaximumDuration = CustomSettings.Timeline.MaximumTimelineDuration;
			
			// A date at or below GlobalMinDate counts as unset, so the calendar falls back to
			// today, and to today plus 14 days for the end. This gives exactly the minimum range.
			if (mState.StartDate > DateFormat.GlobalMinDate)
			{
				usrStartEndDate.StartDate = mState.StartDate;
			}
			else
			{
				usrStartEndDate.StartDate = DateTime.Now.Date;
			}

			if (mState.EndDate > DateFormat.GlobalMinDate)
			{
				usrStartEndDate.EndDate = mState.EndDate;
			}
			else
			{
				usrStartEndDate.EndDate = DateTime.Now.AddDays(14).Date;
			}

			// Cleared after the date assignments, so the page starts out unchanged even if those
			// assignments marked it dirty through the DateChanged handler.
			this.Dirty = false;

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::Initialise : complete");
		}

		/// <summary>
		/// Validates the entered data.
		/// </summary>
		/// <returns>Returns false to prevent the dialogue from closing, otherwise true</returns>
		public override bool ValidatePage()
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::ValidateData");

			bool valid = true;

			DateTime startDate = this.usrStartEndDate.StartDate;
			DateTime endDate = this.usrStartEndDate.EndDate;
		
			// The range must span at least 14 days. For example, a start on the 1st with an end on
			// the 14th fails, because the 1st plus 14 is the 15th; an end on the 15th passes.
			// Returning false keeps the dialogue open after the message is shown.
			if(startDate.AddDays(14) > endDate)
			{
				System.Windows.Forms.MessageBox.Show(Language.StringCache.Instance.GetString("EnteredStartDateMustBeLessThanEnteredEndDate"));
				valid = false;
			}
			
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::ValidateData : complete");

			return valid;
	
		}

		/// <summary>
		/// Save changes made in the dialogue page to the DataModel.
		/// </summary>
		/// <returns>Returns the command representing the action, or null.</returns>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::SaveChanges");

			CommandBase command = null;

			if (mState != null)
			{
				ArrayList list = new ArrayList();
				ListDictionary fields = new ListDictionary();

				DateTime start = usrStartEndDate.StartDate;
				DateTime end = usrStartEndDate.EndDate;

				// adjust the start date and end date accordingly
				DayOfWeek workingWeekStart = DayOfWeek.Monday;
				if (mWorkingWeekPage != null)
				{
					workingWeekStart = this.WorkingWeekPage.WorkingWeekStart;
				}

				// is start on the right day of the week
				if (start.DayOfWeek != workingWeekStart)
				{
					// The difference can be positive or negative. For a Wednesday (3) start with a
					// Monday (1) week start, it is -2, giving the Monday before. For a Sunday (0)
					// start, it is +1, which lands on the following Monday, so the check below
					// moves it back 7 days to the Monday six days earlier.
					int difference = (int)workingWeekStart - (int)start.DayOfWeek;
					start = start.AddDays(difference);
					
					// if we're later, back off by a week
					if (start > usrStartEndDate.StartDate)
					{
						start = start.AddDays(-7);
					}
				}
				
				// is end on the right day of the week
				if (end.DayOfWeek != workingWeekStart)
				{
					// After the correction, the difference is in 1..6, so the end moves forward to
					// the next week-start day. For example, a Wednesday (3) end with a Monday (1)
					// week start gives -2 + 7 = 5, which is the following Monday.
					int difference = (int)workingWeekStart - (int)end.DayOfWeek;
					
					// if its a negative we need to add 7 days
					if(difference < 0)
					{
						difference += 7;
					}

					end = end.AddDays(difference);

					// if we're earlier, forward by a week
					if (end < usrStartEndDate.EndDate)
					{
						end = end.AddDays(7);
					}
				}
				
				// Only properties whose value really changed are included, so an unchanged range
				// produces no command and the method returns null.
				if (mState.StartDate != start)
				{
					// Each entry is keyed by the PropertyInfo of the TimelineControlState property
					// to set, with the new date as its value.
					fields.Add(typeof(TimelineControlState).GetProperty("StartDate"), start);
				}
				if (mState.EndDate != end)
				{
					fields.Add(typeof(TimelineControlState).GetProperty("EndDate"), end);
				}

				if (fields.Count > 0)
				{
					list.Add(new UpdateCommand(mState, fields));
				}

				if (list.Count > 0)
				{
					command = new CommandGroup(list);
				}
			}
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::SaveChanges : complete");

			return command;
		}

		#endregion

		#region -------------------- PRIVATE METHODS --------------------

		/// <summary>
		/// Reads the system date format.
		/// </summary>
		protected void UpdateStartEndDateText()
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::UpdateStartEndDateText");
			TalraBexDateFormat dateFormat;
			
			// Called from Calendar_DateChanged on each calendar change; it reads the system date
			// format into a local variable.
			dateFormat = DateFormat.GetSystemDateFormat();

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::UpdateStartEndDateText");
		}

		/// <summary>
		/// Releases the unmanaged and managed resources used.
		/// </summary>
		/// <param name="disposing">If true, releases all resources.</param>
		protected override void Dispose(bool disposing)
		{
			// The designer container is released only on an explicit dispose. The base class
			// handles the rest in both cases.
			if(disposing)
			{
				if(components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Called when the calendar has changed.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		protected void Calendar_DateChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::Calendar_DateChanged");

			// OnChanged comes after the text update, so listeners are notified once the page has
			// finished reacting.
			this.UpdateStartEndDateText();
			this.OnChanged();

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::Calendar_DateChanged : complete");
		}

		/// <summary>
		/// Called when page data changes
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		private void PageDataChanged(object sender, System.EventArgs e)
		{
			Trace.Write(TalraBex.Utils.Trace.eTraceLevel.VERBOSE,"TimescaleFormatDateRangePage.PageDataChanged");
			
			// Dirty is the flag that Initialise clears and that calendar edits and
			// WeekStartChanged set.
			this.Dirty = true;
			
			Trace.Write(TalraBex.Utils.Trace.eTraceLevel.VERBOSE,"TimescaleFormatDateRangePage.PageDataChanged : COMPLETE");
		}
			
		/// <summary>
		/// Reset the timescale start and end dates to match the first activity group on the project.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		protected void btnResetToProjectDates_Click(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::btnResetToProjectDates_Click");

			// Takes the dates from the first activity group in the project's list. It sets the end
			// date before the start date.
			IActivityGroupRO activityGroups = Interface.Instance.CurrentProject.ActivityGroups[0];

			this.usrStartEndDate.EndDate = activityGroups.EndDate;
			this.usrStartEndDate.StartDate = activityGroups.StartDate;

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::btnResetToProjectDates_Click : complete");
		}
		#endregion

		/// <summary>
		/// Applies the entered extension/shortening of the start and end dates of the timescale.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		protected void btnApplyDateChanges_Click(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::btnApplyDateChanges_Click");

			// A unit of None leaves the date as it is, whatever the step count. The spinners allow
			// -10 to 10, so negative steps move a date earlier.
			this.usrStartEndDate.StartDate = this.IncrementDate(this.usrStartEndDate.StartDate,(UnitOfTime)this.cbxStartDateUnit.SelectedItem,(int)(this.nudStartDateIncrement.Value));
			this.usrStartEndDate.EndDate = this.IncrementDate(this.usrStartEndDate.EndDate,(UnitOfTime)this.cbxEndDateUnit.SelectedItem,(int)(this.nudEndDateIncrement.Value));

			// Resetting the inputs stops a second click from applying the same shift again. The
			// resets can also raise the selection and value-changed handlers, which call
			// OnChanged.
			this.cbxEndDateUnit.SelectedItem = UnitOfTime.None;
			this.cbxStartDateUnit.SelectedItem = UnitOfTime.None;
			this.nudEndDateIncrement.Value = 0;
			this.nudStartDateIncrement.Value = 0;

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::btnApplyDateChanges_Click : complete");
		}

		private void cmdAutofit_Click(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::cmdAutofit_Click");

			// Autofit copies the dates of the project's PPActivityGroup. These dates are checked
			// only later, by ValidatePage and by the snapping in SaveChanges.
			IActivityGroupRO activityGroups = Interface.Instance.CurrentProject.PPActivityGroup;
			this.usrStartEndDate.StartDate = activityGroups.StartDate;
			this.usrStartEndDate.EndDate = activityGroups.EndDate;

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::cmdAutofit_Click : complete");
		}

		/// <summary>
		/// Called when the starting date increment has changed.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		private void nudStartDateIncrement_ValueChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::nudStartDateIncrement_ValueChanged");
			// Changing the amount only notifies listeners; the dates themselves change only when
			// Apply is clicked.
			this.OnChanged();
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::nudStartDateIncrement_ValueChanged : complete");
		}

		/// <summary>
		/// Called when the starting date increment unit has changed.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		private void cbxStartDateUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::cbxStartDateUnit_SelectedIndexChanged");
			this.OnChanged();
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::cbxStartDateUnit_SelectedIndexChanged : complete");
		}

		/// <summary>
		/// Called when the ending date increment has changed.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		private void nudEndDateIncrement_ValueChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::nudEndDateIncrement_ValueChanged");
			this.OnChanged();
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::nudEndDateIncrement_ValueChanged : complete");

		}

		/// <summary>
		/// Called when the ending date increment unit has changed.
		/// </summary>
		/// <param name="sender">The object that raised the event.</param>
		/// <param name="e">Contains the arguments for the event.</param>
		private void cbxEndDateUnit_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::cbxEndDateUnit_SelectedIndexChanged");
			this.OnChanged();
			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::cbxEndDateUnit_SelectedIndexChanged : complete");
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Creates and lays out the controls, and wires the click, selection-change and
		/// value-change handlers. It limits both increment spinners to -10 through 10, with the
		/// negative bound set by the sign flag in the Decimal constructor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblShowWholeWeeksExplanation = new System.Windows.Forms.Label();
			this.usrStartEndDate = new TalraBex.ControlLib.Misc.StartEndDateCalendar();
			this.btnApplyDateChanges = new System.Windows.Forms.Button();
			this.lblMoveEndDate = new System.Windows.Forms.Label();
			this.lblMoveStartDate = new System.Windows.Forms.Label();
			this.cbxEndDateUnit = new System.Windows.Forms.ComboBox();
			this.cbxStartDateUnit = new System.Windows.Forms.ComboBox();
			this.nudEndDateIncrement = new System.Windows.Forms.NumericUpDown();
			this.nudStartDateIncrement = new System.Windows.Forms.NumericUpDown();
			this.lblAutofitHeader = new System.Windows.Forms.Label();
			this.lblAutofitBlurb = new System.Windows.Forms.Label();
			this.cmdAutofit = new System.Windows.Forms.Button();
			this.lblDateRangeDisplayed = new System.Windows.Forms.Label();
			this.lblMoveCurrentDates = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.nudEndDateIncrement)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nudStartDateIncrement)).BeginInit();
			this.SuspendLayout();
			// 
			// lblShowWholeWeeksExplanation
			// 
			this.lblShowWholeWeeksExplanation.Location = new System.Drawing.Point(368, 64);
			this.lblShowWholeWeeksExplanation.Name = "lblShowWholeWeeksExplanation";
			this.lblShowWholeWeeksExplanation.Size = new System.Drawing.Size(122, 90);
			this.lblShowWholeWeeksExplanation.TabIndex = 1;
			this.lblShowWholeWeeksExplanation.Text = "Show whole weeks from week starting on {0} to week ending on {1}";
			// 
			// usrStartEndDate
			// 
			this.usrStartEndDate.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this.usrStartEndDate.BackColor = System.Drawing.Color.White;
			this.usrStartEndDate.DateFormat = "dd/MM/yyyy";
			this.usrStartEndDate.EndDateLabelText = "End date";
			this.usrStartEndDate.Location = new System.Drawing.Point(16, 24);
			this.usrStartEndDate.MinimumDuration = 0;
			this.usrStartEndDate.Name = "usrStartEndDate";
			this.usrStartEndDate.Separation = 39;
			this.usrStartEndDate.Size = new System.Drawing.Size(323, 164);
			this.usrStartEndDate.StartDateLabelText = "Start date";
			this.usrStartEndDate.TabIndex = 0;
			// 
			// btnApplyDateChanges
			// 
			this.btnApplyDateChanges.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApplyDateChanges.Location = new System.Drawing.Point(404, 238);
			this.btnApplyDateChanges.Name = "btnApplyDateChanges";
			this.btnApplyDateChanges.TabIndex = 7;
			this.btnApplyDateChanges.Text = "Apply >>";
			this.btnApplyDateChanges.Click += new System.EventHandler(this.btnApplyDateChanges_Click);
			// 
			// lblMoveEndDate
			// 
			this.lblMoveEndDate.Location = new System.Drawing.Point(196, 220);
			this.lblMoveEndDate.Name = "lblMoveEndDate";
			this.lblMoveEndDate.Size = new System.Drawing.Size(134, 18);
			this.lblMoveEndDate.TabIndex = 5;
			this.lblMoveEndDate.Text = "Move end date by:";
			// 
			// lblMoveStartDate
			// 
			this.lblMoveStartDate.Location = new System.Drawing.Point(16, 220);
			this.lblMoveStartDate.Name = "lblMoveStartDate";
			this.lblMoveStartDate.Size = new System.Drawing.Size(134, 18);
			this.lblMoveStartDate.TabIndex = 4;
			this.lblMoveStartDate.Text = "Move start date by:";
			// 
			// cbxEndDateUnit
			// 
			this.cbxEndDateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxEndDateUnit.Location = new System.Drawing.Point(254, 240);
			this.cbxEndDateUnit.Name = "cbxEndDateUnit";
			this.cbxEndDateUnit.Size = new System.Drawing.Size(74, 21);
			this.cbxEndDateUnit.TabIndex = 4;
			this.cbxEndDateUnit.SelectedIndexChanged += new System.EventHandler(this.cbxEndDateUnit_SelectedIndexChanged);
			// 
			// cbxStartDateUnit
			// 
			this.cbxStartDateUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxStartDateUnit.Location = new System.Drawing.Point(74, 240);
			this.cbxStartDateUnit.Name = "cbxStartDateUnit";
			this.cbxStartDateUnit.Size = new System.Drawing.Size(74, 21);
			this.cbxStartDateUnit.TabIndex = 2;
			this.cbxStartDateUnit.SelectedIndexChanged += new System.EventHandler(this.cbxStartDateUnit_SelectedIndexChanged);
			// 
			// nudEndDateIncrement
			// 
			this.nudEndDateIncrement.Location = new System.Drawing.Point(196, 240);
			this.nudEndDateIncrement.Maximum = new System.Decimal(new int[] {
																				10,
																				0,
																				0,
																				0});
			this.nudEndDateIncrement.Minimum = new System.Decimal(new int[] {
																				10,
																				0,
																				0,
																				-2147483648});
			this.nudEndDateIncrement.Name = "nudEndDateIncrement";
			this.nudEndDateIncrement.Size = new System.Drawing.Size(52, 20);
			this.nudEndDateIncrement.TabIndex = 3;
			this.nudEndDateIncrement.ValueChanged += new System.EventHandler(this.nudEndDateIncrement_ValueChanged);
			// 
			// nudStartDateIncrement
			// 
			this.nudStartDateIncrement.Location = new System.Drawing.Point(16, 240);
			this.nudStartDateIncrement.Maximum = new System.Decimal(new int[] {
																				  10,
																				  0,
																				  0,
																				  0});
			this.nudStartDateIncrement.Minimum = new System.Decimal(new int[] {
																				  10,
																				  0,
																				  0,
																				  -2147483648});
			this.nudStartDateIncrement.Name = "nudStartDateIncrement";
			this.nudStartDateIncrement.Size = new System.Drawing.Size(52, 20);
			this.nudStartDateIncrement.TabIndex = 1;
			this.nudStartDateIncrement.ValueChanged += new System.EventHandler(this.nudStartDateIncrement_ValueChanged);
			// 
			// lblAutofitHeader
			// 
			this.lblAutofitHeader.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblAutofitHeader.Location = new System.Drawing.Point(8, 270);
			this.lblAutofitHeader.Name = "lblAutofitHeader";
			this.lblAutofitHeader.Size = new System.Drawing.Size(518, 16);
			this.lblAutofitHeader.TabIndex = 10;
			this.lblAutofitHeader.Text = "Autofit Chart:";
			// 
			// lblAutofitBlurb
			// 
			this.lblAutofitBlurb.Location = new System.Drawing.Point(16, 294);
			this.lblAutofitBlurb.Name = "lblAutofitBlurb";
			this.lblAutofitBlurb.Size = new System.Drawing.Size(362, 26);
			this.lblAutofitBlurb.TabIndex = 11;
			this.lblAutofitBlurb.Text = "This will set the start and end dates of the chart to match the period covered by" +
				" the activities (this does not affect the \'Project Period\' activity group).";
			this.lblAutofitBlurb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// cmdAutofit
			// 
			this.cmdAutofit.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.cmdAutofit.Location = new System.Drawing.Point(404, 304);
			this.cmdAutofit.Name = "cmdAutofit";
			this.cmdAutofit.TabIndex = 12;
			this.cmdAutofit.Text = "Autofit Now >>";
			this.cmdAutofit.Click += new System.EventHandler(this.cmdAutofit_Click);
			// 
			// lblDateRangeDisplayed
			// 
			this.lblDateRangeDisplayed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblDateRangeDisplayed.Location = new System.Drawing.Point(8, 0);
			this.lblDateRangeDisplayed.Name = "lblDateRangeDisplayed";
			this.lblDateRangeDisplayed.Size = new System.Drawing.Size(518, 16);
			this.lblDateRangeDisplayed.TabIndex = 13;
			// 
			// lblMoveCurrentDates
			// 
			this.lblMoveCurrentDates.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lblMoveCurrentDates.Location = new System.Drawing.Point(8, 196);
			this.lblMoveCurrentDates.Name = "lblMoveCurrentDates";
			this.lblMoveCurrentDates.Size = new System.Drawing.Size(518, 16);
			this.lblMoveCurrentDates.TabIndex = 15;
			this.lblMoveCurrentDates.Text = "Move Current Dates:";
			// 
			// TimescaleFormatDateRangePage
			// 
			this.Controls.Add(this.lblMoveCurrentDates);
			this.Controls.Add(this.lblDateRangeDisplayed);
			this.Controls.Add(this.cmdAutofit);
			this.Controls.Add(this.lblAutofitBlurb);
			this.Controls.Add(this.lblAutofitHeader);
			this.Controls.Add(this.lblMoveEndDate);
			this.Controls.Add(this.btnApplyDateChanges);
			this.Controls.Add(this.nudStartDateIncrement);
			this.Controls.Add(this.nudEndDateIncrement);
			this.Controls.Add(this.cbxStartDateUnit);
			this.Controls.Add(this.cbxEndDateUnit);
			this.Controls.Add(this.lblMoveStartDate);
			this.Controls.Add(this.usrStartEndDate);
			this.Controls.Add(this.lblShowWholeWeeksExplanation);
			this.Name = "TimescaleFormatDateRangePage";
			this.Size = new System.Drawing.Size(534, 462);
			((System.ComponentModel.ISupportInitialize)(this.nudEndDateIncrement)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nudStartDateIncrement)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Calculates a new date based on the increment amount and unit type.
		/// </summary>
		/// <param name="xiCurrentTime">The initial date.</param>
		/// <param name="xiUnitOfTime">The unit of time to increment by.</param>
		/// <param name="xiSteps">The number of units to increment by.</param>
		protected DateTime IncrementDate(DateTime xiCurrentTime, UnitOfTime xiUnitOfTime, int xiSteps)
	{
		Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::IncrementDate");

			// GlobalMinDate is what comes back for a unit not handled below.
			DateTime date = DateFormat.GlobalMinDate;
			if(xiUnitOfTime.Equals(UnitOfTime.None))
			{
				date = xiCurrentTime;
			}
			else if(xiUnitOfTime.Equals(UnitOfTime.Week))
			{
				// A week step is seven days. For example, -2 steps move the date 14 days earlier.
				date = xiCurrentTime.AddDays(xiSteps * 7);
			}
			else if(xiUnitOfTime.Equals(UnitOfTime.Month))
			{
				// AddMonths clamps to the end of a shorter month. For example, 31 January plus one
				// month gives the last day of February.
				date = xiCurrentTime.AddMonths(xiSteps);
			}
			else if(xiUnitOfTime.Equals(UnitOfTime.Year))
			{
				date = xiCurrentTime.AddYears(xiSteps);
			}

			Trace.Write(eTraceLevel.VERBOSE, "TimescaleFormatDialoguePage::IncrementDate");
			return date;
		}

		public void WeekStartChanged()
		{
			Trace.Write(Utils.Trace.eTraceLevel.VERBOSE,"TimescaleFormatDateRangePage.WeekStartChanged");
			
			// Marks the page dirty because SaveChanges snaps to the working-week start. A
			// different week start can therefore change the saved dates even when the calendar
			// dates have not changed.
			this.Dirty = true;
			
			Trace.Write(Utils.Trace.eTraceLevel.VERBOSE,"TimescaleFormatDateRangePage.WeekStartChanged : Complete");
		}

	}
}
