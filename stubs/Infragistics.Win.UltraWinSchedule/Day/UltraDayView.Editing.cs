// Stand-in for the absent half of Infragistics' UltraDayView: the in-place editing of appointments
// (its IEmbeddableEditorOwner side and the editor events it hooks), and the helpers of the day
// view's element files that no file holds, written from the callers. Plain work: the editor edits
// the appointment's subject, and the elements measure and lay out plainly.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinSpellChecker;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraDayView
	{
		#region Editor events

		/// <summary>Hooks the editor's events, or unhooks them when unhook is true.</summary>
		internal void HookEditorEvents(EmbeddableEditorBase editor, bool unhook)
		{
			if (null == editor)
				return;

			// Always unhook first so that a handler is never added twice.
			editor.AfterEnterEditMode -= new EventHandler(this.Editor_OnAfterEnterEditMode);
			editor.AfterExitEditMode -= new EventHandler(this.Editor_OnAfterExitEditMode);
			editor.KeyDown -= new KeyEventHandler(this.Editor_OnKeyDown);

			if (!unhook)
			{
				editor.AfterEnterEditMode += new EventHandler(this.Editor_OnAfterEnterEditMode);
				editor.AfterExitEditMode += new EventHandler(this.Editor_OnAfterExitEditMode);
				editor.KeyDown += new KeyEventHandler(this.Editor_OnKeyDown);
			}
		}

		private void Editor_OnAfterEnterEditMode(object sender, EventArgs e)
		{
			IEditableActivity activity = this.activityEnteringEditMode;
			this.activityEnteringEditMode = null;
			if (activity == null)
				return;

			this.editModeActivity = activity;
			activity.EditModeControl = this;
		}

		#endregion Editor events

		#region IEmbeddableEditorOwner

		string IEmbeddableEditorOwner.GetActivityText(IEditableActivity activity)
		{
			Appointment appointment = activity as Appointment;
			if (appointment == null)
			{
				Holiday holiday = activity as Holiday;
				return holiday == null ? string.Empty : holiday.Name;
			}

			bool isEditModeActivity = ((IEmbeddableEditorOwner)this).IsActivityInEditMode(activity) ||
				object.ReferenceEquals(activity, this.activityEnteringEditMode);

			// In edit mode the subject alone is edited; otherwise the location follows in brackets.
			if (isEditModeActivity || appointment.Location == null || appointment.Location.Length == 0)
				return appointment.Subject;

			return appointment.Subject + " (" + appointment.Location + ")";
		}

		EmbeddableEditorBase IEmbeddableEditorOwner.GetEditor(IEditableActivity activity)
		{
			return activity is Appointment ? this.AppointmentEditorResolved : null;
		}

		bool IEmbeddableEditorOwner.IsActivityMultiline(IEditableActivity activity)
		{
			// Appointments in the time slots wrap their subject; all day events keep one line.
			Appointment appointment = activity as Appointment;
			return appointment != null && !this.DisplayAppointmentInAllDayEventArea(appointment);
		}

		bool IEmbeddableEditorOwner.IsActivityInEditMode(IEditableActivity activity)
		{
			if (null == activity)
				return false;
			return activity.IsInEditMode && object.ReferenceEquals(activity.EditModeControl, this);
		}

		bool IEmbeddableEditorOwner.ExitEditMode(bool forceExit, bool applyChanges)
		{
			IEmbeddableEditorOwner owner = this;
			if (!owner.IsInEditMode)
				return false;

			EmbeddableEditorBase editor = owner.GetEditor(this.editModeActivity);
			bool success = editor == null || editor.ExitEditMode(forceExit, applyChanges);

			// An appointment made by a click on the click-to-add indicator goes when the edit is cancelled.
			if (null != this.clickToAddAppointment && !applyChanges)
				this.CalendarInfo.Appointments.Remove(this.clickToAddAppointment);
			this.clickToAddAppointment = null;

			if (this.InPlaceApptEditManager.EditInProgress)
				this.InPlaceApptEditManager.EndCurrentEdit(!applyChanges, true);

			this.DirtyChildElementsOfControl();
			return success;
		}

		void IEmbeddableEditorOwner.EnterEditModeOnActivity(IEditableActivity activity, EmbeddableUIElementBase embeddableElement)
		{
			if (activity == null || object.ReferenceEquals(activity.EditModeControl, this) || activity.IsReadOnly)
				return;

			if (activity.EditModeControl != null)
				activity.EditModeControl.EditorInfoProvider.ExitEditMode(false, true);
			if (activity.EditModeControl != null)
				return;

			if (null != this.editModeActivity)
				((IEmbeddableEditorOwner)this).ExitEditMode(false, true);
			if (null != this.editModeActivity)
				return;

			EmbeddableEditorBase editor = ((IEmbeddableEditorOwner)this).GetEditor(activity);
			if (editor != null)
				editor.EnterEditMode(embeddableElement);
		}

		void IEmbeddableEditorOwner.ResolveEditAppearance(IEditableActivity activity, bool isInEditMode, ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if (isInEditMode)
			{
				if (0 != (AppearancePropFlags.BackColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.BackColor))
				{
					appearance.BackColor = SystemColors.Window;
					requestedProps &= ~AppearancePropFlags.BackColor;
				}
				if (0 != (AppearancePropFlags.ForeColor & requestedProps) && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
				{
					appearance.ForeColor = SystemColors.ControlText;
					requestedProps &= ~AppearancePropFlags.ForeColor;
				}
			}

			Appointment appointment = activity as Appointment;
			if (appointment != null)
				this.ResolveAppointmentAppearance(appointment, ref appearance, ref requestedProps);
			else
				this.ResolveAllDayEventAppearance(activity, ref appearance, ref requestedProps);
		}

		bool IEmbeddableEditorOwner.IsInEditMode
		{
			get { return null != this.editModeActivity; }
		}

		bool IEmbeddableEditorOwner.IsKeyMapped(Keys keyData)
		{
			// Keys that end the edit are the control's; the rest go to the editor.
			Keys key = keyData & Keys.KeyCode;
			return key == Keys.Escape || (key == Keys.Enter && (keyData & Keys.Modifiers) == Keys.None);
		}

		bool IEmbeddableEditorOwner.OnEditorBeforeEnterEditMode(EmbeddableEditorBase editor, IEditableActivity activity)
		{
			if (null == editor || null == activity)
				return false;

			this.activityEnteringEditMode = activity;
			this.HookEditorEvents(editor, false);
			return true;
		}

		void IEmbeddableEditorOwner.OnActivityDoubleClick(IEditableActivity activity)
		{
			Appointment appointment = activity as Appointment;
			if (appointment != null && this.CalendarInfo != null)
				this.CalendarInfo.DisplayAppointmentDialog(appointment);
		}

		bool IEmbeddableEditorOwner.WrapActivityText(IEditableActivity activity)
		{
			return ((IEmbeddableEditorOwner)this).IsActivityMultiline(activity);
		}

		IUltraSpellChecker IEmbeddableEditorOwner.GetSpellChecker(IEditableActivity activity)
		{
			return activity is Appointment && this.CalendarInfo != null ? this.CalendarInfo.SpellCheckerForAppointmentSubject : null;
		}

		IEditableActivity IEmbeddableEditorOwner.ActivityInEditMode
		{
			get { return this.editModeActivity; }
		}

		#endregion IEmbeddableEditorOwner
	}

	public partial class TimeSlot
	{
		/// <summary>True when the slot is in the scrolled-to part of the day area.</summary>
		public bool IsVisible
		{
			get
			{
				UltraDayView dayView = this.collection.DayView;
				return dayView != null && this.index >= dayView.FirstVisibleTimeSlotIndex && this.index <= dayView.LastVisibleTimeSlotIndex;
			}
		}
	}
}

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	public partial class DayUIElement
	{
		/// <summary>Inverts the rectangle on the screen (the column resize bar while dragging).</summary>
		private void InvertRect(Rectangle rect)
		{
			Control control = this.Control;
			if (control == null || rect.Width <= 0 || rect.Height <= 0)
				return;
			ControlPaint.FillReversibleRectangle(control.RectangleToScreen(rect), Color.Black);
		}

		/// <summary>The width splits evenly among the columns; the first columns take the pixels left over.</summary>
		private static int[] GetAppointmentColumnWidths(int width, int columnCount)
		{
			columnCount = Math.Max(1, columnCount);
			width = Math.Max(0, width);
			int[] widths = new int[columnCount];
			int each = width / columnCount;
			int extra = width - each * columnCount;
			for (int i = 0; i < columnCount; i++)
				widths[i] = each + (i < extra ? 1 : 0);
			return widths;
		}
	}

	public partial class AppointmentUIElement
	{
		/// <summary>The rectangles of an appointment shorter than its time slot: the part of the slot it
		/// covers (upper), the bar strip below it (lower), and the two corner rectangles.</summary>
		private void GetIrregularRegionInfo(float durationRatio, out Rectangle indentedRectUpper, out Rectangle lowerRect, out Rectangle upperRect, out Rectangle indentedRectLower)
		{
			Rectangle rect = this.Rect;
			int indent = IrregularRegionIndentation;
			int covered = Math.Max(1, Math.Min(rect.Height, (int)(rect.Height * Math.Max(0f, Math.Min(1f, durationRatio)))));

			upperRect = new Rectangle(rect.X, rect.Y, Math.Max(1, indent), covered);
			lowerRect = new Rectangle(rect.X, rect.Y + covered, Math.Max(1, indent), Math.Max(0, rect.Height - covered));
			indentedRectUpper = new Rectangle(rect.X + indent, rect.Y, Math.Max(1, rect.Width - indent), covered);
			int corner = Math.Min(2 * indent, Math.Max(0, rect.Height - covered));
			indentedRectLower = new Rectangle(rect.X + indent - corner / 2, rect.Y + covered - corner / 2, corner, corner);
		}

		/// <summary>Measures the text in the element's font and notes whether it fits the rectangle.</summary>
		private void MeasureAppointmentText(string text, Rectangle rect)
		{
			this.wasTextMeasured = true;
			if (string.IsNullOrEmpty(text))
			{
				this.appointmentTextFits = true;
				return;
			}

			Control control = this.Control;
			Font font = control == null ? Control.DefaultFont : control.Font;
			Size size = TextRenderer.MeasureText(text, font, new Size(Math.Max(1, rect.Width), int.MaxValue), TextFormatFlags.WordBreak);
			this.appointmentTextFits = size.Width <= rect.Width && size.Height <= rect.Height;
		}
	}
}
