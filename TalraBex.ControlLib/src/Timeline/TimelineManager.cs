/*
 * LinearTimeLine subclass that carries a WorkCalendar. The parameterless constructor chains to the
 * standard calendar, and Calendar reads or replaces it with no other side effect.
 */
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Data;

using TalraBex.Common;
using TalraBex.DataModel.UIState;

using TalraBex.Utils.Trace;



namespace TalraBex.ControlLib.Timeline
{
    public class TimelineManager : LinearTimeLine
	{

		private WorkCalendar mCalendar = null;

		public TimelineManager() : this(ILOG.Views.Gantt.WorkCalendar.Standard)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: TimelineManager.TimelineManager()");

			Trace.Write(eTraceLevel.DEBUG, "Exit : TimelineManager.TimelineManager()");
		}

		/// <summary>
		/// Stores the calendar exactly as given.
		/// </summary>
		public TimelineManager(WorkCalendar xiCalendar)
		{
			Trace.Write(eTraceLevel.DEBUG, "Entry: TimelineManager.TimelineManager()");

			this.mCalendar = xiCalendar;

			Trace.Write(eTraceLevel.DEBUG, "Exit : TimelineManager.TimelineManager()");
		}

		public ILOG.Views.Gantt.WorkCalendar Calendar
		{
			get
			{
				return mCalendar;
			}
			set
			{
				mCalendar = value;
			}
		}
	}
}
