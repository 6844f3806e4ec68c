// Stand-in for Infragistics' UltraWinSchedule: the members of AppointmentRecurrence, the repeat pattern of
// an appointment, that UltraWinSchedule's AppointmentDialog (and the data side) call. A plain pattern: every so many
// days, weeks, months or years from a start date, at a time of day for a duration, with no end, an end
// date or a number of occurrences; the occurrences changed one by one are kept as its variances.
// Written from the callers.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule
{
	/// <summary>Stand-in: how often a recurrence repeats.</summary>
	public enum RecurrencePatternFrequency { Daily = 0, Weekly, Monthly, Yearly }

	/// <summary>Stand-in: the occurrences of a recurrence that were changed one by one.</summary>
	public class AppointmentRecurrenceVariances : CollectionBase
	{
		public Appointment this[int index] { get { return (Appointment)this.InnerList[index]; } }

		public int Add(Appointment appointment)
		{
			int index = this.InnerList.IndexOf(appointment);
			return index >= 0 ? index : this.InnerList.Add(appointment);
		}

		public void Remove(Appointment appointment) { this.InnerList.Remove(appointment); }

		public bool Contains(Appointment appointment) { return this.InnerList.Contains(appointment); }
	}

	public partial class AppointmentRecurrence
	{
		private RecurrencePatternFrequency frequency = RecurrencePatternFrequency.Weekly;
		private int interval = 1;
		private DateTime occurrenceStartTime = DateTime.Today;
		private TimeSpan occurrenceDuration = TimeSpan.FromMinutes(30);
		private DateTime rangeEndDate = DateTime.MaxValue;
		private int rangeMaxOccurrences;
		private AppointmentRecurrenceVariances variances;

		public AppointmentRecurrence() { }

		/// <summary>How often the pattern repeats.</summary>
		public RecurrencePatternFrequency Frequency
		{
			get { return this.frequency; }
			set { this.frequency = value; }
		}

		/// <summary>Every how many days/weeks/months/years (at least 1).</summary>
		public int Interval
		{
			get { return this.interval; }
			set { this.interval = Math.Max(1, value); }
		}

		/// <summary>The start of the first occurrence (its date is the start of the range, its time the time of every occurrence).</summary>
		public DateTime OccurrenceStartTime
		{
			get { return this.occurrenceStartTime; }
			set { this.occurrenceStartTime = value; }
		}

		/// <summary>How long each occurrence lasts.</summary>
		public TimeSpan OccurrenceDuration
		{
			get { return this.occurrenceDuration; }
			set { this.occurrenceDuration = value < TimeSpan.Zero ? TimeSpan.Zero : value; }
		}

		/// <summary>The last date an occurrence may start on; DateTime.MaxValue for none.</summary>
		public DateTime RangeEndDate
		{
			get { return this.rangeEndDate; }
			set { this.rangeEndDate = value; }
		}

		/// <summary>How many occurrences there are; 0 for no such limit.</summary>
		public int RangeMaxOccurrences
		{
			get { return this.rangeMaxOccurrences; }
			set { this.rangeMaxOccurrences = Math.Max(0, value); }
		}

		/// <summary>Whether the pattern goes on without end.</summary>
		public bool HasNoEnd
		{
			get { return this.rangeMaxOccurrences == 0 && this.rangeEndDate == DateTime.MaxValue; }
		}

		/// <summary>The occurrences changed one by one.</summary>
		public AppointmentRecurrenceVariances Variances
		{
			get
			{
				if (this.variances == null)
					this.variances = new AppointmentRecurrenceVariances();

				return this.variances;
			}
		}

		/// <summary>The start of the occurrence with the index (0 for the first), by the pattern alone.</summary>
		public DateTime GetOccurrenceStart(int index)
		{
			int steps = index * this.interval;

			switch (this.frequency)
			{
				case RecurrencePatternFrequency.Daily: return this.occurrenceStartTime.AddDays(steps);
				case RecurrencePatternFrequency.Weekly: return this.occurrenceStartTime.AddDays(7 * steps);
				case RecurrencePatternFrequency.Monthly: return this.occurrenceStartTime.AddMonths(steps);
				default: return this.occurrenceStartTime.AddYears(steps);
			}
		}

		/// <summary>How many occurrences the pattern has; -1 when it has no end.</summary>
		public int OccurrenceCount
		{
			get
			{
				if (this.rangeMaxOccurrences > 0)
					return this.rangeMaxOccurrences;

				if (this.rangeEndDate == DateTime.MaxValue)
					return -1;

				int count = 0;
				while (this.GetOccurrenceStart(count).Date <= this.rangeEndDate.Date)
					count++;

				return count;
			}
		}

		/// <summary>When the last occurrence ends; DateTime.MaxValue when the pattern has no end.</summary>
		public DateTime EndOfRecurrence
		{
			get
			{
				int count = this.OccurrenceCount;

				if (count < 0)
					return DateTime.MaxValue;

				if (count == 0)
					return this.occurrenceStartTime;

				return this.GetOccurrenceStart(count - 1) + this.occurrenceDuration;
			}
		}

		/// <summary>Whether occurrences of the pattern overlap each other (an occurrence lasts past the start of
		/// the next); the count is the number of overlapping occurrences, 0 when the pattern has no end.</summary>
		public bool HasConflicts(out int conflictCount)
		{
			conflictCount = 0;

			if (this.GetOccurrenceStart(0) + this.occurrenceDuration <= this.GetOccurrenceStart(1))
				return false;

			int count = this.OccurrenceCount;
			conflictCount = count > 1 ? count - 1 : 0;

			return count < 0 || count > 1;
		}

		/// <summary>A sentence telling the pattern.</summary>
		public string Description
		{
			get
			{
				StringBuilder sb = new StringBuilder("Occurs every ");

				string unit = this.frequency == RecurrencePatternFrequency.Daily ? "day"
					: this.frequency == RecurrencePatternFrequency.Weekly ? "week"
					: this.frequency == RecurrencePatternFrequency.Monthly ? "month"
					: "year";

				if (this.interval == 1)
					sb.Append(unit);
				else
					sb.Append(this.interval.ToString(CultureInfo.CurrentCulture)).Append(' ').Append(unit).Append('s');

				sb.Append(" effective ").Append(this.occurrenceStartTime.ToString("d", CultureInfo.CurrentCulture));

				if (this.rangeMaxOccurrences > 0)
					sb.Append(" for ").Append(this.rangeMaxOccurrences.ToString(CultureInfo.CurrentCulture)).Append(" occurrences");
				else if (this.rangeEndDate != DateTime.MaxValue)
					sb.Append(" until ").Append(this.rangeEndDate.ToString("d", CultureInfo.CurrentCulture));

				sb.Append(" from ").Append(this.occurrenceStartTime.ToString("t", CultureInfo.CurrentCulture));
				sb.Append(" to ").Append((this.occurrenceStartTime + this.occurrenceDuration).ToString("t", CultureInfo.CurrentCulture));
				sb.Append('.');

				return sb.ToString();
			}
		}

		/// <summary>Takes the pattern's start and duration from the appointment (weekly, every week, no end).</summary>
		public void InitializeFromAppointment(Appointment appointment)
		{
			if (appointment == null)
				return;

			this.occurrenceStartTime = appointment.StartDateTime;
			this.OccurrenceDuration = appointment.EndDateTime - appointment.StartDateTime;
		}

		/// <summary>Takes the other pattern's settings (and, with copyVariances, its variances).</summary>
		public void InitializeFrom(AppointmentRecurrence source, bool copyVariances)
		{
			if (source == null)
				return;

			this.frequency = source.frequency;
			this.interval = source.interval;
			this.occurrenceStartTime = source.occurrenceStartTime;
			this.occurrenceDuration = source.occurrenceDuration;
			this.rangeEndDate = source.rangeEndDate;
			this.rangeMaxOccurrences = source.rangeMaxOccurrences;

			if (copyVariances)
			{
				this.Variances.Clear();

				if (source.variances != null)
					foreach (Appointment variance in source.variances)
						this.variances.Add(variance);
			}

			this.NotifyPropChange(PropertyIds.Appointment);
		}

		/// <summary>A copy of the pattern with its variances.</summary>
		public AppointmentRecurrence Clone()
		{
			AppointmentRecurrence clone = new AppointmentRecurrence();
			clone.InitializeFrom(this, true);
			return clone;
		}

		/// <summary>Whether the other pattern repeats the same way (variances are not compared).</summary>
		public bool IsSameAs(AppointmentRecurrence other)
		{
			return other != null &&
				this.frequency == other.frequency &&
				this.interval == other.interval &&
				this.occurrenceStartTime == other.occurrenceStartTime &&
				this.occurrenceDuration == other.occurrenceDuration &&
				this.rangeEndDate == other.rangeEndDate &&
				this.rangeMaxOccurrences == other.rangeMaxOccurrences;
		}
	}
}
