// Stand-in for Infragistics' UltraWinSchedule: members of first-commit classes of UltraWinSchedule's MonthViewMulti
// folder that no file declares (the month popup's start, the year scroll button's glyph, the pressed
// state a scroll button's click tests). Written from their callers in the same classes.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	public partial class UltraMonthPopupControl
	{
		/// <summary>Sets the popup up to list the months around the month given (in the middle item), limited to the calendar's MinDate and MaxDate.</summary>
		internal void Initialize(DateTime month)
		{
			UltraCalendarInfo info = this.monthViewMulti.CalendarInfo;
			this.minDate = info.MinDate;
			this.maxDate = info.MaxDate;
			this.firstAllowedMonth = new DateTime(info.MinDate.Year, info.MinDate.Month, 1);
			this.lastAllowedMonth = new DateTime(info.MaxDate.Year, info.MaxDate.Month, 1);
			DateTime first = new DateTime(month.Year, month.Month, 1);
			this.originalVisibleMonthIndex = 0;
			for (int i = 0; i < middleItem && !this.IsBeforeFirst(first.AddMonths(-1)); i++)
			{
				first = first.AddMonths(-1);
				this.originalVisibleMonthIndex++;
			}
			this.firstVisibleMonth = first;
			this.selectedMonth = null;
		}
	}

	public abstract partial class MonthViewMultiScrollButtonUIElementBase
	{
		/// <summary>Set while a press on the button is released over it, for the click that follows.</summary>
		private bool releasedWhilePressedAndOver;

		/// <summary>While the click of a release over the pressed button runs, the button reads as pressed with the mouse over it (what OnClick tests).</summary>
		public override UIElementButtonState ButtonState
		{
			get { return this.releasedWhilePressedAndOver ? UIElementButtonState.MouseDownAndOver : base.ButtonState; }
		}

		/// <summary>Called by the core button when a press is released over the button, just before its click.</summary>
		protected override bool ButtonClick()
		{
			this.releasedWhilePressedAndOver = true;
			return false;
		}

		protected override bool OnMouseUp(MouseEventArgs e)
		{
			try
			{
				return base.OnMouseUp(e);
			}
			finally
			{
				this.releasedWhilePressedAndOver = false;
			}
		}
	}

	public partial class YearScrollButtonUIElement
	{
		/// <summary>Draws the year glyph: a double arrow pointing the way the button scrolls.</summary>
		private void DrawForegroundHelper(ref UIElementDrawParams drawParams, bool themed)
		{
			Rectangle rect = this.RectInsideBorders;
			if (rect.Width <= 0 || rect.Height <= 0)
				return;

			Color color = drawParams.AppearanceData.ForeColor.IsEmpty ? SystemColors.ControlText : drawParams.AppearanceData.ForeColor;
			if (!this.Enabled)
				color = SystemColors.GrayText;

			int h = Math.Max(2, Math.Min(rect.Height, rect.Width) / 4);
			int mid = rect.Y + rect.Height / 2;
			int center = rect.X + rect.Width / 2;
			bool left = this.ScrollButtonType == ScrollButton.Left;
			using (SolidBrush brush = new SolidBrush(color))
			{
				for (int k = 0; k < 2; k++)
				{
					int tip = left ? center - h + k * h : center + h - k * h;
					int back = left ? tip + h : tip - h;
					drawParams.Graphics.FillPolygon(brush, new Point[] { new Point(tip, mid), new Point(back, mid - h), new Point(back, mid + h) });
				}
			}
		}
	}
}
