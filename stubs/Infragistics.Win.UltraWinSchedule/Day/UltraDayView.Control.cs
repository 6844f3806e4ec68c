// Stand-in for the absent half of Infragistics' UltraDayView: the control's own properties that its
// files call (appearance, active owner, the appointment editor, tool tips, the appointment dialog,
// the resize events), written from the callers. Properties keep their values, events fire.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinSchedule.DayView;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraDayView
	{
		#region Fields

		private AppearanceHolder appearanceHolder;
		private Owner activeOwner;
		private bool autoAppointmentDialog = true;
		private bool hideSelection;
		private int updateCount;
		private ShowEditorButtons showEditorButtons = defaultShowEditorButtons;
		private EmbeddableEditorBase appointmentEditor;
		private EmbeddableEditorBase defaultEditor;
		private UltraScheduleControlBaseEmbeddableEditorOwner embeddableEditorOwner;
		private Infragistics.Win.ToolTip toolTip;

		#endregion Fields

		#region Events

		/// <summary>Raised before an appointment is resized; cancelling keeps its times.</summary>
		public event EventHandler<BeforeAppointmentResizedEventArgs> BeforeAppointmentResized;

		/// <summary>Raised after an appointment was resized.</summary>
		public event EventHandler<AppointmentEventArgs> AfterAppointmentResized;

		/// <summary>Raises the day view event named by the id.</summary>
		internal void FireEvent(DayViewEventIds id, EventArgs e)
		{
			switch (id)
			{
				case DayViewEventIds.BeforeAppointmentResized:
					if (this.BeforeAppointmentResized != null)
						this.BeforeAppointmentResized(this, (BeforeAppointmentResizedEventArgs)e);
					break;
				case DayViewEventIds.AfterAppointmentResized:
					if (this.AfterAppointmentResized != null)
						this.AfterAppointmentResized(this, (AppointmentEventArgs)e);
					break;
			}
		}

		#endregion Events

		#region Appearance

		/// <summary>The appearance of the control.</summary>
		public AppearanceBase Appearance
		{
			get
			{
				if (null == this.appearanceHolder)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.appearanceHolder.Collection = this.Appearances;
				return this.appearanceHolder.Appearance;
			}
			set
			{
				if (null == this.appearanceHolder)
				{
					this.appearanceHolder = new AppearanceHolder();
					this.appearanceHolder.SubObjectPropChanged += this.SubObjectPropChangeHandler;
				}
				this.appearanceHolder.Collection = this.Appearances;
				this.appearanceHolder.Appearance = value;
				this.Invalidate();
			}
		}

		/// <summary>True once the control's appearance has been made.</summary>
		public bool HasAppearance { get { return null != this.appearanceHolder; } }

		/// <summary>Resolves the click-to-add indicator: the appointment look, a little lighter.</summary>
		internal void ResolveClickToAddIndicatorAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps, Owner owner, bool allDayEvent)
		{
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0 && !appearance.HasPropertyBeenSet(AppearancePropFlags.ForeColor))
			{
				appearance.ForeColor = SystemColors.GrayText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			this.ResolveAppointmentAppearance(null, ref appearance, ref requestedProps);
		}

		/// <summary>Measures the text in the font of the appearance (or the given font, or the control's).</summary>
		internal Size MeasureString(AppearanceData appearance, Font font, string text)
		{
			if (string.IsNullOrEmpty(text))
				return Size.Empty;

			if (font != null)
				return TextRenderer.MeasureText(text, font);

			FontData fontData = appearance.FontData;
			if (fontData != null && (fontData.SizeInPoints > 0 || !string.IsNullOrEmpty(fontData.Name)))
			{
				string name = string.IsNullOrEmpty(fontData.Name) ? this.Font.FontFamily.Name : fontData.Name;
				float size = fontData.SizeInPoints > 0 ? fontData.SizeInPoints : this.Font.SizeInPoints;
				using (Font f = new Font(name, size))
					return TextRenderer.MeasureText(text, f);
			}
			return TextRenderer.MeasureText(text, this.Font);
		}

		/// <summary>True when the OS themes draw the control.</summary>
		internal bool ThemesActive
		{
			get { return this.UseOsThemes != DefaultableBoolean.False && Application.RenderWithVisualStyles; }
		}

		/// <summary>When true, the selection is not shown while the control lacks the focus.</summary>
		public bool HideSelection
		{
			get { return this.hideSelection; }
			set { this.hideSelection = value; this.Invalidate(); }
		}

		#endregion Appearance

		#region Update

		/// <summary>Stops the control from painting until EndUpdate.</summary>
		public void BeginUpdate() { this.updateCount++; }

		/// <summary>Paints the control again after BeginUpdate.</summary>
		public void EndUpdate()
		{
			if (this.updateCount > 0)
				this.updateCount--;
			if (this.updateCount == 0)
				this.DirtyChildElementsOfControl();
		}

		internal bool IsUpdating { get { return this.updateCount > 0; } }

		#endregion Update

		#region Owners

		/// <summary>The owner whose column is active when grouping.</summary>
		public Owner ActiveOwner
		{
			get { return this.activeOwner; }
			set
			{
				if (this.activeOwner == value)
					return;
				this.activeOwner = value;
				if (this.activeOwner != null && this.VisibleDays.Count > 0)
					this.EnsureColumnInView(this.VisibleDays[0].Date, this.activeOwner, false);
				this.DirtyChildElementsOfControl();
			}
		}

		/// <summary>The owner of the column under the client point; null when not grouping or over no column.</summary>
		public Owner GetOwnerFromPoint(int x, int y)
		{
			if (!this.IsAppointmentGroupingInEffect)
				return null;

			UIElement element = this.ControlUIElement.ElementFromPoint(new Point(x, y));
			for (; element != null; element = element.Parent)
			{
				Owner owner = element.GetContext(typeof(Owner)) as Owner;
				if (owner != null)
					return owner;
				DayUIElement day = element as DayUIElement;
				if (day != null)
					return day.Owner;
			}
			return null;
		}

		#endregion Owners

		#region Editing

		/// <summary>Whether a double click or typing shows the appointment dialog.</summary>
		public bool AutoAppointmentDialog
		{
			get { return this.autoAppointmentDialog; }
			set { this.autoAppointmentDialog = value; }
		}

		/// <summary>When the in-place editor shows its buttons.</summary>
		public ShowEditorButtons ShowEditorButtons
		{
			get { return this.showEditorButtons; }
			set { this.showEditorButtons = value; this.DirtyChildElementsOfControl(); }
		}

		/// <summary>The editor that edits appointments in place.</summary>
		public EmbeddableEditorBase AppointmentEditor
		{
			get { return this.appointmentEditor; }
			set { this.appointmentEditor = value; this.DirtyChildElementsOfControl(); }
		}

		internal EmbeddableEditorBase AppointmentEditorResolved
		{
			get
			{
				if (null != this.appointmentEditor)
					return this.appointmentEditor;
				if (null == this.defaultEditor)
					this.defaultEditor = new EditorWithText();
				return this.defaultEditor;
			}
		}

		internal UltraScheduleControlBaseEmbeddableEditorOwner EmbeddableEditorOwner
		{
			get
			{
				if (null == this.embeddableEditorOwner)
					this.embeddableEditorOwner = new UltraScheduleControlBaseEmbeddableEditorOwner(this);
				return this.embeddableEditorOwner;
			}
		}

		/// <summary>Edit elements are made when the buttons always show, or for the activity being edited.</summary>
		internal bool ShouldIncludeEditElements(IEditableActivity activity)
		{
			return (this.ShowEditorButtons == ShowEditorButtons.Always) ||
				activity == this.activityEnteringEditMode || activity == this.editModeActivity;
		}

		/// <summary>Shows the appointment dialog for a new appointment one time slot long.</summary>
		internal void DisplayAppointmentDialog(bool allDayEvent, DateTime startDateTime, Owner owner)
		{
			this.DisplayAppointmentDialog(allDayEvent, startDateTime, owner, TimeSpan.FromMinutes((int)this.TimeSlotInterval));
		}

		/// <summary>Shows the appointment dialog for a new appointment at the time, for the owner.</summary>
		internal void DisplayAppointmentDialog(bool allDayEvent, DateTime startDateTime, Owner owner, TimeSpan duration)
		{
			UltraCalendarInfo info = this.CalendarInfo;
			if (info == null)
				return;

			Appointment appointment = new Appointment(startDateTime, startDateTime.Add(duration));
			appointment.AllDayEvent = allDayEvent;
			if (owner != null)
				appointment.Owner = owner;
			info.DisplayAppointmentDialog(appointment);
		}

		/// <summary>True when the click-to-add indicator shows at the time, for the owner.</summary>
		internal bool ShouldDisplayClickToAddAppointmentUIElement(bool showIndicator, DateTime dateTime, Owner owner)
		{
			return this.ShouldDisplayClickToAddAppointmentUIElement(showIndicator, dateTime, owner, false);
		}

		internal bool ShouldDisplayClickToAddAppointmentUIElement(bool showIndicator, DateTime dateTime, Owner owner, bool allDayEvent)
		{
			if (!showIndicator || this.IsDesignMode || this.editModeActivity != null || this.IsDraggingOrResizingActivity)
				return false;
			if (this.IsAppointmentGroupingInEffect && owner != null && this.ActiveOwner != null && owner != this.ActiveOwner)
				return false;
			if (allDayEvent)
				return this.SelectedVisibleDays.Exists(dateTime.Date) || this.IsDateTimeInSelectedTimeSlotRange(dateTime, owner);
			return this.IsDateTimeInSelectedTimeSlotRange(dateTime, owner);
		}

		#endregion Editing

		#region Tool tips

		/// <summary>The tool tip that shows appointment details.</summary>
		internal Infragistics.Win.ToolTip ToolTip
		{
			get
			{
				if (null == this.toolTip)
				{
					this.toolTip = new Infragistics.Win.ToolTip(this);
					this.ConfigureToolTip();
				}
				return this.toolTip;
			}
		}

		/// <summary>Shows the appointment's details in the tool tip, at the rectangle.</summary>
		internal void DisplayAppointmentToolTip(Appointment appointment, Rectangle rect)
		{
			if (appointment == null)
				return;
			this.DisplayAppointmentToolTip(appointment, UltraScheduleControlBase.GetAppointmentToolTipText(appointment, true), rect);
		}

		internal void DisplayAppointmentToolTip(Appointment appointment, string text, Rectangle rect)
		{
			if (appointment == null || string.IsNullOrEmpty(text))
				return;
			Infragistics.Win.ToolTip tip = this.ToolTip;
			tip.ToolTipText = text;
			tip.Show(this.RectangleToScreen(rect));
		}

		internal void HideAppointmentToolTip()
		{
			if (null != this.toolTip)
				this.toolTip.Hide();
		}

		#endregion Tool tips
	}
}
