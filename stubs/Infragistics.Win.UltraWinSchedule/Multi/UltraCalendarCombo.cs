// Stand-in for Infragistics' UltraWinSchedule: UltraCalendarCombo, a date editor with a drop-down
// month calendar, absent from the UltraWinSchedule source. Written from its callers (AppointmentDialog.cs, CalendarCombo/*,
// MonthViewMulti/EditUIElement.cs, CalendarDropDownButtonUIElement.cs): a text box showing the value in
// its Format, with a drop-down button beside it that shows an UltraMonthViewMulti; a click on a day
// there (or on a date button) sets the value's date. Value is the DateTime the text reads as, the text
// itself when it does not read as a date, or null when it is empty.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSchedule.CalendarCombo;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraCalendarCombo : UltraMonthViewMultiBase
	{
		#region Member Variables

		private TextBox textBox;
		private bool allowNull = true;
		private string format = null;
		private DateTime lastValue = DateTime.MinValue;
		private bool hasLastValue = false;
		private DateButtonsCollection dateButtons;
		private ToolStripDropDown dropDown;
		private UltraMonthViewMulti dropDownCalendar;
		private System.Windows.Forms.ToolTip buttonToolTip;

		#endregion //Member Variables

		public UltraCalendarCombo()
		{
			this.BackColor = SystemColors.Window;
			this.textBox = new TextBox();
			this.textBox.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textBox.TextChanged += this.TextBox_TextChanged;
			this.Controls.Add(this.textBox);
			this.Size = new Size(121, this.textBox.PreferredHeight + 6);
		}

		#region Properties

		/// <summary>Whether the value may be left empty (null).</summary>
		public bool AllowNull
		{
			get { return this.allowNull; }
			set { this.allowNull = value; }
		}

		/// <summary>The date/time format the value is shown and read in; the short date pattern when none is set.</summary>
		public string Format
		{
			get { return this.format; }
			set
			{
				this.format = value;
				if (this.hasLastValue)
					this.textBox.Text = this.FormatDate(this.lastValue);
			}
		}

		private string FormatResolved
		{
			get { return string.IsNullOrEmpty(this.format) ? CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern : this.format; }
		}

		/// <summary>The buttons that set the value to their date.</summary>
		public DateButtonsCollection DateButtons
		{
			get
			{
				if (this.dateButtons == null)
					this.dateButtons = new DateButtonsCollection(this);
				return this.dateButtons;
			}
		}

		public override string Text
		{
			get { return this.textBox.Text; }
			set { this.textBox.Text = value; }
		}

		/// <summary>The DateTime the text reads as, else the text itself; null when the text is empty.</summary>
		public object Value
		{
			get
			{
				string text = this.textBox.Text;
				if (text.Trim().Length == 0)
					return this.allowNull || !this.hasLastValue ? null : (object)this.lastValue;
				DateTime date;
				if (this.TryParse(text, out date))
					return date;
				return text;
			}
			set
			{
				if (value is DateTime)
					this.SetValue((DateTime)value);
				else if (value == null || value is DBNull)
				{
					if (!this.allowNull)
						return;
					bool changed = this.hasLastValue;
					this.hasLastValue = false;
					this.textBox.Text = string.Empty;
					if (changed)
						this.OnValueChanged(EventArgs.Empty);
				}
				else
				{
					DateTime date;
					if (this.TryParse(value.ToString(), out date))
						this.SetValue(date);
				}
			}
		}

		private void SetValue(DateTime date)
		{
			bool changed = !this.hasLastValue || this.lastValue != date;
			this.lastValue = date;
			this.hasLastValue = true;
			this.textBox.Text = this.FormatDate(date);
			if (changed)
				this.OnValueChanged(EventArgs.Empty);
		}

		private string FormatDate(DateTime date)
		{
			return date.ToString(this.FormatResolved, CultureInfo.CurrentCulture);
		}

		private bool TryParse(string text, out DateTime date)
		{
			if (DateTime.TryParseExact(text, this.FormatResolved, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date))
			{
				// A format without the date part keeps the date of the value.
				if (this.hasLastValue && this.FormatResolved.IndexOfAny(new char[] { 'd', 'M', 'y' }) < 0)
					date = this.lastValue.Date + date.TimeOfDay;
				return true;
			}
			return DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out date);
		}

		#endregion //Properties

		#region Events

		private static readonly object EventValueChanged = new object();
		private static readonly object EventAfterDropDown = new object();
		private static readonly object EventAfterCloseUp = new object();

		public event EventHandler ValueChanged
		{
			add { this.Events.AddHandler(EventValueChanged, value); }
			remove { this.Events.RemoveHandler(EventValueChanged, value); }
		}

		public event EventHandler AfterDropDown
		{
			add { this.Events.AddHandler(EventAfterDropDown, value); }
			remove { this.Events.RemoveHandler(EventAfterDropDown, value); }
		}

		public event EventHandler AfterCloseUp
		{
			add { this.Events.AddHandler(EventAfterCloseUp, value); }
			remove { this.Events.RemoveHandler(EventAfterCloseUp, value); }
		}

		protected virtual void OnValueChanged(EventArgs e)
		{
			EventHandler handler = (EventHandler)this.Events[EventValueChanged];
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnAfterDropDown(EventArgs e)
		{
			EventHandler handler = (EventHandler)this.Events[EventAfterDropDown];
			if (handler != null)
				handler(this, e);
		}

		protected virtual void OnAfterCloseUp(EventArgs e)
		{
			EventHandler handler = (EventHandler)this.Events[EventAfterCloseUp];
			if (handler != null)
				handler(this, e);
		}

		private void TextBox_TextChanged(object sender, EventArgs e)
		{
			this.OnTextChanged(e);
		}

		/// <summary>On leaving, text that reads as a date becomes the value (and is shown in the format).</summary>
		protected override void OnLeave(EventArgs e)
		{
			DateTime date;
			if (this.textBox.Text.Trim().Length > 0 && this.TryParse(this.textBox.Text, out date))
				this.SetValue(date);
			base.OnLeave(e);
		}

		#endregion //Events

		#region Layout and painting

		private Rectangle ButtonRect
		{
			get
			{
				Rectangle client = this.ClientRectangle;
				int width = Math.Min(SystemInformation.VerticalScrollBarWidth, client.Width);
				return new Rectangle(client.Right - width - 1, client.Y + 1, width, Math.Max(0, client.Height - 2));
			}
		}

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			if (this.textBox == null)
				return;
			Rectangle button = this.ButtonRect;
			int height = this.textBox.PreferredHeight;
			this.textBox.Bounds = new Rectangle(3, Math.Max(1, (this.ClientSize.Height - height) / 2), Math.Max(0, button.Left - 4), height);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			base.OnEnabledChanged(e);
			this.textBox.Enabled = this.Enabled;
			this.Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			this.textBox.Focus();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.Clear(this.Enabled ? this.BackColor : SystemColors.Control);
			ControlPaint.DrawBorder(g, this.ClientRectangle, SystemColors.ControlDark, ButtonBorderStyle.Solid);
			Rectangle button = this.ButtonRect;
			if (button.Width > 0 && button.Height > 0)
				ControlPaint.DrawComboButton(g, button, !this.Enabled ? ButtonState.Inactive : this.IsDroppedDown ? ButtonState.Pushed : ButtonState.Normal);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button == MouseButtons.Left && this.Enabled && this.ButtonRect.Contains(e.Location))
			{
				if (this.IsDroppedDown)
					this.CloseUp();
				else
					this.DropDown();
			}
		}

		#endregion //Layout and painting

		#region Drop down

		/// <summary>Whether the calendar is dropped down.</summary>
		public bool IsDroppedDown
		{
			get { return this.dropDown != null && this.dropDown.Visible; }
		}

		/// <summary>Shows the month calendar below the control, at the month of the value.</summary>
		public void DropDown()
		{
			if (this.IsDroppedDown)
				return;

			UltraMonthViewMulti calendar = new UltraMonthViewMulti();
			calendar.CalendarLook = this.CalendarLook;
			calendar.CalendarInfo.MinDate = this.CalendarInfo.MinDate;
			calendar.CalendarInfo.MaxDate = this.CalendarInfo.MaxDate;
			object value = this.Value;
			DateTime date = value is DateTime ? (DateTime)value : DateTime.Today;
			if (date >= calendar.CalendarInfo.MinDate && date <= calendar.CalendarInfo.MaxDate)
			{
				calendar.CalendarInfo.ActiveDay = calendar.CalendarInfo.GetDay(date, true);
				calendar.CalendarInfo.ActiveDay.Selected = true;
			}
			calendar.Size = new Size(Math.Max(this.Width, calendar.Font.Height * 14), calendar.Font.Height * 12);
			calendar.CalendarInfo.AfterActiveDayChanged += this.DropDownCalendar_AfterActiveDayChanged;
			calendar.KeyDown += this.DropDownCalendar_KeyDown;

			ToolStripControlHost host = new ToolStripControlHost(calendar);
			host.Margin = Padding.Empty;
			host.Padding = Padding.Empty;
			host.AutoSize = false;
			host.Size = calendar.Size;

			ToolStripDropDown dropDown = new ToolStripDropDown();
			dropDown.Padding = Padding.Empty;
			dropDown.Items.Add(host);
			dropDown.Closed += this.DropDown_Closed;

			this.dropDownCalendar = calendar;
			this.dropDown = dropDown;
			dropDown.Show(this, new Point(0, this.Height));
			calendar.Focus();
			this.Invalidate();
			this.OnAfterDropDown(EventArgs.Empty);
		}

		/// <summary>Closes the drop-down calendar.</summary>
		public void CloseUp()
		{
			if (this.dropDown != null)
				this.dropDown.Close();
		}

		private void DropDown_Closed(object sender, ToolStripDropDownClosedEventArgs e)
		{
			ToolStripDropDown dropDown = this.dropDown;
			UltraMonthViewMulti calendar = this.dropDownCalendar;
			this.dropDown = null;
			this.dropDownCalendar = null;
			if (calendar != null)
			{
				calendar.CalendarInfo.AfterActiveDayChanged -= this.DropDownCalendar_AfterActiveDayChanged;
				calendar.KeyDown -= this.DropDownCalendar_KeyDown;
			}
			if (dropDown != null)
			{
				dropDown.Closed -= this.DropDown_Closed;
				dropDown.BeginInvoke(new MethodInvoker(dropDown.Dispose));
			}
			this.Invalidate();
			this.OnAfterCloseUp(EventArgs.Empty);
		}

		/// <summary>The day made active in the drop-down calendar becomes the value's date (its time of day is kept);
		/// a click on a day also closes the drop down.</summary>
		private void DropDownCalendar_AfterActiveDayChanged(object sender, AfterActiveDayChangedEventArgs e)
		{
			UltraMonthViewMulti calendar = this.dropDownCalendar;
			if (calendar == null)
				return;
			this.SetDate(calendar.CalendarInfo.ActiveDay.Date);
			if ((Control.MouseButtons & MouseButtons.Left) != 0)
				this.CloseUp();
		}

		/// <summary>Enter in the drop-down calendar closes it.</summary>
		private void DropDownCalendar_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				this.CloseUp();
				e.Handled = true;
			}
		}

		private void SetDate(DateTime date)
		{
			object value = this.Value;
			TimeSpan time = value is DateTime ? ((DateTime)value).TimeOfDay : TimeSpan.Zero;
			this.SetValue(date.Date + time);
		}

		#endregion //Drop down

		#region Date buttons

		/// <summary>A date button sets the value's date to its date and closes the drop down.</summary>
		internal void HandleDateButtonAction(DateButton dateButton)
		{
			if (dateButton == null)
				return;
			this.SetDate(dateButton.Date);
			this.CloseUp();
		}

		/// <summary>The appearance of the date buttons: the button face colours, centred text.</summary>
		internal void ResolveDateButtonAppearace(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			if ((requestedProps & AppearancePropFlags.BackColor) != 0)
			{
				appearance.BackColor = SystemColors.Control;
				requestedProps &= ~AppearancePropFlags.BackColor;
			}
			if ((requestedProps & AppearancePropFlags.ForeColor) != 0)
			{
				appearance.ForeColor = SystemColors.ControlText;
				requestedProps &= ~AppearancePropFlags.ForeColor;
			}
			if ((requestedProps & AppearancePropFlags.TextHAlign) != 0)
			{
				appearance.TextHAlign = HAlign.Center;
				requestedProps &= ~AppearancePropFlags.TextHAlign;
			}
			if ((requestedProps & AppearancePropFlags.TextVAlign) != 0)
			{
				appearance.TextVAlign = VAlign.Middle;
				requestedProps &= ~AppearancePropFlags.TextVAlign;
			}
		}

		/// <summary>Shows the button's caption and date as a tool tip at the mouse.</summary>
		internal void DisplayButtonToolTip(DateButton dateButton)
		{
			if (dateButton == null)
				return;
			if (this.buttonToolTip == null)
				this.buttonToolTip = new System.Windows.Forms.ToolTip();
			Point location = this.PointToClient(Control.MousePosition);
			location.Offset(0, Cursor.Current != null ? Cursor.Current.Size.Height : 16);
			this.buttonToolTip.Show(dateButton.Caption + " (" + dateButton.Date.ToString(this.FormatResolved, CultureInfo.CurrentCulture) + ")", this, location);
		}

		internal void HideButtonToolTip()
		{
			if (this.buttonToolTip != null)
				this.buttonToolTip.Hide(this);
		}

		#endregion //Date buttons

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.CloseUp();
				if (this.buttonToolTip != null)
					this.buttonToolTip.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}

