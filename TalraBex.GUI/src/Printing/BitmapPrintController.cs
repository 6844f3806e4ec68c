using System;
using System.Drawing;
using System.Drawing.Printing;

using TalraBex.Common;

namespace TalraBex.GUI.Printing
{
	/// <summary>
	/// Prints a view's pages into bitmaps of the given width (see SingleBitmapPrintController)
	/// and hands each finished page's bitmap to the given delegate, when there is one.
	/// </summary>
	public class BitmapPrintController : SingleBitmapPrintController
	{
		private Delegate mPageDone;

		public BitmapPrintController(int xiWidth, Delegate xiPageDone) : base(xiWidth)
		{
			mPageDone = xiPageDone;
		}

		public override void OnEndPage(PrintDocument document, PrintPageEventArgs e)
		{
			base.OnEndPage(document, e);
			if (mPageDone != null)
			{
				Bitmap[] lBitmaps = Bitmaps;
				mPageDone.DynamicInvoke(new object[] { lBitmaps[lBitmaps.Length - 1] });
			}
		}
	}
}
