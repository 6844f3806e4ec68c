using System;

using TalraBex.Utils.Trace;

namespace TalraBex.GUI.Events
{
	/// <summary>
	/// Carries how many weeks the view's week range moves.
	/// </summary>
	public class WeekRangeChangeEventArgs : EventArgs
	{
		private eWeekRangeChange mChange;

		public WeekRangeChangeEventArgs(eWeekRangeChange xiChange)
		{
			Trace.Write(eTraceLevel.VERBOSE, "Entry: WeekRangeChangeEventArgs.WeekRangeChangeEventArgs()");

			mChange = xiChange;

			Trace.Write(eTraceLevel.VERBOSE, "Exit : WeekRangeChangeEventArgs.WeekRangeChangeEventArgs()");
		}

		public eWeekRangeChange Change
		{
			get { return mChange; }
		}
	}
}