namespace Infragistics.Win.UltraWinSchedule.CalendarCombo
{
	/// <summary>The editor element of a calendar combo; it tells whether the mouse is over it.</summary>
	public partial class CalendarComboEditorUIElement : EditorWithTextUIElement
	{
		private bool isHotTracking;

		public CalendarComboEditorUIElement(UIElement parentElement, EmbeddableEditorOwnerBase owner, EmbeddableEditorBase editor, object ownerContext, bool includeEditElements, bool reserveSpaceForEditElements, bool drawOuterBorders, bool isToolTip)
			: base(parentElement, owner, editor, ownerContext, includeEditElements, reserveSpaceForEditElements, drawOuterBorders, isToolTip) { }

		/// <summary>True while the mouse is over the element.</summary>
		public bool IsHotTracking { get { return this.isHotTracking; } }

		protected override void OnMouseEnter()
		{
			base.OnMouseEnter();
			this.isHotTracking = true;
			this.Invalidate();
		}

		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();
			this.isHotTracking = false;
			this.Invalidate();
		}
	}

	/// <summary>A button of the calendar combo that sets the value to its date.</summary>
	public partial class DateButton
	{
		private string caption;
		private DateTime date;
		private bool visible = true;
		internal UltraCalendarCombo owner;

		public DateButton(string caption, DateTime date)
		{
			this.caption = caption;
			this.date = date;
		}

		public string Caption { get { return this.caption; } set { this.caption = value; } }
		public DateTime Date { get { return this.date; } set { this.date = value; } }
		public bool Visible { get { return this.visible; } set { this.visible = value; } }

		/// <summary>The accessible object of the button's element, if the combo shows it.</summary>
		public System.Windows.Forms.AccessibleObject AccessibilityObject
		{
			get
			{
				UIElement root = this.owner != null ? this.owner.UIElement : null;
				UIElement element = root != null ? root.GetDescendant(typeof(DateButtonUIElement), this) : null;
				return element != null ? element.AccessibilityInstance : null;
			}
		}
	}

	/// <summary>The date buttons of a calendar combo.</summary>
	public partial class DateButtonsCollection : CollectionBase
	{
		private UltraCalendarCombo owner;

		internal DateButtonsCollection(UltraCalendarCombo owner)
		{
			this.owner = owner;
		}

		public DateButton this[int index] { get { return (DateButton)this.List[index]; } }

		public int Add(DateButton dateButton)
		{
			dateButton.owner = this.owner;
			return this.List.Add(dateButton);
		}

		public int IndexOf(DateButton dateButton) { return this.List.IndexOf(dateButton); }

		public bool Contains(DateButton dateButton) { return this.List.Contains(dateButton); }
	}
}
