using System;
using System.ComponentModel;
using System.Windows.Forms.Design;

using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt
{
	/// <summary>
	/// An ITimeRange that corresponds to the bounds of an IGanttModel.
	/// </summary>
	public abstract class GanttTimeRange : TimeRange
	{
		/// <summary>
		/// Creates a GanttTimeRange with an empty time interval.
		/// </summary>
		protected GanttTimeRange() : this(null)
		{
		}

		private IGanttModel _model = null;
		private bool _emptyInterval = true;
		private DateTimeInterval _ganttBounds = DateTimeInterval.Empty;
		private TimeSpan _margin = TimeSpan.Zero;

		/// <summary>
		/// Creates a GanttTimeRange with the given IGanttModel.
		/// </summary>
		protected GanttTimeRange(IGanttModel model)
		{
			// The range starts at zero length, at the default start time, before any model bounds
			// are known.
			EndTime = StartTime;
			GanttModel = model;
		}

		/// <summary>
		/// Gets or sets the Gantt model that describes this time range bounds.
		/// </summary>
		[RefreshProperties(RefreshProperties.Repaint), 
		 DefaultValue(null), 
		 Description("The Gantt model to listen to.") ]
		public IGanttModel GanttModel
		{
			get 
			{ 
				return _model; 
			}

			set
			{
				if (_model != value)
				{
					OnGanttModelChanging();
					_model = value;
					OnGanttModelChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets the earlier start time in the specified range.
		/// </summary>
		/// <seealso cref="ITimeRange"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 RefreshProperties(RefreshProperties.Repaint)]
		public new DateTime StartTime
		{
			get
			{
				return base.StartTime;
			}
			set
			{
				base.StartTime = value;
			}
		}

		/// <summary>
		/// Gets or sets the ending time in the specified range.
		/// </summary>
		/// <seealso cref="ITimeRange"/>
		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), 
		 RefreshProperties(RefreshProperties.Repaint)]
		public new DateTime EndTime
		{
			get
			{
				return base.EndTime;
			}
			set
			{
				base.EndTime = value;
			}
		}

		/// <summary>
		/// Gets or sets the margin.
		/// </summary>
		/// <remarks>
		/// Adjusts the time interval to a larger interval from each end 
		/// by a specified amount.
		/// </remarks>
		[Category("Time"),
		 DefaultValue(typeof(TimeSpan), "0"),
		 Description("The margin that will be added to " +
		 "the bounds of the Gantt model."),
		 RefreshProperties(RefreshProperties.Repaint)]
		public TimeSpan TimeMargin
		{
			get 
			{ 
				return _margin; 
			}

			set
			{
				// Zero or negative margins are ignored silently, so once set the margin cannot be
				// returned to zero through this property.
				if (value.Ticks > 0)
				{
					_margin = value;
					// Forcing reapplies the margin to the stored bounds even though they have not
					// changed.
					SetTimeInterval(_ganttBounds, true);
				}
			}
		}

		internal void SetTimeInterval(DateTimeInterval interval, bool force)
		{
			// Setting the same bounds again is skipped unless force is set.
			if (_ganttBounds != interval || force)
			{
				_ganttBounds = interval;
				// Emptiness reflects the model bounds before the margin is added.
				_emptyInterval = _ganttBounds.Duration <= TimeSpan.Zero;

				try
				{
					// The margin is added on both sides. For example, bounds 10:00–12:00 with a 1
					// hour margin become 09:00–13:00. If that goes past the DateTime range, the
					// bounds are used without margin.
					interval.SetInterval(interval.Start - _margin, 
						interval.Duration + _margin + _margin);
				}
				catch (Exception)
				{
				}
				finally
				{
					// A zero-length result collapses the range onto its current start instead of
					// jumping to the new time.
					TimeInterval = interval.Duration == TimeSpan.Zero 
						? new DateTimeInterval(TimeInterval.Start, TimeInterval.Start)
						: interval;
				}
			}
		}

		/// <summary>
		/// Gets the time interval that defines exactly this range time bounds.
		/// </summary>
		public DateTimeInterval RealBounds
		{
			get
			{
				// These are the bounds without the margin; TimeInterval holds the widened range.
				return _ganttBounds;
			}
		}

		internal bool EmptyInterval
		{
			get
			{
				return _emptyInterval;
			}
		}

		/// <summary>
		/// Called after the Gantt model has changed.
		/// </summary>
		protected virtual void OnGanttModelChanged()
		{
		}

		/// <summary>
		/// Called before the Gantt model changes.
		/// </summary>
		protected virtual void OnGanttModelChanging()
		{
		}
	}
}
