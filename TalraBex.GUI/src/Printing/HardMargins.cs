/*
 * Measures how far the printer's printable area is inset from the left and top paper edges, in
 * hundredths of an inch. The constructor reads the offsets in device pixels from the page's device
 * context, then scales them by the graphics resolution.
 */
using System;
using System.Drawing.Printing;
using System.Runtime.InteropServices;
using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Printing
{
	public class HardMargins
	{
		#region Constants
		private const int PHYSICALOFFSETX = 112;
		private const int PHYSICALOFFSETY = 113;
		#endregion

		#region Private Data
		private int mHardMarginLeft;	// in hundreds of an inch 
		private int mHardMarginTop;		// in hundreds of an inch
		#endregion

		[DllImport("gdi32.dll")] 
		private static extern int GetDeviceCaps(IntPtr hdc, int capindex); 

		public HardMargins(PrintPageEventArgs e)
		{
			Trace.Write(eTraceLevel.Method, "Entering HardMargins.HardMargins()");

			// While the HDC is held the Graphics object is locked, so it is released before DpiX
			// and DpiY are read.
			IntPtr hdc = e.Graphics.GetHdc();

			mHardMarginLeft = GetDeviceCaps(hdc,PHYSICALOFFSETX); 
			mHardMarginTop = GetDeviceCaps(hdc,PHYSICALOFFSETY); 
			e.Graphics.ReleaseHdc(hdc); 

			// Pixels times 100 over DPI gives hundredths of an inch, truncated: 50 pixels at 600
			// DPI gives 5000/600 = 8.
			mHardMarginLeft = (int) (mHardMarginLeft*100.0/e.Graphics.DpiX);
			mHardMarginTop  = (int) (mHardMarginTop*100.0/e.Graphics.DpiY);
				
			Trace.Write(eTraceLevel.Method, "Exit HardMargins.HardMargins()");
		}

		public int HardMarginTop {get {return mHardMarginTop;}}
		public int HardMarginLeft {get {return mHardMarginLeft;}}
	}
}
