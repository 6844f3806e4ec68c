using System;

namespace ILOG.Views.Gantt
{
	/// <summary>
	/// A value type that describes the interval between two dates.
	/// </summary>
	/// <remarks>
	/// The time information is stored as the number of ticks from midnight, 
	/// January 1, 1 (A.D.) in the Gregorian calendar.
	/// </remarks>
	[Serializable]
	public struct DateTimeInterval : ICloneable, IFormattable
	{
		private DateTime _start;
		private TimeSpan _duration;

		/// <summary>
		/// Empty equals a zero-duration interval starting at DateTime.MinValue; IsEmpty tests for
		/// exactly that value.
		/// </summary>
		public static readonly DateTimeInterval Empty = new DateTimeInterval();


		/// <summary>
		/// Creates a DateTimeInterval whith a start to end date.
		/// </summary>
		/// <param name="startTime">Start time of the interval.</param>
		/// <param name="endTime">End time of the interval.</param>
		public DateTimeInterval(DateTime startTime, DateTime endTime)
		{
			// Reversed arguments are swapped, so the stored duration is never negative.
			if (endTime < startTime)
			{
				_start = endTime;
				_duration = startTime - endTime;
			}
			else
			{
				_start = startTime;
				_duration = endTime - startTime;
			}
		}

		/// <summary>
		/// Creates a DateTimeInterval whith a start date and duration.
		/// </summary>
		/// <param name="startTime">Start time of the interval.</param>
		/// <param name="duration">Duration of the interval.</param>
		public DateTimeInterval(DateTime startTime, TimeSpan duration)
		{
			// Unlike the two-date constructor, a negative duration is rejected here rather than
			// reordered.
			if (duration.Ticks < 0)
			{
				throw new ArgumentOutOfRangeException(
					"duration", "duration must not be negative"
				);
			}

			_start = startTime;
			_duration = duration;
		}

		/// <summary>
		/// Creates a copy of a DateTimeInterval.
		/// </summary>
		/// <returns>A new DateTimeInterval.</returns>
		public object Clone()
		{
			return new DateTimeInterval(_start, _duration);
		}

		/// <summary>
		/// Gets or sets the start time of this DateTimeInterval.
		/// </summary>
		public DateTime Start
		{
			get
			{
				return _start;
			}

			// Moving the start keeps the duration, so End moves by the same amount.
			set
			{
				_start = value;
			}
		}

		/// <summary>
		/// Gets the ending time of this DateTimeInterval.
		/// </summary>
		public DateTime End
		{
			get
			{
				// End is computed, and it throws if start plus duration goes past
				// DateTime.MaxValue.
				return _start + _duration;
			}
		}

		/// <summary>
		/// Sets interval.
		/// </summary>
		/// <param name="startTime">Start time of the interval.</param>
		/// <param name="endTime">End time of the interval.</param>
		public void SetInterval(DateTime startTime, DateTime endTime)
		{
			if (endTime < startTime)
			{
				// Reversed dates are swapped before delegating, so this overload never throws for
				// negative spans.
				SetInterval(endTime, startTime-endTime);
			}
			else
			{
				SetInterval(startTime, endTime-startTime);
			}
		}

		/// <summary>
		/// Sets interval.
		/// </summary>
		/// <param name="startTime">Start time of the interval.</param>
		/// <param name="duration">Duration of the interval.</param>
		public void SetInterval(DateTime startTime, TimeSpan duration)
		{
			if (duration.Ticks < 0)
			{
				throw new ArgumentOutOfRangeException(
					"duration", "duration must not be negative"
				);
			}

			_start = startTime;
			_duration = duration;
		}

		/// <summary>
		/// Gets or sets the duration of this DateTimeInterval.
		/// </summary>
		public TimeSpan Duration
		{
			get
			{
				return _duration;
			}

			set
			{
				SetInterval(_start, value);
			}
		}

		/// <summary>
		/// Determines whether two specified TimeIntervals are equal.
		/// </summary>
		/// <param name="obj">TimeInterval.</param>
		/// <returns>
		/// <B>true</B> if <CODE>w1</CODE> and <CODE>w2</CODE> represent the same date, <B>false</B> otherwise.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (!(obj is DateTimeInterval))
			{
				return false;
			}

			DateTimeInterval w = (DateTimeInterval) obj;

			return (_start == w._start) && (_duration == w._duration);
		}

		/// <summary>
		/// Returns the hash code for this DateTimeInterval.
		/// </summary>
		/// <returns>Returns the hash code.</returns>
		public override int GetHashCode()
		{
			// The sum is symmetric, so swapped start and duration tick values produce the same
			// hash. This is acceptable because Equals still tells them apart.
			return _start.GetHashCode() + _duration.GetHashCode();
		}

		/// <summary>
		/// Changes the current date interval so that this interval contains 
		/// the union of itself and another date interval.
		/// </summary>
		/// <param name="interval">The datetime interval to union to this one.</param>
		public void Union(DateTimeInterval interval)
		{
			// The old end is captured before _start may move, because End depends on _start.
			DateTime end = End;

			if (interval._start < _start)
			{
				_start = interval._start;
			}

			if (interval.End > end)
			{
				end = interval.End;
			}

			_duration = end - _start;
		}

		/// <summary>
		/// Determines if two date interval overlap each other.
		/// </summary>
		/// <param name="interval">The datetime interval to test.</param>
		public bool Overlaps(DateTimeInterval interval)
		{
			// The bounds are inclusive, so intervals that only touch at one instant count as
			// overlapping.
			return (interval._start <= End && interval.End >= _start);
		}

