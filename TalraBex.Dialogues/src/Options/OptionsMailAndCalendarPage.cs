/*
 * Builds an options page where the user picks default reminder lead times for four item kinds and
 * toggles a project export flag. The constructor builds one shared list of reminder choices and
 * puts localized text on the labels. Initialise then fills all four drop-downs from that list and
 * selects the entries that match the stored application settings. Only after that does it hook the
 * change events, so its own setup does not mark the page Dirty. SaveChanges reads the selections
 * that Initialise set up, writes the reminders into the application settings, and returns an
 * UpdateCommand for the project flag only when that flag differs from the project's current value.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.Commands;
using TalraBex.ConfigLibrary;
using TalraBex.Controller;
using TalraBex.DataModel.Objects;
using TalraBex.Language;
using TalraBex.Utils;
using TalraBex.Utils.Trace;

namespace TalraBex.Dialogues.Options
{
	/// <summary>
	/// Options page for the default reminders and the mail highlight setting
	/// </summary>
	public class OptionsMailAndCalendarPage : DialoguePageBase 
	{
		// Helper class to store the dropdown values.
		public class ReminderLengthListItem
		{
			/// <summary>
			/// Immutable pair of display text and lead time in minutes. ToString returns the text
			/// because a ComboBox shows each item's ToString, while the page reads Minutes back
			/// from SelectedItem.
			/// </summary>
			private string mText;
			private int mMinutes;

			public ReminderLengthListItem(string xiText, int xiMinutes)
			{
				mText = xiText;
				mMinutes = xiMinutes;
			}

			public string Text
			{
				get { return mText; }
			}

			public int Minutes
			{
				get { return mMinutes; }
			}

			public override string ToString()
			{
				return this.mText;
			}
		}

		// List of items to display in the dropdowns.
		private ReminderLengthListItem[] mListItems;

		/// <summary>
		/// The four reminder drop-downs hold the same item objects from mListItems. Each is a
		/// DropDownList, so the user can only pick one of those entries and cannot type a value.
		/// </summary>
		private System.Windows.Forms.ComboBox cbxAGEndReminders;
		private System.Windows.Forms.ComboBox cbxAGStartReminders;
		private System.Windows.Forms.ComboBox cbxMeetingReminders;
		private System.Windows.Forms.ComboBox cbxMilestoneReminders;
		private System.Windows.Forms.Label lblActivityGroupEnd;
		private System.Windows.Forms.Label lblAGStartText;
		private System.Windows.Forms.Label lblMeetingsText;
		private System.Windows.Forms.Label lblMilestoneText;
		private System.Windows.Forms.Label lblReminderText;
		private System.Windows.Forms.Label lblReminderCaption;
		private System.Windows.Forms.CheckBox chkSetLabel;
		private System.Windows.Forms.Label lblHighlightCaption;
		/// <summary>
		/// Designer container. It stays null here because InitializeComponent creates no
		/// components, so Dispose skips it.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public OptionsMailAndCalendarPage()
		{	
			Trace.Write(eTraceLevel.METHOD_ENTRY, "OptionsMailAndCalendar.Constructor");

			// This must run first, because it creates the labels and combo boxes that the code
			// below fills with localized text, replacing the designer placeholder text. Each list
			// entry pairs a localized template, formatted with a unit word from StringCache, with
			// a lead time in minutes. For example, 1440 = 24 × 60 for the one-day entry and 20160
			// = 2 × 10080 for the two-week entry.
			InitializeComponent();	
			
			// Populate the dropdown list.
			this.mListItems = new ReminderLengthListItem[]
			{
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._0_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_MINUTES]), 0),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._5_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_MINUTES]), 5),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._10_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_MINUTES]), 10),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._0_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_MINUTES]), 15),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._20_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_MINUTES]), 30),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._1_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOUR]), 60),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._2_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 120),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._3_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 180),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._4_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 240),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._5_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 300),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._6_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 360),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._7_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 420),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._8_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 480),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._9_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 540),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._10_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 600),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._11_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 660),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._12_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 720),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._18_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_HOURS]), 1080),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._1_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_DAY]), 1440),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._2_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_DAYS]), 2880),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._3_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_DAYS]), 4320),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._4_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_DAYS]), 5760),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._1_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_WEEK]), 10080),
				new ReminderLengthListItem(
					String.Format(EncryptedStringManager.GetString(SID._2_BEFORE, EscapeFlags.ESC_NONE), StringCache.Instance[SID.REMIND_WEEKS]), 20160)
			};


			lblReminderCaption.Text = StringCache.Instance[SID.DEFAULT_REMINDER_HEADER];
			lblActivityGroupEnd.Text = StringCache.Instance[SID.ACTIVITY_GROUP_END];
			lblAGStartText.Text = StringCache.Instance[SID.ACTIVITY_GROUP_START];
			lblMeetingsText.Text = StringCache.Instance[SID.MEETINGS];
			lblMilestoneText.Text = StringCache.Instance[SID.MILESTONES];
			lblReminderText.Text = StringCache.Instance[SID.DEFAULT_REMINDER_INSTRUCTION];
			lblHighlightCaption.Text = StringCache.Instance[SID.MAIL_HIGHLIGHT_HEADER];
			chkSetLabel.Text = StringCache.Instance[SID.MAIL_HIGHLIGHT_CONTENT];

			OptionsMailAndCalendarPage.FormatSubsectionLabel(lblHighlightCaption);
			OptionsMailAndCalendarPage.FormatSubsectionLabel(lblReminderCaption);

			Trace.Write(eTraceLevel.METHOD_EXIT, "OptionsMailAndCalendar.Constructor");
		}

		/// <summary>
		/// set the initial state of the form
		/// </summary>
		public override void Initialise()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "OptionsMailAndCalendar.Initialise");

			// Position of the current item in every combo. All four combos receive items in the
			// same order, so one counter indexes them all.
			int tempIndex = 0;

			foreach(ReminderLengthListItem lListItem in this.mListItems)
			{
				this.cbxAGEndReminders.Items.Add(lListItem);
				this.cbxMeetingReminders.Items.Add(lListItem);
				this.cbxMilestoneReminders.Items.Add(lListItem);
				this.cbxAGStartReminders.Items.Add(lListItem);

				// A combo is selected only when its stored minutes equal an item's Minutes
				// exactly. For example, a MeetingReminder of 60 matches the sixth item and sets
				// index 5. A stored value with no matching item leaves that combo at SelectedIndex
				// -1, so SaveChanges then gets a null SelectedItem and dereferencing it throws.
				if(CustomSettings.Application.MeetingReminder == lListItem.Minutes)
				{
					this.cbxMeetingReminders.SelectedIndex = tempIndex;
				}
				if(CustomSettings.Application.MilestoneReminder == lListItem.Minutes)
				{
					this.cbxMilestoneReminders.SelectedIndex = tempIndex;
				}
				if(CustomSettings.Application.AGEndReminder == lListItem.Minutes)
				{
					this.cbxAGEndReminders.SelectedIndex = tempIndex;
				}
				if(CustomSettings.Application.AGStartReminder == lListItem.Minutes)
				{
					this.cbxAGStartReminders.SelectedIndex = tempIndex;
				}
				tempIndex++;
			}

			// The checkbox and all selections are set before any handler is attached, so these
			// programmatic changes do not fire PageDataChanged and the page starts clean. Each
			// call adds the items and handlers again, so the page relies on Initialise running
			// once per instance.
			chkSetLabel.Checked = DataModel.Interface.Instance.CurrentProject.SetOutlookLabelPropertyOnExport;

			// add all of the event handlers
			this.cbxAGStartReminders.SelectedIndexChanged +=new EventHandler(this.PageDataChanged);
			this.cbxAGEndReminders.SelectedIndexChanged +=new EventHandler(this.PageDataChanged);
			this.cbxMeetingReminders.SelectedIndexChanged +=new EventHandler(this.PageDataChanged);
			this.cbxMilestoneReminders.SelectedIndexChanged +=new EventHandler(this.PageDataChanged);
			this.chkSetLabel.CheckedChanged += new EventHandler(this.PageDataChanged);

			Trace.Write(eTraceLevel.METHOD_EXIT, "OptionsMailAndCalendar.Initialise");
		}

		/// <summary>
		/// Event Handler to flag the page as dirty
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void PageDataChanged(object sender, EventArgs e)
		{
			// Dirty is inherited. Any selection or checkbox change sets it, even when the user
			// picks the original value back.
			Dirty = true;
		}

		/// <summary>
		/// Save the changes on the page
		/// </summary>
		/// <returns>Command to update the project, or null if nothing on it changed</returns>
		public override CommandBase SaveChanges()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, "OptionsMailAndCalendar.SaveChanges");

			// Stays null unless the project flag changed, which tells the caller there is no
			// project update to run.
			CommandBase lReturnCommand = null;

			// update the application wide settings
			CustomSettings.Application.AGStartReminder = ((ReminderLengthListItem)cbxAGStartReminders.SelectedItem).Minutes;
			// The reminder choices are written straight into the application settings on every
			// call, whether or not the page is Dirty. They are not part of the returned command.
			// Every combo must have a selected item at this point.
			CustomSettings.Application.AGEndReminder = ((ReminderLengthListItem)cbxAGEndReminders.SelectedItem).Minutes;
			CustomSettings.Application.MeetingReminder = ((ReminderLengthListItem)cbxMeetingReminders.SelectedItem).Minutes;
			CustomSettings.Application.MilestoneReminder = ((ReminderLengthListItem)cbxMilestoneReminders.SelectedItem).Minutes;

			// See if the task label setting has changed
			if (chkSetLabel.Checked != DataModel.Interface.Instance.CurrentProject.SetOutlookLabelPropertyOnExport)
			{
				// Set the project to have an updated value
				ListDictionary ld = new ListDictionary();
				// The change set maps the Project property's PropertyInfo, found by name through
				// reflection, to the new checkbox value. If that property is renamed, GetProperty
				// returns null and ListDictionary.Add throws ArgumentNullException for the null
				// key.
				ld.Add(typeof(DataModel.Objects.Project).GetProperty("SetOutlookLabelPropertyOnExport"), chkSetLabel.Checked);

				// The project itself is left untouched here. The change travels only inside the
				// returned UpdateCommand, built against the current project.
				lReturnCommand = new UpdateCommand(DataModel.Interface.Instance.CurrentProject, ld);
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, "OptionsMailAndCalendar.SaveChanges");
			return lReturnCommand;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Standard Windows Forms disposal: the designer container is released only on an
			// explicit dispose, and the base class then releases the child controls.
			if( disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.cbxAGEndReminders = new System.Windows.Forms.ComboBox();
			this.cbxAGStartReminders = new System.Windows.Forms.ComboBox();
			this.cbxMeetingReminders = new System.Windows.Forms.ComboBox();
			this.cbxMilestoneReminders = new System.Windows.Forms.ComboBox();
			this.lblActivityGroupEnd = new System.Windows.Forms.Label();
			this.lblAGStartText = new System.Windows.Forms.Label();
			this.lblMeetingsText = new System.Windows.Forms.Label();
			this.lblMilestoneText = new System.Windows.Forms.Label();
			this.lblReminderText = new System.Windows.Forms.Label();
			this.lblReminderCaption = new System.Windows.Forms.Label();
			this.chkSetLabel = new System.Windows.Forms.CheckBox();
			this.lblHighlightCaption = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// cbxAGEndReminders
			// 
			this.cbxAGEndReminders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxAGEndReminders.Location = new System.Drawing.Point(136, 128);
			this.cbxAGEndReminders.Name = "cbxAGEndReminders";
			this.cbxAGEndReminders.Size = new System.Drawing.Size(121, 21);
			this.cbxAGEndReminders.TabIndex = 17;
			// 
			// cbxAGStartReminders
			// 
			this.cbxAGStartReminders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxAGStartReminders.Location = new System.Drawing.Point(136, 104);
			this.cbxAGStartReminders.Name = "cbxAGStartReminders";
			this.cbxAGStartReminders.Size = new System.Drawing.Size(121, 21);
			this.cbxAGStartReminders.TabIndex = 16;
			// 
			// cbxMeetingReminders
			// 
			this.cbxMeetingReminders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxMeetingReminders.Location = new System.Drawing.Point(136, 80);
			this.cbxMeetingReminders.Name = "cbxMeetingReminders";
			this.cbxMeetingReminders.Size = new System.Drawing.Size(121, 21);
			this.cbxMeetingReminders.TabIndex = 15;
			// 
			// cbxMilestoneReminders
			// 
			this.cbxMilestoneReminders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxMilestoneReminders.Location = new System.Drawing.Point(136, 56);
			this.cbxMilestoneReminders.Name = "cbxMilestoneReminders";
			this.cbxMilestoneReminders.Size = new System.Drawing.Size(121, 21);
			this.cbxMilestoneReminders.TabIndex = 14;
			// 
			// lblActivityGroupEnd
			// 
			this.lblActivityGroupEnd.Location = new System.Drawing.Point(16, 128);
			this.lblActivityGroupEnd.Name = "lblActivityGroupEnd";
			this.lblActivityGroupEnd.Size = new System.Drawing.Size(120, 23);
			this.lblActivityGroupEnd.TabIndex = 13;
			this.lblActivityGroupEnd.Text = "Activity Group End";
			// 
			// lblAGStartText
			// 
			this.lblAGStartText.Location = new System.Drawing.Point(16, 104);
			this.lblAGStartText.Name = "lblAGStartText";
			this.lblAGStartText.Size = new System.Drawing.Size(120, 23);
			this.lblAGStartText.TabIndex = 12;
			this.lblAGStartText.Text = "Activity Group Start";
			// 
			// lblMeetingsText
			// 
			this.lblMeetingsText.Location = new System.Drawing.Point(16, 80);
			this.lblMeetingsText.Name = "lblMeetingsText";
			this.lblMeetingsText.Size = new System.Drawing.Size(120, 23);
			this.lblMeetingsText.TabIndex = 11;
			this.lblMeetingsText.Text = "Meetings";
			// 
			// lblMilestoneText
			// 
			this.lblMilestoneText.Location = new System.Drawing.Point(16, 56);
			this.lblMilestoneText.Name = "lblMilestoneText";
			this.lblMilestoneText.Size = new System.Drawing.Size(120, 23);
			this.lblMilestoneText.TabIndex = 10;
			this.lblMilestoneText.Text = "Milestones";
			// 
			// lblReminderText
			// 
			this.lblReminderText.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.lblReminderText.Location = new System.Drawing.Point(16, 32);
			this.lblReminderText.Name = "lblReminderText";
			this.lblReminderText.Size = new System.Drawing.Size(288, 23);
			this.lblReminderText.TabIndex = 9;
			this.lblReminderText.Text = "Select the default reminder for the following items:";
			// 
			// lblReminderCaption
			// 
			this.lblReminderCaption.Location = new System.Drawing.Point(0, 0);
			this.lblReminderCaption.Name = "lblReminderCaption";
			this.lblReminderCaption.Size = new System.Drawing.Size(392, 16);
			this.lblReminderCaption.TabIndex = 18;
			this.lblReminderCaption.Text = "label1";
			// 
			// chkSetLabel
			// 
			this.chkSetLabel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.chkSetLabel.Location = new System.Drawing.Point(16, 208);
			this.chkSetLabel.Name = "chkSetLabel";
			this.chkSetLabel.Size = new System.Drawing.Size(336, 24);
			this.chkSetLabel.TabIndex = 19;
			this.chkSetLabel.Text = "checkBox1";
			// 
			// lblHighlightCaption
			// 
			this.lblHighlightCaption.Location = new System.Drawing.Point(0, 176);
			this.lblHighlightCaption.Name = "lblHighlightCaption";
			this.lblHighlightCaption.Size = new System.Drawing.Size(384, 16);
			this.lblHighlightCaption.TabIndex = 20;
			this.lblHighlightCaption.Text = "label1";
			// 
			// OptionsMailAndCalendarPage
			// 
			this.Controls.Add(this.lblHighlightCaption);
			this.Controls.Add(this.chkSetLabel);
			this.Controls.Add(this.lblReminderCaption);
			this.Controls.Add(this.cbxAGEndReminders);
			this.Controls.Add(this.cbxAGStartReminders);
			this.Controls.Add(this.cbxMeetingReminders);
			this.Controls.Add(this.cbxMilestoneReminders);
			this.Controls.Add(this.lblActivityGroupEnd);
			this.Controls.Add(this.lblAGStartText);
			this.Controls.Add(this.lblMeetingsText);
			this.Controls.Add(this.lblMilestoneText);
			this.Controls.Add(this.lblReminderText);
			this.Name = "OptionsMailAndCalendarPage";
			this.Size = new System.Drawing.Size(392, 288);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This handler only forwards to the inherited OnChanged. PageDataChanged, which sets
		/// Dirty, is the handler that Initialise attaches to the controls.
		/// </summary>
		private void cbxMilestoneReminders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void cbxMeetingReminders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void cbxAGStartReminders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		private void cbxAGEndReminders_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

		/// <summary>
		/// Forwards the export-flag checkbox change to OnChanged in the same way as the four combo
		/// handlers above.
		/// </summary>
		private void chkSetLabel_CheckedChanged(object sender, System.EventArgs e)
		{
			OnChanged();
		}

	}
}
