using System;
using System.ComponentModel;

namespace ILOG.Views.Gantt
{
	/// <summary>
	/// Represents an interval of time defined by its bounding times. 
	/// </summary>
	/// <remarks>
	/// TimeRange objects enable to maintain synchronization between various controls 
	/// (<CODE>ScheduleControl</CODE> and <CODE>TimeLine</CODE>, for 
	/// example). The controls are automatically synchronized if they listen for time 
	/// range changes.
	/// </remarks>
	public interface ITimeRange
	{
		/// <summary>
		/// Gets or sets the time interval.
		/// </summary>
		/// <remarks>
		/// <p>Setting The <CODE>TimeInterval</CODE> raises the 
		/// <CODE>TimeRangeChanging</CODE> and <CODE>TimeRangeChanged</CODE> 
		/// events.</p>
		/// </remarks>
		DateTimeInterval TimeInterval { get; set; }

		/// <summary>
		/// Determines the start time of the time range.
		/// </summary>
		DateTime StartTime { get; set; }

		/// <summary>
		/// Determines the end time of the time range.
		/// </summary>
		DateTime EndTime { get; set; }

		/// <summary>
		///  Occurs when a time range is going to change to notify listeners that the time is 
		/// about to change.
		/// </summary>
		event TimeRangeChangeEventHandler TimeRangeChanging;

		/// <summary>
		///  Occurs when a time range has changed to notify listeners that the time has 
		/// changed.
		/// </summary>
		event TimeRangeChangeEventHandler TimeRangeChanged;
	}


	/// <summary>
	/// Default implementation of a ITimeRange.
	/// </summary>
	public class TimeRange : ITimeRange
	{
		private DateTime _startTime;
		private DateTime _endTime;

		/// <summary>
		/// The defaults are captured once at type load, so a long-running process keeps the date on
		/// which the type was first used.
		/// </summary>
		internal static DateTime DefaultStartTime = DateTime.Today;
		internal static DateTime DefaultEndTime = DateTime.Today.AddHours(12);

	#region Constructor

		/// <summary>
		/// Creates a TimeRange with the default start and end times.
		/// </summary>
		public TimeRange() : this(TimeRange.DefaultStartTime, 
		                          TimeRange.DefaultEndTime)
		{
		}

		/// <summary>
		/// Creates a TimeRange.
		/// </summary>
		/// <param name="startTime">Start time.</param>
		/// <param name="endTime">End time.</param>
		public TimeRange(DateTime startTime, DateTime endTime) 
			: this(new DateTimeInterval(startTime, endTime))
		{
		}
		

		/// <summary>
		/// Creates a TimeRange.
		/// </summary>
		/// <param name="interval">Time interval.</param>
		public TimeRange(DateTimeInterval interval)
		{
			_startTime = interval.Start;
			_endTime = interval.End;
		}
	

	#endregion

	#region Event management

		/// <summary>
		/// Raises the TimeRangeChanging event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnTimeRangeChanging(TimeRangeChangeEventArgs e)
		{
			if (_timeIntervalChanging != null)
			{
				_timeIntervalChanging(this, e);
			}
		}

		private TimeRangeChangeEventHandler _timeIntervalChanging;

		/// <summary>
		/// Occurs when the time is changing.
		/// </summary>
		public event TimeRangeChangeEventHandler TimeRangeChanging
		{
			// Synchronized accessors lock on the instance while adding or removing handlers.
			[
				System.Runtime.CompilerServices.MethodImplAttribute(
					System.Runtime.CompilerServices.MethodImplOptions.Synchronized)
			]
			add
			{
				_timeIntervalChanging += value;
			}

			[
				System.Runtime.CompilerServices.MethodImplAttribute(
					System.Runtime.CompilerServices.MethodImplOptions.Synchronized)
			]
			remove
			{
				_timeIntervalChanging -= value;
			}
		}

		/// <summary>
		/// Raises the TimeRangeChanged event.
		/// </summary>
		/// <param name="e">The event arguments.</param>
		protected virtual void OnTimeRangeChanged(TimeRangeChangeEventArgs e)
		{
			if (_timeIntervalChanged != null)
			{
				_timeIntervalChanged(this, e);
			}
		}

		private TimeRangeChangeEventHandler _timeIntervalChanged;

		/// <summary>
		/// Occurs when the time has changed.
		/// </summary>
		public event TimeRangeChangeEventHandler TimeRangeChanged
		{
			[System.Runtime.CompilerServices.MethodImplAttribute(
				 System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				_timeIntervalChanged += value;
			}

			[
				System.Runtime.CompilerServices.MethodImplAttribute(
					System.Runtime.CompilerServices.MethodImplOptions.Synchronized)
			]
			remove
			{
				_timeIntervalChanged -= value;
			}
		}

	#endregion

	#region Time setting

		/// <summary>
		/// Gets or sets the time interval.
		/// </summary>
		/// <remarks>
		/// Setting The <CODE>TimeInterval</CODE> raises the 
		/// <CODE>TimeRangeChanging</CODE> and 
		/// <CODE>TimeRangeChanged</CODE> events.
		/// </remarks>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 RefreshProperties(RefreshProperties.Repaint)]
		public DateTimeInterval TimeInterval
		{
			get 
			{ 
				// The interval is rebuilt on each get, so changing the returned struct does not
				// affect this range.
				return new DateTimeInterval(_startTime, _endTime); 
			}

			set
			{
				// Assigning the current interval raises no events.
				if (_startTime == value.Start && _endTime == value.End)
				{
					return;
				}

				// Handlers of TimeRangeChanging may cancel the change or replace the interval in
				// args; the stored value comes from args, not from value.
				TimeRangeChangeEventArgs args = new TimeRangeChangeEventArgs(value);

				OnTimeRangeChanging(args);

				// A change that a handler cancels, or turns back into the current interval, raises
				// no TimeRangeChanged.
				if (args.Cancel
				    || _startTime == args.TimeInterval.Start
					&& _endTime == args.TimeInterval.End)
				{
					return;
				}

				_startTime = args.TimeInterval.Start;
				_endTime = args.TimeInterval.End;

				OnTimeRangeChanged(args);
			}
		}

		/// <summary>
		/// Gets or sets the start time of the time range.
		/// </summary>
		[Category("Time"), Description("The start time of the time range."),
		 RefreshProperties(RefreshProperties.Repaint)]
		public DateTime StartTime
		{
			get 
			{ 
				return _startTime; 
			}

			set
			{
				// A start later than the current end makes the interval constructor swap the two,
				// so StartTime and EndTime can trade places.
				TimeInterval = new DateTimeInterval(value, EndTime);
			}
		}

		/// <summary>
		/// Gets or sets the end time of the time range.
		/// </summary>
		[Category("Time"), Description("The end time of the time range."),
		 RefreshProperties(RefreshProperties.Repaint)]
		public DateTime EndTime
		{
			get 
			{ 
				return _endTime; 
			}

			set
			{
				TimeInterval = new DateTimeInterval(StartTime, value);
			}
		}
	#endregion
	}
}
