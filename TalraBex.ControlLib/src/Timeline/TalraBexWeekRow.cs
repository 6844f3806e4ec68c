/*
 * Timescale row whose cells each span seven days, labelling every cell with text from
 * DateFormat.GetFormattedDate built from the given time, the date prefix and the week format. The
 * week-one date and the first day of the working week are stored in protected fields at
 * construction.
 */
using System;
using ILOG.Views;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.Common;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Timeline
{
    public class TalraBexWeekRow : TimeScaleRow
    {
        protected DayOfWeek mDayOfWeek;
        protected TalraBexDateFormat mWeekFormat;
        protected DatePrefix mDatePrefix;
        protected DateTime mWeekOneDate;

        public TalraBexWeekRow(TalraBexDateFormat xiWeekFormat, DatePrefix xiDatePrefix, DateTime xiWeekOneDate, DayOfWeek xiFirstDayInWorkingWeek)
            : base(TimeUnit.Day, 7)
        {
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Entry: TalraBexWeekRow.TalraBexWeekRow()");
            mWeekFormat = xiWeekFormat;
            mDatePrefix = xiDatePrefix;
            mWeekOneDate = xiWeekOneDate;
            mDayOfWeek = xiFirstDayInWorkingWeek;
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Exit: TalraBexWeekRow.TalraBexWeekRow()");
        }
        protected override string ComputeDateText(System.DateTime xiTime)
        {
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Entry: TalraBexWeekRow.ComputeDateText()");
            string lDateText = null;

            // The label depends only on the time passed in, the prefix and the format; the stored
            // week-one date and first working day do not enter into it.
            lDateText = DateFormat.GetFormattedDate(xiTime, mDatePrefix, mWeekFormat);
            Trace.Write(eTraceLevel.TRACEFUNCTION, "Exit: TalraBexWeekRow.ComputeDateText()");
            return lDateText;
        }
    }
}
