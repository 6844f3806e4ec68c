/*
 * Lets the user edit how a timeline control shows key events: whether meetings and milestones
 * appear, whether they appear on the first page or on every page, and how many rows each may use.
 * Initialise loads a TimelineControlState into the controls, the event handlers keep the controls
 * consistent while the user edits, and SaveChanges turns the differences back into an update
 * command. mState, set in Initialise, is shared by both; until Initialise finds a usable state,
 * SaveChanges returns null.
 */
#region Using directives

using System;
using System.Collections;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;

#endregion


namespace TalraBex.Dialogues.ControlFormat
{
	public class TimelineControlFormatKeyEventsPage : ControlFormatDialoguePageBase
	{
		#region Public properties

		/// <summary>
		/// The slider value is a decimal; the constructor limits it to whole numbers from 1 to 5,
		/// so the cast to int loses nothing.
		/// </summary>
		public int MeetingRows
		{
			get
			{
				const string SOURCE_FUNCTION = "TimelineControlFormatKeyEventsPage.MeetingRows";

				Trace.Write(eTraceLevel.VERBOSE, SOURCE_FUNCTION);

				return (int) sldMaxMeetingRows.Value;
			}
		}

		public int MilestoneRows
		{
			get
			{
				const string SOURCE_FUNCTION = "TimelineControlFormatKeyEventsPage.MilestoneRows";

				Trace.Write(eTraceLevel.VERBOSE, SOURCE_FUNCTION);

				return (int) sldMaxMilestoneRows.Value;
			}
		}

		public bool ShowProjectProcessMeetings
		{
			get
			{
				const string SOURCE_FUNCTION = "TimelineControlFormatKeyEventsPage.ShowProjectProcessMeetings";

				Trace.Write(eTraceLevel.VERBOSE, SOURCE_FUNCTION);

				return chkMeetings.Checked;
			}
		}

		public bool ShowProjectProcessMilestones
		{
			get
			{
				const string SOURCE_FUNCTION = "TimelineControlFormatKeyEventsPage.ShowProjectProcessMilestones";

				Trace.Write(eTraceLevel.VERBOSE, SOURCE_FUNCTION);

				return chkMilestones.Checked;
			}
		}

		/// <summary>
		/// Derives the same combined choice that SaveChanges stores, so callers see what would be
		/// saved without building a command.
		/// </summary>
		public eShowProjectProcess ShowProjectProcess
		{
			get
			{
				const string SOURCE_FUNCTION = "TimelineControlFormatKeyEventsPage.ShowProjectProcess";

				Trace.Write(eTraceLevel.VERBOSE, SOURCE_FUNCTION);

				eShowProjectProcess lPageChoice = eShowProjectProcess.FIRST_PAGE;
				// With both boxes cleared the result is NEVER whatever radio button is checked;
				// for example, meetings off, milestones off and "all pages" checked still gives
				// NEVER.
				if (!chkMeetings.Checked && !chkMilestones.Checked)
				{
					lPageChoice = eShowProjectProcess.NEVER;
				}
				else if (radAllPages.Checked)
				{
					lPageChoice = eShowProjectProcess.ALL_PAGES;
				}
				else
				{
					lPageChoice = eShowProjectProcess.FIRST_PAGE;
				}

				return lPageChoice;
			}
		}

		#endregion

		#region Public methods

		public override void Initialise(ControlState xiState)
		{
			const string SOURCE_FUNCTION = "TimelineControlFormatKeyEventsPage.Initialise";

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);

			base.Initialise(xiState);

			// An activity-group detail state carries its timeline state inside it, so that inner
			// state is edited rather than the outer one.
			if (xiState is ActivityGroupDetailControlState lActivityGroupDetailState)
			{
				mState = lActivityGroupDetailState.TimelineControlState;
			}
			else
			{
				// Any other state type leaves mState null, and the page then keeps its designer
				// and constructor defaults.
				mState = xiState as TimelineControlState;
			}

