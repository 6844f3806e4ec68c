// Stand-in for Infragistics' UltraWinSchedule: RecurrenceDialog, the form in which UltraWinSchedule's AppointmentDialog
// lets the user set how an appointment repeats. A plain form on the plain pattern of AppointmentRecurrence:
// the time and length of each occurrence, every so many days/weeks/months/years, from a start date with no
// end (where allowed), an end date or a number of occurrences; OK, Cancel and Remove Recurrence.
// Written from AppointmentDialog's calls.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	internal class RecurrenceDialog : Form
	{
		private AppointmentRecurrence recurrence;
		private RecurrenceDialogResult result = RecurrenceDialogResult.Cancel;
		private bool contentsChanged;
		private bool discardChangesEnabled;
		private bool loading;

		private DateTimePicker dtpStartTime;
		private NumericUpDown nudDuration;
		private ComboBox cboFrequency;
		private NumericUpDown nudInterval;
		private DateTimePicker dtpRangeStart;
		private RadioButton optNoEnd;
		private RadioButton optEndAfter;
		private NumericUpDown nudOccurrences;
		private RadioButton optEndBy;
		private DateTimePicker dtpRangeEnd;
		private Button btnOk;
		private Button btnCancel;
		private Button btnRemove;

		/// <param name="appointment">The appointment the pattern is for; a new pattern starts at its times.</param>
		/// <param name="recurrence">The pattern to edit (a copy is edited); null for a new one.</param>
		/// <param name="allowNoEndDate">Whether the pattern may go on without end.</param>
		/// <param name="haveRecurrence">Whether there is a pattern that Remove Recurrence can take away.</param>
		/// <param name="discardChangesEnabled">Whether changing the pattern drops changes made to single occurrences (the user is asked first).</param>
		/// <param name="existingRecurrence">Whether the pattern is one the appointment already has.</param>
		public RecurrenceDialog(Appointment appointment, AppointmentRecurrence recurrence, bool allowNoEndDate, bool haveRecurrence, bool discardChangesEnabled, bool existingRecurrence)
		{
			this.recurrence = new AppointmentRecurrence();

			if (recurrence != null)
				this.recurrence.InitializeFrom(recurrence, false);
			else
				this.recurrence.InitializeFromAppointment(appointment);

			if (!allowNoEndDate && this.recurrence.HasNoEnd)
				this.recurrence.RangeMaxOccurrences = 10;

			this.discardChangesEnabled = discardChangesEnabled;
			this.contentsChanged = !existingRecurrence;

			this.InitializeComponent(allowNoEndDate, haveRecurrence);
			this.LoadFromRecurrence();
		}

		/// <summary>How the dialog was closed.</summary>
		public RecurrenceDialogResult Result { get { return this.result; } }

		/// <summary>Whether the pattern was changed (or made new) here.</summary>
		public bool ContentsChanged { get { return this.contentsChanged; } }

		/// <summary>The pattern as set in the dialog.</summary>
		public AppointmentRecurrence Recurrence { get { return this.recurrence; } }

		public bool UseAppStyling { get; set; }
		public string StyleSetName { get; set; }

		private void InitializeComponent(bool allowNoEndDate, bool haveRecurrence)
		{
			this.Text = "Appointment Recurrence";
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.StartPosition = FormStartPosition.CenterParent;
			this.MinimizeBox = false;
			this.MaximizeBox = false;
			this.ShowInTaskbar = false;
			this.ClientSize = new Size(420, 250);

			int y = 12;
			this.AddLabel("Start:", 12, y);
			this.dtpStartTime = new DateTimePicker();
			this.dtpStartTime.Format = DateTimePickerFormat.Time;
			this.dtpStartTime.ShowUpDown = true;
			this.dtpStartTime.SetBounds(110, y, 110, 20);
			this.AddLabel("Minutes:", 235, y);
			this.nudDuration = new NumericUpDown();
			this.nudDuration.Maximum = 60 * 24 * 365;
			this.nudDuration.SetBounds(300, y, 100, 20);

			y += 34;
			this.AddLabel("Repeat every:", 12, y);
			this.nudInterval = new NumericUpDown();
			this.nudInterval.Minimum = 1;
			this.nudInterval.Maximum = 999;
			this.nudInterval.SetBounds(110, y, 60, 20);
			this.cboFrequency = new ComboBox();
			this.cboFrequency.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cboFrequency.Items.AddRange(new object[] { "Day(s)", "Week(s)", "Month(s)", "Year(s)" });
			this.cboFrequency.SetBounds(180, y, 120, 20);

			y += 34;
			this.AddLabel("Range start:", 12, y);
			this.dtpRangeStart = new DateTimePicker();
			this.dtpRangeStart.Format = DateTimePickerFormat.Short;
			this.dtpRangeStart.SetBounds(110, y, 110, 20);

			y += 30;
			this.optNoEnd = new RadioButton();
			this.optNoEnd.Text = "No end date";
			this.optNoEnd.Enabled = allowNoEndDate;
			this.optNoEnd.SetBounds(110, y, 200, 20);

			y += 24;
			this.optEndAfter = new RadioButton();
			this.optEndAfter.Text = "End after:";
			this.optEndAfter.SetBounds(110, y, 90, 20);
			this.nudOccurrences = new NumericUpDown();
			this.nudOccurrences.Minimum = 1;
			this.nudOccurrences.Maximum = 999;
			this.nudOccurrences.SetBounds(210, y, 60, 20);
			this.AddLabel("occurrences", 280, y);

			y += 24;
			this.optEndBy = new RadioButton();
			this.optEndBy.Text = "End by:";
			this.optEndBy.SetBounds(110, y, 90, 20);
			this.dtpRangeEnd = new DateTimePicker();
			this.dtpRangeEnd.Format = DateTimePickerFormat.Short;
			this.dtpRangeEnd.SetBounds(210, y, 110, 20);

			y += 40;
			this.btnOk = this.AddButton("OK", 12, y, this.OnOk);
			this.btnCancel = this.AddButton("Cancel", 112, y, this.OnCancel);
			this.btnRemove = this.AddButton("Remove Recurrence", 212, y, this.OnRemove);
			this.btnRemove.Width = 140;
			this.btnRemove.Enabled = haveRecurrence;

			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;

			this.Controls.AddRange(new Control[] {
				this.dtpStartTime, this.nudDuration, this.nudInterval, this.cboFrequency, this.dtpRangeStart,
				this.optNoEnd, this.optEndAfter, this.nudOccurrences, this.optEndBy, this.dtpRangeEnd });

			EventHandler changed = new EventHandler(this.OnValueChanged);
			this.dtpStartTime.ValueChanged += changed;
			this.nudDuration.ValueChanged += changed;
			this.nudInterval.ValueChanged += changed;
			this.cboFrequency.SelectedIndexChanged += changed;
			this.dtpRangeStart.ValueChanged += changed;
			this.optNoEnd.CheckedChanged += changed;
			this.optEndAfter.CheckedChanged += changed;
			this.nudOccurrences.ValueChanged += changed;
			this.optEndBy.CheckedChanged += changed;
			this.dtpRangeEnd.ValueChanged += changed;
		}

		private void AddLabel(string text, int x, int y)
		{
			Label label = new Label();
			label.Text = text;
			label.AutoSize = true;
			label.Location = new Point(x, y + 3);
			this.Controls.Add(label);
		}

		private Button AddButton(string text, int x, int y, EventHandler click)
		{
			Button button = new Button();
			button.Text = text;
			button.SetBounds(x, y, 90, 25);
			button.Click += click;
			this.Controls.Add(button);
			return button;
		}

		private void LoadFromRecurrence()
		{
			this.loading = true;

			AppointmentRecurrence r = this.recurrence;
			this.dtpStartTime.Value = r.OccurrenceStartTime;
			this.nudDuration.Value = Math.Min(this.nudDuration.Maximum, (decimal)r.OccurrenceDuration.TotalMinutes);
			this.nudInterval.Value = Math.Min(this.nudInterval.Maximum, r.Interval);
			this.cboFrequency.SelectedIndex = (int)r.Frequency;
			this.dtpRangeStart.Value = r.OccurrenceStartTime.Date;
			this.nudOccurrences.Value = Math.Max(1, Math.Min(this.nudOccurrences.Maximum, r.RangeMaxOccurrences));
			this.dtpRangeEnd.Value = r.RangeEndDate == DateTime.MaxValue ? r.OccurrenceStartTime.Date.AddMonths(3) : r.RangeEndDate.Date;

			if (r.RangeMaxOccurrences > 0)
				this.optEndAfter.Checked = true;
			else if (r.RangeEndDate != DateTime.MaxValue)
				this.optEndBy.Checked = true;
			else
				this.optNoEnd.Checked = true;

			this.loading = false;
		}

		private void OnValueChanged(object sender, EventArgs e)
		{
			this.nudOccurrences.Enabled = this.optEndAfter.Checked;
			this.dtpRangeEnd.Enabled = this.optEndBy.Checked;

			if (!this.loading)
				this.contentsChanged = true;
		}

		private AppointmentRecurrence ReadRecurrence()
		{
			AppointmentRecurrence r = new AppointmentRecurrence();
			r.Frequency = (RecurrencePatternFrequency)Math.Max(0, this.cboFrequency.SelectedIndex);
			r.Interval = (int)this.nudInterval.Value;
			r.OccurrenceStartTime = this.dtpRangeStart.Value.Date + this.dtpStartTime.Value.TimeOfDay;
			r.OccurrenceDuration = TimeSpan.FromMinutes((double)this.nudDuration.Value);
			r.RangeMaxOccurrences = this.optEndAfter.Checked ? (int)this.nudOccurrences.Value : 0;
			r.RangeEndDate = this.optEndBy.Checked ? this.dtpRangeEnd.Value.Date : DateTime.MaxValue;
			return r;
		}

		private void OnOk(object sender, EventArgs e)
		{
			AppointmentRecurrence edited = this.ReadRecurrence();

			if (this.optEndBy.Checked && edited.RangeEndDate < edited.OccurrenceStartTime.Date)
			{
				MessageBox.Show(this, "The end date is before the start date.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			bool changed = !edited.IsSameAs(this.recurrence);

			if (changed && this.discardChangesEnabled &&
				MessageBox.Show(this, "Changes made to single occurrences will be lost. Continue?", this.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
				return;

			if (changed)
			{
				this.recurrence.InitializeFrom(edited, false);
				this.contentsChanged = true;
			}

			this.result = RecurrenceDialogResult.Ok;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void OnCancel(object sender, EventArgs e)
		{
			this.result = RecurrenceDialogResult.Cancel;
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void OnRemove(object sender, EventArgs e)
		{
			this.result = RecurrenceDialogResult.RemoveRecurrence;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
