// Stand-in for Infragistics' UltraWinSchedule: the month calendar control UltraMonthViewMulti, absent
// from the UltraWinSchedule source. Written from the callers (TalraBex.ControlLib InputKeyCalendar and CalendarAndDate): a plain Windows Forms
// control that paints one month as a grid of days in the colours of its UltraCalendarLook. A click on
// a day (or an arrow key) makes it the calendar's active day and selects it, within the calendar's
// MinDate and MaxDate; the arrows in the month header (or PageUp / PageDown) show the other months.
// It is an UltraMonthViewMultiBase (the calendar info and look, the first month shown, come from there)
// that paints its one month itself rather than through the base's month elements.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule
{
	public partial class UltraMonthViewMulti : UltraMonthViewMultiBase, ISupportInitialize
	{
		private UltraCalendarInfo hookedCalendarInfo;
		private bool allowMonthSelection = true;
		private UIElementBorderStyle borderStyle = UIElementBorderStyle.Default;
		private int initializing;

		public UltraMonthViewMulti()
		{
			this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			this.BackColor = SystemColors.Window;
			this.HookCalendarInfo();
		}

		/// <summary>Listens to the calendar info the control shows (CalendarInfo can be replaced), so the control follows its active day.</summary>
		private void HookCalendarInfo()
		{
			UltraCalendarInfo info = this.CalendarInfo;
			if (info == this.hookedCalendarInfo)
				return;
			if (this.hookedCalendarInfo != null)
				this.hookedCalendarInfo.Changed -= this.CalendarInfo_Changed;
			this.hookedCalendarInfo = info;
			info.Changed += this.CalendarInfo_Changed;
		}

		public bool AllowMonthSelection { get { return this.allowMonthSelection; } set { this.allowMonthSelection = value; } }

		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyle; }
			set { this.borderStyle = value; this.Invalidate(); }
		}

		public void BeginInit() { this.initializing++; }

		public void EndInit()
		{
			if (this.initializing > 0)
				this.initializing--;
			this.Invalidate();
		}

		private void CalendarInfo_Changed(object sender, EventArgs e)
		{
			DateTime active = this.CalendarInfo.ActiveDay.Date;
			if (active < this.FirstMonthDate || active >= this.FirstMonthDate.AddMonths(1))
				this.FirstMonthDate = active;
			this.Invalidate();
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Left: case Keys.Right: case Keys.Up: case Keys.Down:
				case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		#region Layout

		private Rectangle ContentRect
		{
			get
			{
				Rectangle r = this.ClientRectangle;
				if (this.borderStyle != UIElementBorderStyle.None && this.borderStyle != UIElementBorderStyle.Default)
					r.Inflate(-1, -1);
				return r;
			}
		}

		private int HeaderHeight { get { return this.Font.Height + 4; } }

		private Rectangle HeaderRect
		{
			get { Rectangle c = this.ContentRect; return new Rectangle(c.X, c.Y, c.Width, this.HeaderHeight); }
		}

		private Rectangle DayOfWeekRect
		{
			get { Rectangle c = this.ContentRect; return new Rectangle(c.X, c.Y + this.HeaderHeight, c.Width, this.Font.Height + 2); }
		}

		private Rectangle DaysRect
		{
			get
			{
				Rectangle c = this.ContentRect;
				int top = this.DayOfWeekRect.Bottom;
				return new Rectangle(c.X, top, c.Width, Math.Max(0, c.Bottom - top));
			}
		}

		/// <summary>The date shown in the first cell of the grid (the first day of the week that holds the 1st).</summary>
		private DateTime FirstGridDate
		{
			get
			{
				System.DayOfWeek firstDayOfWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
				int offset = ((int)this.FirstMonthDate.DayOfWeek - (int)firstDayOfWeek + 7) % 7;
				return this.FirstMonthDate.AddDays(-offset);
			}
		}

		private Rectangle CellRect(int index)
		{
			Rectangle d = this.DaysRect;
			int col = index % 7, row = index / 7;
			int x0 = d.X + d.Width * col / 7, x1 = d.X + d.Width * (col + 1) / 7;
			int y0 = d.Y + d.Height * row / 6, y1 = d.Y + d.Height * (row + 1) / 6;
			return new Rectangle(x0, y0, x1 - x0, y1 - y0);
		}

		#endregion

		#region Painting

		private static Color Pick(Color set, Color fallback) { return set.IsEmpty ? fallback : set; }

		protected override void OnPaint(PaintEventArgs e)
		{
			this.HookCalendarInfo();
			Graphics g = e.Graphics;
			UltraCalendarLook look = this.CalendarLook;
			UltraCalendarInfo info = this.CalendarInfo;
			g.Clear(this.BackColor);

			// Month header: the month's name between the arrows that show the previous and next month.
			Rectangle header = this.HeaderRect;
			Color headerFore = Pick(look.MonthHeaderAppearance.ForeColor, SystemColors.ControlText);
			using (SolidBrush b = new SolidBrush(Pick(look.MonthHeaderAppearance.BackColor, SystemColors.Control)))
				g.FillRectangle(b, header);
			TextRenderer.DrawText(g, this.FirstMonthDate.ToString("MMMM yyyy", CultureInfo.CurrentCulture), this.Font, header, headerFore,
				TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			using (SolidBrush b = new SolidBrush(headerFore))
			{
				int mid = header.Y + header.Height / 2, h = Math.Max(2, header.Height / 4);
				if (this.FirstMonthDate > info.MinDate)
					g.FillPolygon(b, new Point[] { new Point(header.X + 4, mid), new Point(header.X + 4 + h, mid - h), new Point(header.X + 4 + h, mid + h) });
				if (this.FirstMonthDate.AddMonths(1) <= info.MaxDate)
					g.FillPolygon(b, new Point[] { new Point(header.Right - 5, mid), new Point(header.Right - 5 - h, mid - h), new Point(header.Right - 5 - h, mid + h) });
			}

			// The captions of the days of the week.
			Rectangle dow = this.DayOfWeekRect;
			Color dowFore = Pick(look.WeekHeaderAppearance.ForeColor, SystemColors.ControlText);
			string[] names = CultureInfo.CurrentCulture.DateTimeFormat.ShortestDayNames;
			int first = (int)CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
			for (int col = 0; col < 7; col++)
			{
				Rectangle cell = this.CellRect(col);
				Rectangle r = new Rectangle(cell.X, dow.Y, cell.Width, dow.Height);
				string name = names[(first + col) % 7];
				TextRenderer.DrawText(g, name.Substring(0, Math.Min(1, name.Length)), this.Font, r, dowFore,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
			}
			using (Pen p = new Pen(SystemColors.ControlDark))
				g.DrawLine(p, dow.X + 2, dow.Bottom - 1, dow.Right - 3, dow.Bottom - 1);

			// The days: those of other months and those outside the limits in grey, the selected ones
			// filled, today framed, the active one with a focus frame when the control has the focus.
			DateTime date = this.FirstGridDate;
			DateTime activeDate = info.ActiveDay.Date;
			for (int i = 0; i < 42; i++, date = date.AddDays(1))
			{
				Rectangle cell = this.CellRect(i);
				Day day = info.GetDay(date, false);
				bool selected = day != null && day.Selected;
				bool enabled = date >= info.MinDate && date <= info.MaxDate;
				Color fore = Pick(look.DayAppearance.ForeColor, this.ForeColor);
				if (date.Month != this.FirstMonthDate.Month || !enabled)
					fore = SystemColors.GrayText;
				if (selected)
				{
					using (SolidBrush b = new SolidBrush(Pick(look.SelectedDayAppearance.BackColor, SystemColors.Highlight)))
						g.FillRectangle(b, cell);
					fore = Pick(look.SelectedDayAppearance.ForeColor, SystemColors.HighlightText);
				}
				TextRenderer.DrawText(g, date.Day.ToString(CultureInfo.CurrentCulture), this.Font, cell, fore,
					TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine);
				if (date == DateTime.Today)
					using (Pen p = new Pen(Pick(look.TodayAppearance.BorderColor, Color.Red)))
						g.DrawRectangle(p, cell.X, cell.Y, cell.Width - 1, cell.Height - 1);
				if (date == activeDate && this.Focused)
					ControlPaint.DrawFocusRectangle(g, Rectangle.Inflate(cell, -1, -1));
			}

			if (this.borderStyle != UIElementBorderStyle.None && this.borderStyle != UIElementBorderStyle.Default)
				using (Pen p = new Pen(SystemColors.ControlDark))
					g.DrawRectangle(p, 0, 0, this.Width - 1, this.Height - 1);
		}

		protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); this.Invalidate(); }
		protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); this.Invalidate(); }

		#endregion

		#region Input

		/// <summary>Makes the date (kept within MinDate and MaxDate) the active day and, unless days can't be selected, the selected one.</summary>
		private void ActivateDate(DateTime date)
		{
			UltraCalendarInfo info = this.CalendarInfo;
			if (date < info.MinDate) date = info.MinDate;
			if (date > info.MaxDate) date = info.MaxDate;
			Day day = info.GetDay(date, true);
			info.ActiveDay = day;
			if (info.SelectTypeDay != SelectType.None)
			{
				info.SelectedDateRanges.Clear();
				day.Selected = true;
			}
		}

		private void ShowMonth(DateTime month)
		{
			this.FirstMonthDate = month;
			this.Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			if (e.Button != MouseButtons.Left)
				return;
			if (!this.Focused)
				this.Focus();

			UltraCalendarInfo info = this.CalendarInfo;
			Rectangle header = this.HeaderRect;
			if (header.Contains(e.Location))
			{
				if (e.X < header.X + header.Height + 4 && this.FirstMonthDate > info.MinDate)
					this.ShowMonth(this.FirstMonthDate.AddMonths(-1));
				else if (e.X > header.Right - header.Height - 4 && this.FirstMonthDate.AddMonths(1) <= info.MaxDate)
					this.ShowMonth(this.FirstMonthDate.AddMonths(1));
				return;
			}

			DateTime date = this.FirstGridDate;
			for (int i = 0; i < 42; i++, date = date.AddDays(1))
			{
				if (this.CellRect(i).Contains(e.Location))
				{
					if (date >= info.MinDate && date <= info.MaxDate)
						this.ActivateDate(date);
					return;
				}
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Handled)
				return;
			DateTime active = this.CalendarInfo.ActiveDay.Date;
			DateTime target;
			switch (e.KeyCode)
			{
				case Keys.Left: target = active.AddDays(-1); break;
				case Keys.Right: target = active.AddDays(1); break;
				case Keys.Up: target = active.AddDays(-7); break;
				case Keys.Down: target = active.AddDays(7); break;
				case Keys.PageUp: target = active.AddMonths(-1); break;
				case Keys.PageDown: target = active.AddMonths(1); break;
				case Keys.Home: target = new DateTime(active.Year, active.Month, 1); break;
				case Keys.End: target = new DateTime(active.Year, active.Month, 1).AddMonths(1).AddDays(-1); break;
				default: return;
			}
			this.ActivateDate(target);
			e.Handled = true;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.hookedCalendarInfo != null)
					this.hookedCalendarInfo.Changed -= this.CalendarInfo_Changed;
			}
			base.Dispose(disposing);
		}
	}
}
