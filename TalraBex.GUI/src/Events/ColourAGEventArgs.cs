using System.Drawing;

using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
	/// <summary>
	/// Carries the legend colour index chosen for the activity group under the right-click.
	/// </summary>
	public class ColourAGEventArgs : ContextMenuEventArgs
	{
		private int mLegendIndex;

		public ColourAGEventArgs(int xiLegendIndex, Point xiRightClickPosition)
			: base(xiRightClickPosition)
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: ColourAGEventArgs.ColourAGEventArgs()");

			mLegendIndex = xiLegendIndex;

			Trace.Write(eTraceLevel.VERBOSE, "Exit : ColourAGEventArgs.ColourAGEventArgs()");
		}

		public int LegendIndex
		{
			get { return mLegendIndex; }
		}
	}
}
