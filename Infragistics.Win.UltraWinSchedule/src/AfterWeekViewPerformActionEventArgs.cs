using System;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>
	/// The event data for the <see cref="UltraCalendarInfo.AfterWeekViewPerformAction(AfterWeekViewPerformActionEventArgs)"/> event.
	/// </summary>
	public class AfterWeekViewPerformActionEventArgs : EventArgs
	{
		//
		// Private member variables
		//
		private WeekView.UltraWeekViewAction action;

		/// <summary>
		/// Constructor.
		/// </summary>
		public AfterWeekViewPerformActionEventArgs( WeekView.UltraWeekViewAction action )
		{
			// The action is fixed at construction and exposed read-only, so handlers see exactly
			// what the week view performed.
			this.action = action;
		}

		/// <summary>
		/// The action that occurred.
		/// </summary>
		public WeekView.UltraWeekViewAction Action
		{
			get
			{
				return this.action;
			}
		}
	}
}
