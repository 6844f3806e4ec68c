using System.Drawing;
using System.Windows.Forms;

namespace TalraBex.CommandLink
{
	/// <summary>
	/// A button showing a main text with a description under it, drawn in one of the display
	/// styles.
	/// </summary>
	public class CommandLink : Button
	{
		public enum DisplayStyle
		{
			CommandButton,
			SampleImageRightText,
			WindowsClassic,
			Noframe,
			Large
		}

		private string mDescription = "";
		private DisplayStyle mStyle = DisplayStyle.CommandButton;

		public CommandLink()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
		}

		/// <summary>
		/// The smaller text drawn under the main text.
		/// </summary>
		public string Description
		{
			get { return mDescription; }
			set { mDescription = (value == null) ? "" : value; Invalidate(); }
		}

		public DisplayStyle Style
		{
			get { return mStyle; }
			set { mStyle = value; Invalidate(); }
		}

		/// <summary>
		/// The main text in bold (larger in the Large style), the description in the plain font
		/// under it; every style but Noframe has a frame, WindowsClassic a raised one.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			Rectangle lBounds = ClientRectangle;
			g.Clear(BackColor);

			if (mStyle == DisplayStyle.WindowsClassic)
			{
				ControlPaint.DrawBorder3D(g, lBounds, Border3DStyle.Raised);
			}
			else if (mStyle != DisplayStyle.Noframe)
			{
				ControlPaint.DrawBorder(g, lBounds, Focused ? SystemColors.Highlight : SystemColors.ControlDark, ButtonBorderStyle.Solid);
			}

			float lMainSize = (mStyle == DisplayStyle.Large) ? Font.Size * 1.4f : Font.Size;
			using (Font lMainFont = new Font(Font.FontFamily, lMainSize, FontStyle.Bold))
			using (Brush lBrush = new SolidBrush(Enabled ? ForeColor : SystemColors.GrayText))
			{
				Rectangle lText = Rectangle.Inflate(lBounds, -6, -4);
				SizeF lMain = g.MeasureString(Text, lMainFont, lText.Width);
				g.DrawString(Text, lMainFont, lBrush, lText);
				Rectangle lDescription = new Rectangle(lText.X, lText.Y + (int)lMain.Height + 2, lText.Width, lText.Height - (int)lMain.Height - 2);
				if (lDescription.Height > 0)
				{
					g.DrawString(mDescription, Font, lBrush, lDescription);
				}
			}
		}
	}
}
