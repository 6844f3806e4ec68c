using System;
using System.Drawing;
using System.Windows.Forms;

using TalraBex.DataModel.UIState;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.NavigationBar
{
	/// <summary>
	/// A button of the navigation bar: an image over a caption, leading to one view. It shows
	/// its selected image while pressed or under the mouse, and greys out while disabled.
	/// </summary>
	public class NavBarButton : System.Windows.Forms.UserControl
	{
		public delegate void ButtonClicked(object sender, EventArgs e);

		/// <summary>Raised when the enabled button is clicked.</summary>
		public event ButtonClicked OnButtonClicked;

		private string mCaption = "";
		private Image mImage;
		private Image mSelectedImage;
		private eViewType mViewTarget;
		private bool mEnabledStatus = true;
		private bool mPressed = false;
		private bool mMouseOver = false;

		public NavBarButton()
		{
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			Cursor = Cursors.Hand;
		}

		/// <summary>The text under the image.</summary>
		public string Caption
		{
			get { return mCaption; }
			set { mCaption = value; Invalidate(); }
		}

		/// <summary>The image shown normally.</summary>
		public Image Image
		{
			get { return mImage; }
			set { mImage = value; Invalidate(); }
		}

		/// <summary>The image shown while pressed or under the mouse.</summary>
		public Image SelectedImage
		{
			get { return mSelectedImage; }
			set { mSelectedImage = value; Invalidate(); }
		}

		/// <summary>The view the button leads to.</summary>
		public eViewType ViewTarget
		{
			get { return mViewTarget; }
			set { mViewTarget = value; }
		}

		/// <summary>Whether the button can be clicked.</summary>
		public bool EnabledStatus
		{
			get { return mEnabledStatus; }
			set { mEnabledStatus = value; Invalidate(); }
		}

		/// <summary>Whether the button shows as the current view's.</summary>
		public bool Pressed
		{
			get { return mPressed; }
			set { mPressed = value; Invalidate(); }
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			mMouseOver = true;
			Invalidate();
			base.OnMouseEnter(e);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			mMouseOver = false;
			Invalidate();
			base.OnMouseLeave(e);
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			Trace.Write(eTraceLevel.LowDetail, "NavBarButton.OnClick()");
			if (mEnabledStatus && OnButtonClicked != null)
			{
				OnButtonClicked(this, e);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			int lTextHeight = (int)Math.Ceiling(Font.GetHeight(g) * 2);
			Rectangle lImageArea = new Rectangle(0, 0, Width, Math.Max(0, Height - lTextHeight));

			Image lImage = ((mPressed || mMouseOver) && mEnabledStatus && mSelectedImage != null) ? mSelectedImage : mImage;
			if (lImage != null && lImageArea.Height > 0)
			{
				float lScale = Math.Min(1.0f, Math.Min((float)lImageArea.Width / lImage.Width, (float)lImageArea.Height / lImage.Height));
				int lWidth = (int)(lImage.Width * lScale);
				int lHeight = (int)(lImage.Height * lScale);
				Rectangle lBounds = new Rectangle((lImageArea.Width - lWidth) / 2, (lImageArea.Height - lHeight) / 2, lWidth, lHeight);
				if (mEnabledStatus)
				{
					g.DrawImage(lImage, lBounds);
				}
				else
				{
					ControlPaint.DrawImageDisabled(g, lImage, lBounds.X, lBounds.Y, BackColor);
				}
			}

			Rectangle lTextArea = new Rectangle(0, lImageArea.Bottom, Width, lTextHeight);
			TextFormatFlags lFlags = TextFormatFlags.HorizontalCenter | TextFormatFlags.Top | TextFormatFlags.WordBreak;
			TextRenderer.DrawText(g, mCaption, Font, lTextArea, mEnabledStatus ? ForeColor : SystemColors.GrayText, lFlags);

			if (mPressed)
			{
				ControlPaint.DrawBorder(g, ClientRectangle, SystemColors.Highlight, ButtonBorderStyle.Solid);
			}
		}
	}
}
