using System;

using ILOG.Views.Gantt;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
    /// <summary>
    /// <para>
    /// Defines a calendar in which every day of the week is worked around the clock.
    /// </para>
    /// </summary>
    public class WorkingWeek : WorkCalendar
    {
        public WorkingWeek()
        {
            Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT,  "Entry: WorkingWeek.WorkingWeek()" );

            // The working time runs from midnight to 23:59:59.999, covering the whole day down to
            // the millisecond.
            TimeSpan lStart = new TimeSpan (0,0,0,0,0);
            TimeSpan lEnd = new TimeSpan (0,23,59,59,999);

            WorkingTime lWorkingTime = new WorkingTime(lStart,lEnd);
            // The same one-entry array is shared by all seven days.
            WorkingTime[] lWorkingTimes = new WorkingTime[] { lWorkingTime };

            // Every day, weekend included, is set as working, so scheduling on this calendar never
            // skips any time.
            SetWorkingTimes(DayOfWeek.Monday,lWorkingTimes);
            SetWorkingTimes(DayOfWeek.Tuesday,lWorkingTimes);
            SetWorkingTimes(DayOfWeek.Wednesday,lWorkingTimes);
            SetWorkingTimes(DayOfWeek.Thursday,lWorkingTimes);
            SetWorkingTimes(DayOfWeek.Friday,lWorkingTimes);
            SetWorkingTimes(DayOfWeek.Saturday,lWorkingTimes);
            SetWorkingTimes(DayOfWeek.Sunday,lWorkingTimes);

            Trace.Write( eTraceLevel.TRACELEVEL_ENTRY_EXIT, "Exit : WorkingWeek.WorkingWeek()" );
        }
	}
}
