/*
 * Print controller that renders each page into an in-memory bitmap instead of sending it to a
 * printer. Pages are collected in order as they end and are read back through Bitmaps.
 */
using System;
using System.Collections;
using System.Drawing.Printing;
using System.Drawing;

namespace TalraBex.Common
{
	/// <summary>
	/// Summary description for SingleBitmapPrintController.
	/// </summary>
	public class SingleBitmapPrintController : PrintController
	{
		ArrayList mBitmaps = new ArrayList();
		Bitmap mCurrentBitmap;
		int mWidth;
		int mHeight;

		public SingleBitmapPrintController(int xiWidth)
		{
			mWidth = xiWidth;
			// The height uses the 8.3:11.7 side ratio of A4. For example, a width of 1170 gives a
			// height of 830.
			mHeight = (int)(xiWidth * (8.3f / 11.7f));
		}

		public override Graphics OnStartPage(PrintDocument document, PrintPageEventArgs e)
		{
			Bitmap bitmap = new Bitmap(mWidth, mHeight);
			// 300 dpi, with Display units at scale 2, sets how page drawing coordinates map onto
			// bitmap pixels.
			bitmap.SetResolution(300, 300);
			Graphics g = Graphics.FromImage(bitmap);
			g.PageUnit = GraphicsUnit.Display;
			g.PageScale = 2;
			mCurrentBitmap = bitmap;
			return g;
		}

		public override void OnEndPrint(PrintDocument document, PrintEventArgs e)
		{
			base.OnEndPrint (document, e);
		}

		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{
			base.OnEndPage (document, e);
			// Added only when the page ends, so a page that never ends is not listed.
			mBitmaps.Add(mCurrentBitmap);
		}

		/// <summary>
		/// Returns a new array on each call, but the Bitmap objects inside it are the stored ones.
		/// </summary>
		public Bitmap[] Bitmaps
		{
			get
			{
				Bitmap[] retVal = new Bitmap[mBitmaps.Count];
				mBitmaps.CopyTo(retVal);
				return retVal;
			}
		}
	}
}