			if (mState != null)
			{
				// Need to set by the combined enum representation for the show process meetings/milestones choices
				switch (mState.ShowProjectProcess)
				{
					case eShowProjectProcess.ALL_PAGES:
						radAllPages.Checked = true;
						break;

					case eShowProjectProcess.FIRST_PAGE:
						radFirstPage.Checked = true;
						break;

					// NEVER has no radio button of its own; it is shown as "first page" with both
					// check boxes cleared, which ShowProjectProcess maps back to NEVER.
					default:
						radFirstPage.Checked = true;
						break;
				}

				// Setting these can raise the check-box handlers, which also re-enable or disable
				// the page-choice radio buttons to match.
				chkMeetings.Checked = mState.ShowProjectMeetings;
				chkMilestones.Checked = mState.ShowProjectMilestones;

				// The meeting slider is set first, so its handler may trim the milestone slider
				// against a value that has not been loaded yet; the next line then sets the
				// milestone value directly.
				sldMaxMeetingRows.Value = mState.MaximumMeetingRows;
				sldMaxMilestoneRows.Value = mState.MaximumMilestoneRows;
			}

			// Cleared after the control assignments above, which can raise the change handlers, so
			// a freshly loaded page starts unchanged.
			Dirty = false;

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);
		}


		/// <summary>
		/// Compares each control with mState and records only the properties whose values differ,
		/// keyed by reflected property info. Returns null when nothing changed or no state was
		/// loaded.
		/// </summary>
		public override CommandBase SaveChanges()
		{
			const string SOURCE_FUNCTION = "TimelineControlFormatKeyEventsPage.SaveChanges";

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);

			CommandBase lCommand = null;

			if (mState != null)
			{
				ListDictionary lRequestedChanges = new ListDictionary();

				if (chkMeetings.Checked != mState.ShowProjectMeetings)
				{
					// The property names here must match TimelineControlState exactly; GetProperty
					// returns null for an unknown name, and ListDictionary rejects a null key.
					lRequestedChanges.Add(typeof(TimelineControlState).GetProperty("ShowProjectMeetings"),
										  chkMeetings.Checked);
				}

				if (chkMilestones.Checked != mState.ShowProjectMilestones)
				{
					lRequestedChanges.Add(typeof(TimelineControlState).GetProperty("ShowProjectMilestones"),
										  chkMilestones.Checked);
				}

				eShowProjectProcess lPageChoice = eShowProjectProcess.FIRST_PAGE;
				if (!chkMeetings.Checked && !chkMilestones.Checked)
				{
					lPageChoice = eShowProjectProcess.NEVER;
				}
				else if (radAllPages.Checked)
				{
					lPageChoice = eShowProjectProcess.ALL_PAGES;
				}
				else
				{
					lPageChoice = eShowProjectProcess.FIRST_PAGE;
				}

				// The page choice is compared as the derived enum, so clearing both check boxes
				// records NEVER even if the radio buttons were untouched.
				if (mState.ShowProjectProcess != lPageChoice)
				{
					lRequestedChanges.Add(typeof(TimelineControlState).GetProperty("ShowProjectProcess"),
										  lPageChoice);
				}

				if ((int) sldMaxMeetingRows.Value != mState.MaximumMeetingRows)
				{
					lRequestedChanges.Add(typeof(TimelineControlState).GetProperty("MaximumMeetingRows"),
										  (int) sldMaxMeetingRows.Value);
				}

				if ((int) sldMaxMilestoneRows.Value != mState.MaximumMilestoneRows)
				{
					lRequestedChanges.Add(typeof(TimelineControlState).GetProperty("MaximumMilestoneRows"),
										  (int) sldMaxMilestoneRows.Value);
				}

				if (lRequestedChanges.Count > 0)
				{
					// The single update carries every changed property at once, wrapped in a
					// command group for the caller.
					UpdateCommand lUpdateCommand = new UpdateCommand(mState, lRequestedChanges);
					ArrayList lCommandList = new ArrayList();
					lCommandList.Add(lUpdateCommand);

					lCommand = new CommandGroup(lCommandList);
				}
			}

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);

			return lCommand;
		}

		#endregion

		#region Constructor, destructor

		public TimelineControlFormatKeyEventsPage()
		{
			const string SOURCE_FUNCTION = "Constructor()";

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);

			// The designer sets the texts, range 0 to 100 and one decimal place; the statements
			// below override those after it runs.
			InitializeComponent();

			// Set text via string cache
			lblMeetingOverlap.Text = StringCache.Instance["LABEL_KeyEvents_Meetings_Overlap"];
			// Replaces the designer's fixed texts with localised strings from the string cache.
			lblMilestoneOverlap.Text = StringCache.Instance["LABEL_KeyEvents_Milestones_Overlap"];
			chkMeetings.Text = StringCache.Instance["LABEL_KeyEvents_DisplayMeetings"];
			chkMilestones.Text = StringCache.Instance["LABEL_KeyEvents_DisplayMilestones"];
			radFirstPage.Text = StringCache.Instance["LABEL_KeyEvents_ShowOnFirstPage"];
			radAllPages.Text = StringCache.Instance["LABEL_KeyEvents_ShowAllPages"];
			lblPageDisplayTitle.Text = StringCache.Instance["LABEL_KeyEvents_PageDisplayTitle"];
			lblRowsTitle.Text = StringCache.Instance["LABEL_KeyEvents_RowsTitle"];

			// re-style the subsection labels
			FormatSubsectionLabel(lblRowsTitle);
			FormatSubsectionLabel(lblPageDisplayTitle);

			// Subscribe to events
			sldMaxMeetingRows.ValueChanged += MeetingRows_ValueChanged;
			sldMaxMilestoneRows.ValueChanged += MilestoneRows_ValueChanged;
			// The check boxes already call OnChanged through their designer-wired handlers; this
			// extra handler only manages the radio buttons' enabled state.
			chkMeetings.CheckedChanged += KeyEvents_CheckedChanged;
			chkMilestones.CheckedChanged += KeyEvents_CheckedChanged;

			// Set slider properties
			sldMaxMeetingRows.DecimalPlaces = 0;
			sldMaxMilestoneRows.DecimalPlaces = 0;
			// Rows run from 1 to 5, so the capping in the ValueChanged handlers, 6 minus the other
			// value, always lands between 1 and 5.
			sldMaxMeetingRows.Minimum = 1;
			sldMaxMeetingRows.Maximum = 5;
			sldMaxMilestoneRows.Minimum = 1;
			sldMaxMilestoneRows.Maximum = 5;
			sldMaxMeetingRows.Increment = 1;
			sldMaxMilestoneRows.Increment = 1;
			sldMaxMeetingRows.TickFrequency = 1;
			sldMaxMilestoneRows.TickFrequency = 1;

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#endregion

		#region Event handling

		/// <summary>
		/// Keeps the two row counts summing to at most 6 by lowering the meeting slider when
		/// milestones are raised; for example, milestones 4 with meetings 3 sets meetings to 2.
		/// </summary>
		protected void MilestoneRows_ValueChanged(object sender, EventArgs e)
		{
			const string SOURCE_FUNCTION = "MilestoneRows_ValueChanged()";

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);

			if (sldMaxMeetingRows.Value + sldMaxMilestoneRows.Value > 6)
			{
				// If this assignment raises MeetingRows_ValueChanged, that handler finds a sum of
				// exactly 6 and changes nothing further.
				sldMaxMeetingRows.Value = 6 - sldMaxMilestoneRows.Value;
			}

			OnChanged();

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);
		}

		/// <summary>
		/// Mirror of MilestoneRows_ValueChanged: raising meetings to 5 with milestones at 3 gives
		/// 8, so milestones drop to 1.
		/// </summary>
		protected void MeetingRows_ValueChanged(object sender, EventArgs e)
		{
			const string SOURCE_FUNCTION = "MeetingRows_ValueChanged()";

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);

			if (sldMaxMeetingRows.Value + sldMaxMilestoneRows.Value > 6)
			{
				sldMaxMilestoneRows.Value = 6 - sldMaxMeetingRows.Value;
			}

			OnChanged();

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);
		}

		/// <summary>
		/// The page choice has no meaning when no key events are shown, so the radio buttons are
		/// disabled rather than cleared; their checked state is kept for when a box is ticked
		/// again.
		/// </summary>
		private void KeyEvents_CheckedChanged(object sender, EventArgs e)
		{
			const string SOURCE_FUNCTION = "KeyEvents_CheckedChanged()";

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);

			// Disable page display box if neither key events checked
			if (!chkMeetings.Checked && !chkMilestones.Checked)
			{
				radAllPages.Enabled = false;
				radFirstPage.Enabled = false;
			}
			else
			{
				radAllPages.Enabled = true;
				radFirstPage.Enabled = true;
			}

			Trace.Write(eTraceLevel.INFORMATION, SOURCE_FUNCTION);
		}

		#endregion

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblPageDisplayTitle = new System.Windows.Forms.Label();
			this.radFirstPage = new System.Windows.Forms.RadioButton();
			this.radAllPages = new System.Windows.Forms.RadioButton();
			this.chkMilestones = new System.Windows.Forms.CheckBox();
			this.chkMeetings = new System.Windows.Forms.CheckBox();
			this.lblMeetingOverlap = new System.Windows.Forms.Label();
			this.lblMilestoneOverlap = new System.Windows.Forms.Label();
			this.lblRowsTitle = new System.Windows.Forms.Label();
			this.sldMaxMeetingRows = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.sldMaxMilestoneRows = new TalraBex.Dialogues.ControlFormat.DialogueControls.DialogueSlider();
			this.SuspendLayout();
			// 
			// lblPageDisplayTitle
			// 
			this.lblPageDisplayTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblPageDisplayTitle.Location = new System.Drawing.Point(8, 0);
			this.lblPageDisplayTitle.Name = "lblPageDisplayTitle";
			this.lblPageDisplayTitle.Size = new System.Drawing.Size(544, 16);
			this.lblPageDisplayTitle.TabIndex = 0;
			this.lblPageDisplayTitle.Text = "Key Events Display:";
			// 
			// radFirstPage
			// 
			this.radFirstPage.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radFirstPage.Location = new System.Drawing.Point(32, 60);
			this.radFirstPage.Name = "radFirstPage";
			this.radFirstPage.Size = new System.Drawing.Size(160, 20);
			this.radFirstPage.TabIndex = 3;
			this.radFirstPage.Text = "Show On First Page";
			this.radFirstPage.CheckedChanged += new System.EventHandler(this.radFirstPage_CheckedChanged);
			// 
			// radAllPages
			// 
			this.radAllPages.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.radAllPages.Location = new System.Drawing.Point(32, 80);
			this.radAllPages.Name = "radAllPages";
			this.radAllPages.Size = new System.Drawing.Size(160, 20);
			this.radAllPages.TabIndex = 4;
			this.radAllPages.Text = "Show On Every Page";
			this.radAllPages.CheckedChanged += new System.EventHandler(this.radAllPages_CheckedChanged);
			// 
			// chkMilestones
			// 
			this.chkMilestones.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkMilestones.Location = new System.Drawing.Point(16, 40);
			this.chkMilestones.Name = "chkMilestones";
			this.chkMilestones.Size = new System.Drawing.Size(320, 20);
			this.chkMilestones.TabIndex = 2;
			this.chkMilestones.Text = "Show Milestones";
			this.chkMilestones.CheckedChanged += new System.EventHandler(this.chkMilestones_CheckedChanged);
			// 
			// chkMeetings
			// 
			this.chkMeetings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkMeetings.Location = new System.Drawing.Point(16, 20);
			this.chkMeetings.Name = "chkMeetings";
			this.chkMeetings.Size = new System.Drawing.Size(320, 20);
			this.chkMeetings.TabIndex = 1;
			this.chkMeetings.Text = "Show Meetings";
			this.chkMeetings.CheckedChanged += new System.EventHandler(this.chkMeetings_CheckedChanged);
			// 
			// lblMeetingOverlap
			// 
			this.lblMeetingOverlap.Location = new System.Drawing.Point(12, 132);
			this.lblMeetingOverlap.Name = "lblMeetingOverlap";
			this.lblMeetingOverlap.Size = new System.Drawing.Size(256, 20);
			this.lblMeetingOverlap.TabIndex = 5;
			this.lblMeetingOverlap.Text = "Meeting box overlap:";
			this.lblMeetingOverlap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblMilestoneOverlap
			// 
			this.lblMilestoneOverlap.Location = new System.Drawing.Point(12, 166);
			this.lblMilestoneOverlap.Name = "lblMilestoneOverlap";
			this.lblMilestoneOverlap.Size = new System.Drawing.Size(256, 18);
			this.lblMilestoneOverlap.TabIndex = 7;
			this.lblMilestoneOverlap.Text = "Milestone box overlap:";
			this.lblMilestoneOverlap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// lblRowsTitle
			// 
			this.lblRowsTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lblRowsTitle.Location = new System.Drawing.Point(8, 108);
			this.lblRowsTitle.Name = "lblRowsTitle";
			this.lblRowsTitle.Size = new System.Drawing.Size(544, 16);
			this.lblRowsTitle.TabIndex = 9;
			this.lblRowsTitle.Text = "Key Events Display:";
			// 
			// sldMaxMeetingRows
			// 
			this.sldMaxMeetingRows.DecimalPlaces = 1;
			this.sldMaxMeetingRows.Increment = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.sldMaxMeetingRows.Location = new System.Drawing.Point(270, 128);
			this.sldMaxMeetingRows.Maximum = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.sldMaxMeetingRows.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.sldMaxMeetingRows.Name = "sldMaxMeetingRows";
			this.sldMaxMeetingRows.Size = new System.Drawing.Size(156, 36);
			this.sldMaxMeetingRows.TabIndex = 29;
			this.sldMaxMeetingRows.TickFrequency = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.sldMaxMeetingRows.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			// 
			// sldMaxMilestoneRows
			// 
			this.sldMaxMilestoneRows.DecimalPlaces = 1;
			this.sldMaxMilestoneRows.Increment = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.sldMaxMilestoneRows.Location = new System.Drawing.Point(270, 164);
			this.sldMaxMilestoneRows.Maximum = new decimal(new int[] {
			100,
			0,
			0,
			0});
			this.sldMaxMilestoneRows.Minimum = new decimal(new int[] {
			0,
			0,
			0,
			0});
			this.sldMaxMilestoneRows.Name = "sldMaxMilestoneRows";
			this.sldMaxMilestoneRows.Size = new System.Drawing.Size(156, 36);
			this.sldMaxMilestoneRows.TabIndex = 30;
			this.sldMaxMilestoneRows.TickFrequency = new decimal(new int[] {
			100000,
			0,
			0,
			0});
			this.sldMaxMilestoneRows.Value = new decimal(new int[] {
			0,
			0,
			0,
			0});
			// 
			// TimelineControlFormatKeyEventsPage
			// 
			this.Controls.Add(this.sldMaxMilestoneRows);
			this.Controls.Add(this.sldMaxMeetingRows);
			this.Controls.Add(this.lblRowsTitle);
			this.Controls.Add(this.lblPageDisplayTitle);
			this.Controls.Add(this.radFirstPage);
			this.Controls.Add(this.radAllPages);
			this.Controls.Add(this.chkMilestones);
			this.Controls.Add(this.chkMeetings);
			this.Controls.Add(this.lblMeetingOverlap);
			this.Controls.Add(this.lblMilestoneOverlap);
			this.Name = "TimelineControlFormatKeyEventsPage";
			this.Size = new System.Drawing.Size(560, 366);
			this.ResumeLayout(false);

		}

		#endregion

		#region Control event handlers

		private void chkMeetings_CheckedChanged(object sender, EventArgs e)
		{
			// Refer the event upward
			OnChanged();
		}

		private void chkMilestones_CheckedChanged(object sender, EventArgs e)
		{
			// Refer the event upward
			OnChanged();
		}

		/// <summary>
		/// Switching between the two radio buttons raises CheckedChanged on both, so OnChanged runs
		/// twice for one user action.
		/// </summary>
		private void radFirstPage_CheckedChanged(object sender, EventArgs e)
		{
			// Refer the event upward
			OnChanged();
		}

		private void radAllPages_CheckedChanged(object sender, EventArgs e)
		{
			// Refer the event upward
			OnChanged();
		}

		#endregion

		#region Member variables and enumerations

		/// <summary>
		/// UI State to which these Formatting Options refer
		/// </summary>
		private TimelineControlState mState = null;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private IContainer components = null;

		private RadioButton radFirstPage;

		private RadioButton radAllPages;

		private Label lblMilestoneOverlap;

		private Label lblMeetingOverlap;

		private Label lblPageDisplayTitle;

		private Label lblRowsTitle;

		/// <summary>
		/// Limited to 1 to 5 rows by the constructor, and held together with sldMaxMilestoneRows to
		/// a combined total of 6 by the ValueChanged handlers.
		/// </summary>
		private DialogueControls.DialogueSlider sldMaxMeetingRows;

		private DialogueControls.DialogueSlider sldMaxMilestoneRows;

		private CheckBox chkMilestones;

		private CheckBox chkMeetings;

		#endregion
	}
}
