using System;
using System.Globalization;
using ILOG.Views.Internal;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// This class is a simple constraint containing the required and optional information about the constraint itself.
    /// </summary>
    public class SchedulingConstraint : SimpleConstraint
    {
	/// <summary>
	/// Unit suffixes are read once per process from the current culture; later culture changes are
	/// not reflected.
	/// </summary>
	private static string shortDays = ViewsResourceManager.GetString(ViewsResourceManager.ShortDays);
	private static string shortEllapsedDays = ViewsResourceManager.GetString(ViewsResourceManager.ShortElapsedDays);
	private static string shortEllapsedPercent = ViewsResourceManager.GetString(ViewsResourceManager.ShortElapsedPercent);
	private static string percent = CultureInfo.CurrentUICulture.NumberFormat.PercentSymbol;

	/// <summary>
	/// Lag is held in tenths of a minute for duration formats and in whole percent for percentage
	/// formats; for example 4800 means 480 minutes, which is 1 day at 480 minutes per day.
	/// </summary>
	int _lag = 0;
	LagFormat _lagFormat = LagFormat.Duration;

	/// <summary>
	/// Creates a simple constraint between two activities.
	/// </summary>
	protected internal SchedulingConstraint(ProjectSchedulingModel model, SchedulingActivity from, SchedulingActivity to,
						ConstraintType type) : base(model, from, to, type)
	{
	}


	/// <summary>
	/// Gets the gantt model associated with this constraint.
	/// </summary>
	/// <returns>the gantt model associated with this constraint</returns>
	[GanttProperty(false /* default */, false /* !dialogable */)]
	public new ProjectSchedulingModel GanttModel
	{
	    get
	    {
		return (ProjectSchedulingModel)base.GanttModel;
	    }
	}

	/// <summary>
	/// Gets the lag as a timespan.
	/// </summary>
	public TimeSpan GetLag()
	{
	    if (_lag == 0)
	    {
		return TimeSpan.Zero;
	    }
	    switch (LagFormat) {
	    case LagFormat.Duration:
	    case LagFormat.EllapsedDuration:
		// The integer division drops fractions of a minute, so 4805 gives 480 minutes.
		return TimeSpan.FromMinutes(_lag / 10);
	    case LagFormat.Percentage:
	    case LagFormat.EllapsedPercentage:
		SchedulingActivity activity = (SchedulingActivity)FromActivity;
		TimeSpan duration = activity.Duration;
		// While scheduling, a summary's stored duration may be stale, so its duration is taken as
		// the work between its early dates on the project calendar.
		if (activity.IsSummary && GanttModel._computingSchedule)
		{
		    duration = GanttModel.Calendar.WorkBetween(activity.EarlyStart, activity.EarlyFinish);
		}
		double total = duration.Ticks;
		// Percentage of the predecessor's duration; 50 on an 8-hour task gives 4 hours, and
		// negative values give overlaps.
		long nticks = (long)(total * _lag / 100.0);
		return TimeSpan.FromTicks(nticks);
	    default:
		return TimeSpan.Zero;
	    }
	}

	/// <summary>
	/// Adds the lag to a date.
	/// </summary>
	/// <param name="date">the date</param>
	/// <returns>a new date with the lag added</returns>
	public DateTime AddLag(DateTime date)
	{
	    TimeSpan nlag = GetLag();
	    if (nlag == TimeSpan.Zero)
	    {
		return date;
	    }
	    switch (LagFormat) {
	    case LagFormat.Duration:
	    case LagFormat.Percentage:
		// Working-time lags go through the project calendar so non-working time is skipped; a
		// negative lag is removed instead of added.
		if (nlag.Ticks < 0L)
		{
		    return GanttModel.Calendar.Remove(date, nlag.Negate());
		}
		return GanttModel.Calendar.Add(date, nlag);
	    case LagFormat.EllapsedDuration:
	    case LagFormat.EllapsedPercentage:
		// Elapsed lags add calendar time directly, nights and weekends included.
		return date + nlag;
	    default:
		return date;
	    }
	}

	/// <summary>
	/// Removes the lag from a date.
	/// </summary>
	/// <param name="date">the date</param>
	/// <returns>a new date with the lag removed</returns>
	public DateTime RemoveLag(DateTime date)
	{
	    TimeSpan nlag = GetLag();
	    if (nlag == TimeSpan.Zero)
	    {
		return date;
	    }
	    switch (LagFormat) {
	    case LagFormat.Duration:
	    case LagFormat.Percentage:
		if (nlag.Ticks < 0L)
		{
		    // RemoveLag mirrors AddLag, so removing a negative lag adds its size in working time.
		    return GanttModel.Calendar.Add(date, nlag.Negate());
		}
		return GanttModel.Calendar.Remove(date, nlag);
	    case LagFormat.EllapsedDuration:
	    case LagFormat.EllapsedPercentage:
		return date - nlag;
	    default:
		return date;
	    }
	}

	internal string LagToString()
	{
	    double vlag = Lag;
	    switch (LagFormat) {
	    case LagFormat.EllapsedDuration:
		{
		    // Elapsed lag is shown in 24-hour days: 14400 gives 1440 minutes, which is 1 day.
		    vlag = TimeSpan.FromMinutes(vlag/10).TotalDays;
		    return vlag.ToString("0.##") + shortEllapsedDays;
		}
						
	    case LagFormat.Duration:
		{
		    vlag = vlag/10;
		    // Duration lag is shown in working days: 4800 gives 480 minutes, divided by 480
		    // minutes per day gives "1".
		    vlag /= GanttModel.MinutesPerDay;
		    return vlag.ToString("0.##") + shortDays;
		}
						
	    case LagFormat.EllapsedPercentage:
		{
		    return ((int)vlag).ToString() + shortEllapsedPercent;
		}
						
	    case LagFormat.Percentage:
		{
		    return ((int)vlag).ToString() + percent;
		}
	    default:
		break;
	    }
	    return "0" + shortDays;
	}

	/// <summary>
	/// Gets the lag of this constraint. Positive lags are abscenses between two elements, negative lags are overlaps.
	/// Defaults to zero.
	/// </summary>
	/// <returns>the lag of the constraint</returns>
	[GanttProperty(true, false)]
	public int Lag
	{
	    get
	    {
		return _lag;
	    }
	    set
	    {
		if (value != _lag)
		{
		    ConstraintsChangeEventArgs e =
			new ConstraintsChangeEventArgs(this, "Lag", value, _lag);
		    // Listeners may cancel the change; the value is stored and the change event is raised
		    // only when not cancelled.
		    OnConstraintChanging(e);
		    if (!e.Cancel)
		    {
			_lag = value;
			OnConstraintChanged(e);
		    }
		}
	    }
	}

	/// <summary>
	/// Gets the lag format of this constraint. Default to Duration.
	/// </summary>
	[GanttProperty(true, false)]
	public LagFormat LagFormat
	{
	    get
	    {
		return _lagFormat;
	    }
	    set
	    {
		if (value != _lagFormat)
		{
		    ConstraintsChangeEventArgs e =
			new ConstraintsChangeEventArgs(this, "LagFormat", value, _lagFormat);
		    OnConstraintChanging(e);
		    if (!e.Cancel)
		    {
			_lagFormat = value;
			OnConstraintChanged(e);
		    }
		}
	    }
	}
    }
}
