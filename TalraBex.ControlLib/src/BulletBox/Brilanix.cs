using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using TalraBex.DataModel.Objects;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.BulletBox
{
	/// <summary>
	/// The brilanix of a bullet: a circle filled by a quarter for each step of its status.
	/// </summary>
	public class Brilanix : System.Windows.Forms.Control
	{
		private eBrilanixStatus mBrilanixStatus = eBrilanixStatus.Empty;

		public Brilanix()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			TabStop = false;
		}

		/// <summary>
		/// How far the brilanix is filled.
		/// </summary>
		public eBrilanixStatus BrilanixStatus
		{
			get
			{
				return mBrilanixStatus;
			}
			set
			{
				if (mBrilanixStatus != value)
				{
					mBrilanixStatus = value;
					Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PaintBrilanix(e.Graphics, new RectangleF(0, 0, Width, Height), mBrilanixStatus, ForeColor);
		}

		/// <summary>
		/// Draws the brilanix circle in the rectangle, filled clockwise from twelve o'clock by the status.
		/// </summary>
		public static void PaintBrilanix(Graphics g, RectangleF xiBounds, eBrilanixStatus xiStatus, Color xiColour)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: Brilanix.PaintBrilanix()");

			float lSize = Math.Min(xiBounds.Width, xiBounds.Height) - 2;
			if (lSize > 0)
			{
				RectangleF lCircle = new RectangleF(xiBounds.Left + (xiBounds.Width - lSize) / 2, xiBounds.Top + (xiBounds.Height - lSize) / 2, lSize, lSize);
				SmoothingMode lOriginal = g.SmoothingMode;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				using (SolidBrush lBrush = new SolidBrush(xiColour))
				using (Pen lPen = new Pen(xiColour, 1.0f))
				{
					float lSweep = 90f * (int)xiStatus;
					if (lSweep >= 360f)
					{
						g.FillEllipse(lBrush, lCircle);
					}
					else if (lSweep > 0f)
					{
						g.FillPie(lBrush, lCircle.X, lCircle.Y, lCircle.Width, lCircle.Height, -90f, lSweep);
					}
					g.DrawEllipse(lPen, lCircle);
				}
				g.SmoothingMode = lOriginal;
			}

			Trace.Write(eTraceLevel.Exit, "Exit: Brilanix.PaintBrilanix()");
		}
	}
}
