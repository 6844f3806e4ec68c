using System;
using System.Drawing;

namespace TalraBex.GUI.Printing
{
	/// <summary>
	/// Carries one exported page: the surface it is drawn on and whether another page follows.
	/// The export loop disposes it when the page is finished.
	/// </summary>
	public class ExportPageEventArgs : EventArgs, IDisposable
	{
		private Graphics mGraphics;
		private bool mHasMorePages;

		public Graphics Graphics
		{
			get { return mGraphics; }
			set { mGraphics = value; }
		}

		public bool HasMorePages
		{
			get { return mHasMorePages; }
			set { mHasMorePages = value; }
		}

		public void Dispose()
		{
			if (mGraphics != null)
			{
				mGraphics.Dispose();
				mGraphics = null;
			}
		}
	}
}
