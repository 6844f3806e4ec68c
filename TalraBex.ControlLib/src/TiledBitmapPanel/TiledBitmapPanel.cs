/*
 * Draws a panel by compositing the bitmaps of another panel's IBitmapBuffer children once
 * SetMaster has supplied that panel, and paints like an ordinary Panel until then. The background
 * and foreground passes both crop the clip region, copy the overlapping part of each child bitmap
 * into an offscreen buffer, and draw that buffer in one call. Disposing the panel also disposes
 * the children's bitmaps.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace TalraBex.ControlLib.TiledBitmapPanel
{
	public class TiledBitmapPanel : System.Windows.Forms.Panel
	{
		#region Fields

		private System.ComponentModel.Container components = null;
		private bool mRenderPaused = false;
		private TiledBitmapPanel mMaster;
		
		#endregion // Fields

		public TiledBitmapPanel()
		{
			mMaster = null;
			SetStyle(ControlStyles.DoubleBuffer, true);
			// With AllPaintingInWmPaint off, the background is painted in its own pass, so
			// OnPaintBackground and OnPaint each composite the bitmaps.
			SetStyle(ControlStyles.AllPaintingInWmPaint, false);
		}

		public TiledBitmapPanel(Color xiBackgroundColour) : this()
		{
			this.BackColor = xiBackgroundColour;
		}

		public void SetMaster(TiledBitmapPanel lPanel)
		{
			mMaster = lPanel;
		}

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			// This runs on both the disposing and the finalizer path and releases bitmaps held by
			// the master's children.
			if(mMaster != null)
			{
				foreach(Control lCtrl in mMaster.Controls)
				{
					IBitmapBuffer lChild = lCtrl as IBitmapBuffer;
					if(lChild != null)
					{
						lChild.DisposeBitmap();
					}
				}
			}

			base.Dispose( disposing );
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if(mMaster != null)
			{
				PaintBitmap(e);
			}
			else
			{
				base.OnPaint(e);
			}
		}

		public void PauseRender()
		{
			mRenderPaused = true;
		}

		public void ResumeRender()
		{
			mRenderPaused = false;
		}

		protected override void OnPaintBackground( PaintEventArgs pevent )
		{
			if(mMaster != null)
			{
				// hack to fix crash
				if(this.Width > 0)
				{
					PaintBitmap(pevent);
				}
			}
			else
			{
				base.OnPaintBackground(pevent);
			}
		}

		private void PaintBitmap(PaintEventArgs xiArgs)
		{
			if(mMaster == null)
			{
				return;
			}

			// Clip coordinates are compared directly with child locations in the master, so the
			// rectangle may not start left of or above the master's origin or grow larger than the
			// parent.
			Rectangle lTargetRect = xiArgs.ClipRectangle;
			if(lTargetRect.X < -mMaster.Left)
			{
				lTargetRect.X = -mMaster.Left;
			}

			if(lTargetRect.Y < -mMaster.Top)
			{
				lTargetRect.Y = -mMaster.Top;
			}
			
			if(lTargetRect.Width > this.Parent.Width)
			{
				lTargetRect.Width = this.Parent.Width;
			}

			if(lTargetRect.Height > this.Parent.Height)
			{
				lTargetRect.Height = this.Parent.Height;
			}

			if(lTargetRect.Height > 0 && lTargetRect.Width > 0)
			{
				using (Bitmap lBuffer = new Bitmap(lTargetRect.Width, lTargetRect.Height, PixelFormat.Format32bppPArgb))
				{
					// clear the buffer to the background colour
					using (Graphics g = Graphics.FromImage(lBuffer))
					{
						g.FillRectangle(new SolidBrush(this.BackColor), 0, 0, xiArgs.ClipRectangle.Width, xiArgs.ClipRectangle.Height);

						// paint all the components into the buffer
						foreach (Control lctrl in mMaster.Controls)
						{
							IBitmapBuffer lChild = lctrl as IBitmapBuffer;
							if(lChild != null)
							{
								Rectangle lBitmapRect = new Rectangle(lChild.Location, lChild.Size);
								if(lBitmapRect.IntersectsWith(lTargetRect) && lChild.GetBitmap() != null)
								{
									// For a child at (50, 20) of size 100x40 and a target of (0,
									// 0, 80, 60), both rectangles start as (50, 20, 30, 40); the
									// source then moves to (0, 0, 30, 40) in the child bitmap, and
									// the destination stays at (50, 20) in the buffer.
									Rectangle lSrc = lBitmapRect;
									lSrc.Intersect(lTargetRect);

									Rectangle lDest = lSrc;
									lSrc.Offset(-lChild.Location.X, -(lChild.Location.Y));
									lDest.Offset(-lTargetRect.X, -lTargetRect.Y);

									g.DrawImage(lChild.GetBitmap(), lDest, lSrc, GraphicsUnit.Pixel);
								}
							}
						}
					}

					// Drawing the finished buffer in one call keeps the partly composed image off
					// screen.
					xiArgs.Graphics.DrawImageUnscaled(lBuffer, lTargetRect);
				}
			}
		}
	}
}
