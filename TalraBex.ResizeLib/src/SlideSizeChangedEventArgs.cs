using System;
using System.Drawing;

using TalraBex.Utils.Trace;

namespace TalraBex.ResizeLib
{
	/// <summary>Carries the new slide size when the data screen is resized.</summary>
	public class SlideSizeChangedEventArgs : EventArgs
	{
		private Size mSlideSize;
		/// <summary>
		/// The size is stored as given. An empty size makes DataScreen_Resize skip the update.
		/// </summary>
		public SlideSizeChangedEventArgs(Size xiSlideSize)
		{
			Trace.Write(eTraceLevel.TL3, "SlideSizeChangedEventArgs (Size) - Constructor");
			mSlideSize = xiSlideSize;
			Trace.Write(eTraceLevel.TL3, "SlideSizeChangedEventArgs (Size) - Constructor - Exit");
		}
		public Size SlideSize {
			get {return mSlideSize;}
		}
	}
}
