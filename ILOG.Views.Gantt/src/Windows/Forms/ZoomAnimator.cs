using System;
using System.Collections;
using System.Threading;

namespace ILOG.Views.Gantt.Windows.Forms
{
	/// <summary>
	/// ZoomAnimator controls the zoom animation.
	/// </summary>
	internal class ZoomAnimator
	{
		private TimeControl _timeControl;
		private int _interval;

		/// <summary>
		/// Builds a ZoomAnimator.
		/// </summary>
		public ZoomAnimator(TimeControl tc)
		{
			_timeControl = tc;
			// The default pause between animation frames is 50 milliseconds.
			Interval = 50;
		}

		/// <summary>
		/// Gets or sets the interval property.
		/// </summary>
		public int Interval
		{
			get
			{
				return _interval;
			}

			set
			{
				_interval = value;
			}
		}

		/// <summary>
		/// Sets the start and end times.
		/// When the number of zoom animation steps is not 0, 
		/// the transition time from the first visible time to
		/// the last visible time is animated. 
		/// The animation speed is controlled by the interval property.
		/// </summary>
		/// <seealso cref="Interval"/>
		public void SetTimeInterval(DateTime startTime, DateTime endTime)
		{
			if (_timeControl.ZoomAnimationSteps == 0)
			{
				_timeControl.SetTimeInterval(startTime, endTime);
				return;
			}

			// Adjusting is held true for the whole animation and then set back to its earlier
			// value. This lets the intermediate frames be marked as one ongoing change.
			bool adjusting = _timeControl.TimeLine.Adjusting;
			_timeControl.TimeLine.Adjusting = true;

			// create list of intervals between
			foreach (DateTimeInterval interval in
				     CreateIntervalList(_timeControl.FirstVisibleTime,
				                        _timeControl.VisibleDuration,
				                        startTime, endTime.Subtract(startTime)))
			{
				// Each frame waits only for the part of Interval not already used by layout and
				// painting, so slow frames are not delayed further.
				int lastTime = Environment.TickCount;

				_timeControl.SetTimeInterval(interval.Start, interval.End);
				// Update forces a synchronous repaint; otherwise all frames would merge into the
				// final one.
				_timeControl.Update();

				int compute = Interval - (Environment.TickCount - lastTime);
				if (compute > 0)
				{
					// Sleeping here blocks the calling thread, normally the UI thread, for the
					// length of the animation.
					Thread.Sleep(compute);
				}
			}

			_timeControl.TimeLine.Adjusting = adjusting;
		}

		private ICollection CreateIntervalList(DateTime oldTime,
		                                       TimeSpan oldDuration,
		                                       DateTime newTime,
		                                       TimeSpan newDuration)
		{
			ArrayList list = new ArrayList();

			long timeTicks = oldTime.Ticks;
			long timeDurationTicks = oldDuration.Ticks;

			DateTimeInterval endInterval = new DateTimeInterval(newTime, newDuration);
			DateTime endTime = endInterval.Start;
			TimeSpan endDuration = endInterval.Duration;

			long endStartLength   = endTime.Ticks - timeTicks;
			long endDurationLength = endDuration.Ticks - timeDurationTicks;

			// An unchanged interval yields no frames at all, not even the target interval.
			if (endStartLength == 0 && endDurationLength == 0)
			{
				return list;
			}

			int steps = _timeControl.ZoomAnimationSteps + 1;

			float timePercent = 0.01f;

			// The number of steps is limited by how far the view moves, measured in 1% units of
			// the current visible duration. For example, moving by 3% of the duration gives at
			// most 3 steps, so small moves animate briefly.
			int stepsStartUsedForPercent = Math.Min(steps, (int)(Math.Abs(endStartLength)
				/ (timeDurationTicks * timePercent)));
			int stepsDurationUsedForPercent = Math.Min(steps, (int)(Math.Abs(endDurationLength)
				/ (timeDurationTicks * timePercent)));

			// At least one step ensures the loop below adds the final interval even for very small
			// changes.
			steps = Math.Max(1, Math.Max(stepsStartUsedForPercent,
			                             stepsDurationUsedForPercent));
			// Integer division can leave a remainder, so the last frame uses endInterval exactly
			// rather than the accumulated ticks.
			long startIncrement = endStartLength / steps;
			long durationIncrement = endDurationLength / steps;

			for (int step = 1; step < steps; step++)
			{
				timeTicks += startIncrement;
				timeDurationTicks += durationIncrement;

				list.Add(new DateTimeInterval(new DateTime(timeTicks), 
					new TimeSpan(timeDurationTicks)));
			}

			list.Add(endInterval);

			return list;
		}
	}
}
