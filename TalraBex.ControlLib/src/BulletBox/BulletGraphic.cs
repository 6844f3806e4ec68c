using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.BulletBox
{
	/// <summary>
	/// The bullet mark drawn in front of a bullet's text. Its shape follows the indent level:
	/// a filled circle at level 0, an open circle at odd levels, a filled square at the others.
	/// </summary>
	public class BulletGraphic : System.Windows.Forms.Control
	{
		private int mIndentLevel;

		public BulletGraphic()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.SupportsTransparentBackColor, true);
			TabStop = false;
		}

		/// <summary>
		/// The indent level of the bullet, which picks the shape drawn.
		/// </summary>
		public int IndentLevel
		{
			get
			{
				return mIndentLevel;
			}
			set
			{
				if (mIndentLevel != value)
				{
					mIndentLevel = value;
					Invalidate();
				}
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			PaintBullet(e.Graphics, new RectangleF(0, 0, Width, Height), ForeColor, mIndentLevel);
		}

		/// <summary>
		/// Draws the bullet mark for the indent level, centred in the rectangle at half its size.
		/// </summary>
		public static void PaintBullet(Graphics g, RectangleF xiBounds, Color xiColour, int xiIndentLevel)
		{
			Trace.Write(eTraceLevel.Entry, "Entry: BulletGraphic.PaintBullet()");

			float lSize = Math.Min(xiBounds.Width, xiBounds.Height) / 2;
			if (lSize > 0)
			{
				RectangleF lMark = new RectangleF(xiBounds.Left + (xiBounds.Width - lSize) / 2, xiBounds.Top + (xiBounds.Height - lSize) / 2, lSize, lSize);
				SmoothingMode lOriginal = g.SmoothingMode;
				g.SmoothingMode = SmoothingMode.AntiAlias;
				using (SolidBrush lBrush = new SolidBrush(xiColour))
				using (Pen lPen = new Pen(xiColour, 1.0f))
				{
					if (xiIndentLevel == 0)
					{
						g.FillEllipse(lBrush, lMark);
					}
					else if (xiIndentLevel % 2 == 1)
					{
						g.DrawEllipse(lPen, lMark);
					}
					else
					{
						g.FillRectangle(lBrush, lMark);
					}
				}
				g.SmoothingMode = lOriginal;
			}

			Trace.Write(eTraceLevel.Exit, "Exit: BulletGraphic.PaintBullet()");
		}
	}
}
