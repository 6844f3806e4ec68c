// Stand-in for Infragistics' UltraWinSchedule: the members of Appointment that UltraWinSchedule's AppointmentDialog
// calls and the data-side stand-in does not hold: the reminder and action, the dialogs showing the
// appointment, moving an all-day appointment into the calendar's logical day, and setting its dates.
// Written from AppointmentDialog's calls.
using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class Appointment
	{
		private AppointmentReminder reminder;
		private AppointmentAction action;

		// The appointment that the reminder/action objects above belong to: a clone made by MemberwiseClone
		// shares them at first and takes its own copies on first use.
		private Appointment reminderOwner;
		private Appointment actionOwner;

		/// <summary>The appointment dialog showing this appointment, if any.</summary>
		internal AppointmentDialog apptDialog;

		/// <summary>The reminder dialog listing this appointment, if any.</summary>
		internal ReminderDialog reminderDialog;

		/// <summary>The appointment's reminder.</summary>
		public AppointmentReminder Reminder
		{
			get
			{
				if (this.reminder == null || this.reminderOwner != this)
				{
					AppointmentReminder reminder = new AppointmentReminder();

					if (this.reminder != null)
					{
						reminder.Enabled = this.reminder.Enabled;
						reminder.DisplayInterval = this.reminder.DisplayInterval;
						reminder.DisplayIntervalUnits = this.reminder.DisplayIntervalUnits;
					}

					this.reminder = reminder;
					this.reminderOwner = this;
					this.reminder.SubObjectPropChanged += this.OnReminderPropChanged;
				}

				return this.reminder;
			}
		}

		/// <summary>The appointment's action.</summary>
		public AppointmentAction Action
		{
			get
			{
				if (this.action == null || this.actionOwner != this)
				{
					AppointmentAction action = new AppointmentAction();

					if (this.action != null)
					{
						action.Command = this.action.Command;
						action.Parameters = this.action.Parameters;
						action.Enabled = this.action.Enabled;
					}

					this.action = action;
					this.actionOwner = this;
					this.action.SubObjectPropChanged += this.OnActionPropChanged;
				}

				return this.action;
			}
		}

		/// <summary>Whether the appointment has an action with anything set.</summary>
		public bool HasAction
		{
			get { return this.action != null && this.action.HasValues; }
		}

		private void OnReminderPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Reminder, propChange);
		}

		private void OnActionPropChanged(PropChangeInfo propChange)
		{
			this.NotifyPropChange(PropertyIds.Appointment, propChange);
		}

		/// <summary>Moves an all-day appointment's start and end to the start of the calendar's logical day
		/// (midnight plus the calendar's logical day offset).</summary>
		internal void MoveIntoToLogicalDay(UltraCalendarInfo calendarInfo)
		{
			if (calendarInfo == null || !this.AllDayEvent)
				return;

			TimeSpan offset = calendarInfo.LogicalDayOffset;
			DateTime start = this.StartDateTime.Date + offset;
			DateTime end = this.EndDateTime.TimeOfDay == TimeSpan.Zero
				? this.EndDateTime.Date + offset
				: this.EndDateTime.Date.AddDays(1) + offset;

			if (end <= start)
				end = start.AddDays(1);

			this.SetDateProperties(start, end, false);
		}

		/// <summary>Sets the start and end together (the end first when moving later, so the two never cross);
		/// with notifyRecurrence the occurrences of a recurring root are made again.</summary>
		internal void SetDateProperties(DateTime startDateTime, DateTime endDateTime, bool notifyRecurrence)
		{
			if (startDateTime > this.EndDateTime)
			{
				this.EndDateTime = endDateTime;
				this.StartDateTime = startDateTime;
			}
			else
			{
				this.StartDateTime = startDateTime;
				this.EndDateTime = endDateTime;
			}

			if (notifyRecurrence && this.IsRecurringAppointmentRoot)
				this.NotifyRecurrenceChange();
		}
	}
}
