// Stand-in for Infragistics' UltraWinSchedule: the event arguments and handlers that the schedule
// controls share (scrolling, in-place editing, deleting, active owner, drag, more-activity indicator,
// appointment resize/validation/recurrence). Plain holders of the values their raisers give them,
// written from UltraWinSchedule's callers.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: raised before a schedule control scrolls; cancelling keeps the old position.</summary>
	public class BeforeScrollEventArgs : CancelEventArgs
	{
		private object control;
		private ScrollEventType scrollType;
		private bool horizontal;

		public BeforeScrollEventArgs(object control, ScrollEventType scrollType, bool horizontal)
		{
			this.control = control;
			this.scrollType = scrollType;
			this.horizontal = horizontal;
		}

		public object Control { get { return this.control; } }
		public ScrollEventType ScrollType { get { return this.scrollType; } }
		public bool Horizontal { get { return this.horizontal; } }
	}

	public delegate void BeforeScrollEventHandler(object sender, BeforeScrollEventArgs e);

	/// <summary>Stand-in: raised after a schedule control scrolled.</summary>
	public class AfterScrollEventArgs : EventArgs
	{
		private object control;
		private ScrollEventType scrollType;
		private bool horizontal;

		public AfterScrollEventArgs(object control, ScrollEventType scrollType, bool horizontal)
		{
			this.control = control;
			this.scrollType = scrollType;
			this.horizontal = horizontal;
		}

		public object Control { get { return this.control; } }
		public ScrollEventType ScrollType { get { return this.scrollType; } }
		public bool Horizontal { get { return this.horizontal; } }
	}

	public delegate void AfterScrollEventHandler(object sender, AfterScrollEventArgs e);

	/// <summary>Stand-in: raised before an appointment's text is edited in place; cancelling stops the edit.</summary>
	public class BeforeAppointmentEditEventArgs : CancelEventArgs
	{
		private object control;
		private Appointment appointment;

		public BeforeAppointmentEditEventArgs(object control, Appointment appointment)
		{
			this.control = control;
			this.appointment = appointment;
		}

		public object Control { get { return this.control; } }
		public Appointment Appointment { get { return this.appointment; } }
	}

	public delegate void BeforeAppointmentEditEventHandler(object sender, BeforeAppointmentEditEventArgs e);

	/// <summary>Stand-in: raised after an appointment's text was edited in place, with the text it had before.</summary>
	public class AfterAppointmentEditEventArgs : EventArgs
	{
		private object control;
		private Appointment appointment;
		private string oldText;

		public AfterAppointmentEditEventArgs(object control, Appointment appointment, string oldText)
		{
			this.control = control;
			this.appointment = appointment;
			this.oldText = oldText;
		}

		public object Control { get { return this.control; } }
		public Appointment Appointment { get { return this.appointment; } }
		public string OldText { get { return this.oldText; } }
	}

	public delegate void AfterAppointmentEditEventHandler(object sender, AfterAppointmentEditEventArgs e);

	/// <summary>Stand-in: raised before a note's text is edited in place; cancelling stops the edit.</summary>
	public class BeforeNoteEditEventArgs : CancelEventArgs
	{
		private object control;
		private Note note;

		public BeforeNoteEditEventArgs(object control, Note note)
		{
			this.control = control;
			this.note = note;
		}

		public object Control { get { return this.control; } }
		public Note Note { get { return this.note; } }
	}

	public delegate void BeforeNoteEditEventHandler(object sender, BeforeNoteEditEventArgs e);

	/// <summary>Stand-in: raised after a note's text was edited in place, with the text it had before.</summary>
	public class AfterNoteEditEventArgs : EventArgs
	{
		private object control;
		private Note note;
		private string oldText;

		public AfterNoteEditEventArgs(object control, Note note, string oldText)
		{
			this.control = control;
			this.note = note;
			this.oldText = oldText;
		}

		public object Control { get { return this.control; } }
		public Note Note { get { return this.note; } }
		public string OldText { get { return this.oldText; } }
	}

	public delegate void AfterNoteEditEventHandler(object sender, AfterNoteEditEventArgs e);

	/// <summary>Stand-in: raised when a more-activity indicator of a day is clicked.</summary>
	public class MoreActivityIndicatorClickedEventArgs : EventArgs
	{
		private object control;
		private DateTime date;

		public MoreActivityIndicatorClickedEventArgs(object control, DateTime date)
		{
			this.control = control;
			this.date = date;
		}

		public object Control { get { return this.control; } }
		public DateTime Date { get { return this.date; } }
	}

	public delegate void MoreActivityIndicatorClickedEventHandler(object sender, MoreActivityIndicatorClickedEventArgs e);

	/// <summary>Stand-in: raised before the selected activities are deleted; cancelling keeps them, and
	/// DisplayPromptMsg says whether the user is asked first.</summary>
	public class BeforeActivitiesDeletedEventArgs : CancelEventArgs
	{
		private object control;
		private bool displayPromptMsg = true;

		public BeforeActivitiesDeletedEventArgs(object control)
		{
			this.control = control;
		}

		public object Control { get { return this.control; } }

		public bool DisplayPromptMsg
		{
			get { return this.displayPromptMsg; }
			set { this.displayPromptMsg = value; }
		}
	}

	public delegate void BeforeActivitiesDeletedEventHandler(object sender, BeforeActivitiesDeletedEventArgs e);

	public delegate void AfterActivitiesDeletedEventHandler(object sender, EventArgs e);

	/// <summary>Stand-in: raised before the active owner changes; cancelling keeps the old one, and
	/// ClearSelectedActivities says whether the selection is cleared with the change.</summary>
	public class BeforeActiveOwnerChangedEventArgs : CancelEventArgs
	{
		private Owner newActiveOwner;
		private bool clearSelectedActivities = true;

		public BeforeActiveOwnerChangedEventArgs(Owner newActiveOwner)
		{
			this.newActiveOwner = newActiveOwner;
		}

		public Owner NewActiveOwner { get { return this.newActiveOwner; } }

		public bool ClearSelectedActivities
		{
			get { return this.clearSelectedActivities; }
			set { this.clearSelectedActivities = value; }
		}
	}

	public delegate void BeforeActiveOwnerChangedEventHandler(object sender, BeforeActiveOwnerChangedEventArgs e);

	/// <summary>Stand-in: raised after the active owner changed.</summary>
	public class AfterActiveOwnerChangedEventArgs : EventArgs
	{
		private Owner activeOwner;

		public AfterActiveOwnerChangedEventArgs(Owner activeOwner)
		{
			this.activeOwner = activeOwner;
		}

		public Owner ActiveOwner { get { return this.activeOwner; } }
	}

	public delegate void AfterActiveOwnerChangedEventHandler(object sender, AfterActiveOwnerChangedEventArgs e);

	/// <summary>Stand-in: raised when dragging activities has ended, telling whether the drag was cancelled.</summary>
	public class ActivitiesDragCompleteEventArgs : EventArgs
	{
		private bool cancelled;

		public ActivitiesDragCompleteEventArgs(bool cancelled)
		{
			this.cancelled = cancelled;
		}

		public bool Cancelled { get { return this.cancelled; } }
	}

	public delegate void ActivitiesDragCompleteEventHandler(object sender, ActivitiesDragCompleteEventArgs e);

	/// <summary>Stand-in: an event about one appointment.</summary>
	public class AppointmentEventArgs : EventArgs
	{
		private Appointment appointment;

		public AppointmentEventArgs(Appointment appointment)
		{
			this.appointment = appointment;
		}

		public Appointment Appointment { get { return this.appointment; } }
	}

	/// <summary>Stand-in: raised before an appointment is resized to new start and end times; cancelling keeps the old ones.</summary>
	public class BeforeAppointmentResizedEventArgs : CancelEventArgs
	{
		private Appointment appointment;
		private DateTime newStartDateTime;
		private DateTime newEndDateTime;

		public BeforeAppointmentResizedEventArgs(Appointment appointment, DateTime newStartDateTime, DateTime newEndDateTime)
		{
			this.appointment = appointment;
			this.newStartDateTime = newStartDateTime;
			this.newEndDateTime = newEndDateTime;
		}

		public Appointment Appointment { get { return this.appointment; } }
		public DateTime NewStartDateTime { get { return this.newStartDateTime; } }
		public DateTime NewEndDateTime { get { return this.newEndDateTime; } }
	}

	/// <summary>Stand-in: raised when the appointment dialog saves: the edited copy, the original, and
	/// whether to save, whether to close, and the message shown to the user.</summary>
	public class ValidateAppointmentEventArgs : EventArgs
	{
		private Appointment appointment;
		private Appointment originalAppointment;
		private bool closeDialog;
		private bool saveChanges = true;
		private string message;

		public ValidateAppointmentEventArgs(Appointment appointment, Appointment originalAppointment, bool closeDialog)
		{
			this.appointment = appointment;
			this.originalAppointment = originalAppointment;
			this.closeDialog = closeDialog;
		}

		public Appointment Appointment { get { return this.appointment; } }
		public Appointment OriginalAppointment { get { return this.originalAppointment; } }
		public bool CloseDialog { get { return this.closeDialog; } set { this.closeDialog = value; } }
		public bool SaveChanges { get { return this.saveChanges; } set { this.saveChanges = value; } }
		public string Message { get { return this.message; } set { this.message = value; } }
	}

	/// <summary>Stand-in: raised before the recurrence dialog of an appointment is shown; cancelling skips it.</summary>
	public class DisplayAppointmentRecurrenceDialogEventArgs : CancelEventArgs
	{
		private Appointment appointment;

		private bool allowNoEndDate = true;

		public DisplayAppointmentRecurrenceDialogEventArgs(Appointment appointment)
		{
			this.appointment = appointment;
		}

		public Appointment Appointment { get { return this.appointment; } }

		/// <summary>Whether the recurrence dialog lets the pattern go on without end.</summary>
		public bool AllowNoEndDate { get { return this.allowNoEndDate; } set { this.allowNoEndDate = value; } }
	}

	/// <summary>Stand-in: raised after a recurring appointment (one occurrence or the series' root) was deleted.</summary>
	public class AfterRecurringAppointmentDeletedEventArgs : EventArgs
	{
		private Appointment appointment;
		private bool occurrenceOnly;
		private bool isRecurringRoot;

		public AfterRecurringAppointmentDeletedEventArgs(Appointment appointment, bool occurrenceOnly, bool isRecurringRoot)
		{
			this.appointment = appointment;
			this.occurrenceOnly = occurrenceOnly;
			this.isRecurringRoot = isRecurringRoot;
		}

		public Appointment Appointment { get { return this.appointment; } }
		public bool OccurrenceOnly { get { return this.occurrenceOnly; } }
		public bool IsRecurringRoot { get { return this.isRecurringRoot; } }
	}
}
