// Stand-in for Infragistics' UltraWinSchedule: the types UltraWinSchedule's AppointmentDialog uses that UltraWinSchedule does not
// hold: the reminder's interval units and snooze times, an appointment's reminder and action, the
// result of the recurrence dialog, and the reminder dialog's list. Written from AppointmentDialog's calls.
using System;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: the units of a reminder's interval.</summary>
	public enum DisplayIntervalUnits { Minutes = 0, Hours, Days, Weeks }

	/// <summary>Stand-in: how the recurrence dialog was closed.</summary>
	public enum RecurrenceDialogResult { Ok = 0, Cancel, RemoveRecurrence }

	/// <summary>Stand-in: one choice of the reminder's time before an appointment (so many minutes, hours or days),
	/// shown as text and read back from typed text.</summary>
	public class SnoozeTimeItem
	{
		private DisplayIntervalUnits units;
		private int interval;

		public SnoozeTimeItem(DisplayIntervalUnits units, int interval)
		{
			this.units = units;
			this.interval = interval;
		}

		public DisplayIntervalUnits Units { get { return this.units; } }
		public int Interval { get { return this.interval; } }

		public void GetDisplayIntervals(out DisplayIntervalUnits units, out int interval)
		{
			units = this.units;
			interval = this.interval;
		}

		/// <summary>The length of the interval.</summary>
		public TimeSpan TimeSpan
		{
			get
			{
				switch (this.units)
				{
					case DisplayIntervalUnits.Hours: return TimeSpan.FromHours(this.interval);
					case DisplayIntervalUnits.Days: return TimeSpan.FromDays(this.interval);
					case DisplayIntervalUnits.Weeks: return TimeSpan.FromDays(7 * this.interval);
					default: return TimeSpan.FromMinutes(this.interval);
				}
			}
		}

		/// <summary>When the reminder of something starting at the date goes off: the interval before it.</summary>
		public DateTime GetReminderTimeFromDate(DateTime date)
		{
			return date - this.TimeSpan;
		}

		private static string UnitName(DisplayIntervalUnits units, int interval)
		{
			string name = units == DisplayIntervalUnits.Hours ? "hour"
				: units == DisplayIntervalUnits.Days ? "day"
				: units == DisplayIntervalUnits.Weeks ? "week"
				: "minute";

			return interval == 1 ? name : name + "s";
		}

		public override string ToString()
		{
			return this.interval.ToString(CultureInfo.CurrentCulture) + " " + UnitName(this.units, this.interval);
		}

		/// <summary>Reads a snooze time from text such as "15 minutes", "2 hours", "1 day" (a number alone is minutes).
		/// Text that is no such time throws InvalidCastException.</summary>
		public static explicit operator SnoozeTimeItem(string text)
		{
			if (text == null)
				throw new InvalidCastException();

			text = text.Trim();

			int i = 0;
			while (i < text.Length && char.IsDigit(text[i]))
				i++;

			int interval;
			if (i == 0 || !int.TryParse(text.Substring(0, i), NumberStyles.Integer, CultureInfo.CurrentCulture, out interval))
				throw new InvalidCastException();

			string unit = text.Substring(i).Trim().ToLower(CultureInfo.CurrentCulture);
			DisplayIntervalUnits units;

			if (unit.Length == 0 || unit.StartsWith("min"))
				units = DisplayIntervalUnits.Minutes;
			else if (unit.StartsWith("h"))
				units = DisplayIntervalUnits.Hours;
			else if (unit.StartsWith("d"))
				units = DisplayIntervalUnits.Days;
			else if (unit.StartsWith("w"))
				units = DisplayIntervalUnits.Weeks;
			else
				throw new InvalidCastException();

			return new SnoozeTimeItem(units, interval);
		}
	}

	/// <summary>Stand-in: an appointment's reminder: whether it is on, and how long before the appointment it goes off.</summary>
	public class AppointmentReminder : SubObjectBase
	{
		private bool enabled;
		private int displayInterval = 15;
		private DisplayIntervalUnits displayIntervalUnits = DisplayIntervalUnits.Minutes;

		public bool Enabled
		{
			get { return this.enabled; }
			set { if (this.enabled != value) { this.enabled = value; this.NotifyPropChange(PropertyIds.Enabled); } }
		}

		public int DisplayInterval
		{
			get { return this.displayInterval; }
			set { if (this.displayInterval != value) { this.displayInterval = value; this.NotifyPropChange(PropertyIds.Reminder); } }
		}

		public DisplayIntervalUnits DisplayIntervalUnits
		{
			get { return this.displayIntervalUnits; }
			set { if (this.displayIntervalUnits != value) { this.displayIntervalUnits = value; this.NotifyPropChange(PropertyIds.Reminder); } }
		}
	}

	/// <summary>Stand-in: an action of an appointment: a command and its parameters, and whether it is on.</summary>
	public class AppointmentAction : SubObjectBase
	{
		private string command = string.Empty;
		private string parameters = string.Empty;
		private bool enabled;

		public string Command
		{
			get { return this.command; }
			set { if (this.command != value) { this.command = value; this.NotifyPropChange(PropertyIds.Text); } }
		}

		public string Parameters
		{
			get { return this.parameters; }
			set { if (this.parameters != value) { this.parameters = value; this.NotifyPropChange(PropertyIds.Text); } }
		}

		public bool Enabled
		{
			get { return this.enabled; }
			set { if (this.enabled != value) { this.enabled = value; this.NotifyPropChange(PropertyIds.Enabled); } }
		}

		/// <summary>Whether anything of the action is set.</summary>
		internal bool HasValues
		{
			get { return this.enabled || !string.IsNullOrEmpty(this.command) || !string.IsNullOrEmpty(this.parameters); }
		}
	}

	/// <summary>Stand-in: the window that lists the appointments whose reminders went off, one row per appointment.</summary>
	internal class ReminderDialog : Form
	{
		private ListView listView;

		public ReminderDialog()
		{
			this.listView = new ListView();
			this.listView.Dock = DockStyle.Fill;
			this.listView.View = View.Details;
			this.listView.Columns.Add("Subject", 200);
			this.listView.Columns.Add("Due in", 120);
			this.Controls.Add(this.listView);
		}

		/// <summary>Brings the row of the appointment up to date with the appointment's subject and start.</summary>
		internal void SetListItemValuesFromAppointment(Appointment appointment)
		{
			foreach (ListViewItem item in this.listView.Items)
			{
				if (item.Tag != appointment)
					continue;

				item.Text = appointment.Subject;

				while (item.SubItems.Count < 2)
					item.SubItems.Add(string.Empty);

				item.SubItems[1].Text = appointment.StartDateTime.ToString(CultureInfo.CurrentCulture);
			}
		}
	}
}