		/// <summary>
		/// Determines if a date interval is fully contained in this one.
		/// </summary>
		/// <param name="interval">The datetime interval to test.</param>
		public bool Contains(DateTimeInterval interval)
		{
			return (Contains(interval._start) && Contains(interval.End));
		}

		/// <summary>
		/// Determines if a date interval contains a date.
		/// </summary>
		/// <param name="time">The time to test.</param>
		public bool Contains(DateTime time)
		{
			// Both ends are inclusive, so a zero-length interval contains its own start.
			return (_start <= time && End >= time);
		}

		/// <summary>
		/// Determines whether two specified TimeIntervals are equal.
		/// </summary>
		/// <param name="interval1">First TimeInterval.</param>
		/// <param name="interval2">Second TimeInterval.</param>
		/// <returns>
		/// <B>true</B> if <CODE>w1</CODE> and <CODE>w2</CODE> represent the same date, <B>false</B> otherwise.
		/// </returns>
		public static bool operator==(DateTimeInterval interval1, DateTimeInterval interval2)
		{
			return interval1.Equals(interval2);
		}

		/// <summary>
		/// Determines whether two specified TimeIntervals are not equal.
		/// </summary>
		/// <param name="interval1">First TimeInterval.</param>
		/// <param name="interval2">Second TimeInterval.</param>
		/// <returns>
		/// <B>true</B> if <CODE>w1</CODE> and <CODE>w2</CODE> represent the same date, <B>false</B> otherwise.
		/// </returns>
		public static bool operator!=(DateTimeInterval interval1, DateTimeInterval interval2) 
		{
			return !interval1.Equals(interval2);
		}

		/// <summary>
		/// Indicates whether the date intervals is empty.
		/// </summary>
		/// <returns><B>true</B> if the date intervals is empty, otherwise <B>false</B>.</returns>
		public bool IsEmpty()
		{
			// Only the default value counts as empty; a zero-length interval at any other time is
			// not empty.
			return (_start == DateTime.MinValue) && (_duration.Ticks == 0);
		}

		/// <summary>
		/// Converts the Interval to a string.
		/// </summary>
		public override String ToString()
		{
			return ToString(null, null);
		}

		/// <summary>
		/// Converts the Interval to a string using the supplied format.
		/// </summary>
		/// <param name="format">One of types in "DateTime" or "TimeSpan"
		/// (ISO 8601 extension).</param>
		/// <remarks>
		/// <para>The start time is returned using 
		/// <code>start.ToString(string format)</code> if the format is 
		/// prefixed with 'S' or 's'.</para>
		/// <para>The end time is returned using <code>end.ToString(string format)
		/// </code> if the format is prefixed with 'E' or 'e'.</para>
		/// <para>The duration is returned using <code>duration.ToString(
		/// string format)</code> if the format is prefixed with 'D' or 
		/// 'd'.</para>
		/// <para>Otherwise, the interval is returned using two 
		/// <code>date.ToString(string format)</code>.</para>
		/// </remarks>
		public String ToString(String format)
		{
			return ToString(format, null);
		}

		/// <summary>
		/// Converts the Interval to a string using the supplied format and 
		/// provider.
		/// </summary>
		/// <param name="formatProvider">
		/// IFormatProvider to implement a culture-specific formatting.
		/// </param>
		public String ToString(IFormatProvider formatProvider)
		{
			return ToString(null, formatProvider);
		}

		/// <summary>
		/// Converts the Interval to a string using the supplied format and 
		/// provider.
		/// </summary>
		/// <param name="format">One of types in "DateTime" or "TimeSpan"
		/// (ISO 8601 extension).</param>
		/// <param name="formatProvider">
		/// IFormatProvider to implement a culture-specific formatting.
		/// </param>
		/// <remarks>
		/// <para>The start time is returned using 
		/// <code>start.ToString(string format)</code> if the format is 
		/// prefixed with 'S' or 's'.</para>
		/// <para>The end time is returned using <code>end.ToString(string format)
		/// </code> if the format is prefixed with 'E' or 'e'.</para>
		/// <para>The duration is returned using <code>duration.ToString(
		/// string format)</code> if the format is prefixed with 'D' or 
		/// 'd'.</para>
		/// <para>Otherwise, the interval is returned using two 
		/// <code>date.ToString(string format)</code>.</para>
		/// </remarks>
		public String ToString(String format, IFormatProvider formatProvider)
		{
			if (format == null || format.Length == 0)
			{
				return String.Format(formatProvider, "{0} -> {1}", _start, End);
			}

			char firstChar = format[0];
			// The first character selects the part and the rest is the inner format. For example,
			// "Syyyy" formats the start as "{0:yyyy}".
			String subformat = format.Substring(1);
			String subFormat;

			switch (firstChar)
			{
			case 's':
			case 'S':
				subFormat = subformat.Length == 0 
					? "{0}" 
					: "{0:" + subformat + "}";

				return String.Format(formatProvider, subFormat, _start);

			case 'e':
			case 'E':
				subFormat = subformat.Length == 0 
					? "{0}" 
					: "{0:" + subformat + "}";

				return String.Format(formatProvider, subFormat, End);

			case 'd':
			case 'D':
				// The subformat is ignored for duration, which always uses the default TimeSpan
				// text.
				return String.Format(formatProvider, "{0}", Duration);

			// An unrecognized first letter is dropped and the remaining text formats both ends.
			// For example, "xHH:mm" uses "HH:mm" for start and end.
			default:
				String s;
				if (subformat.Length != 0)
				{
					s = "{0:" + subformat + "} -> {1:" + subformat + "}";
				}
				else
				{
					s = "{0} -> {1}";
				}

				return String.Format(formatProvider, s, _start, End);
			}
		}
	}
}
