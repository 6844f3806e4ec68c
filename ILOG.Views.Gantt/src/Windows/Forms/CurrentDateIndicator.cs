namespace ILOG.Views.Gantt.Windows.Forms {
    using System;
    using System.ComponentModel;
    
    /// <summary>
    /// An DateIndicator that is associated with the current date.
    /// This date indicator is made visible by default on controls.
    /// The current date is updated periodically by a timer while the
    /// indicator is attached to a TimeControl.
    /// </summary>   
    public class CurrentDateIndicator: DateIndicator {        
        private CurrentDateTimer _timer;

        /// <summary>
        /// The timer is created before Time and UpdateInterval are set, because UpdateInterval
        /// reads and writes the timer directly; it only starts once the indicator is attached.
        /// </summary>
        public CurrentDateIndicator() {
            _timer = new CurrentDateTimer(this);
            Time = DateTime.Now;
            UpdateInterval = 60000;
        }

        /// <summary>
        /// Get or set Time date indicator's time.
        /// </summary>
        /// <remarks>
        /// If the Time is not in the TimeControl's Window the date indactor
        /// is ignored by the TimeControl.
        /// </remarks>
        [
            Browsable(false),
            DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
            ]
        public override DateTime Time {
            get {
                return base.Time;
            }
            set {
                base.Time = value;
            }
        }

        /// <summary>
        /// Refreshes Time before starting or stopping the timer, so an attached indicator shows now
        /// at once instead of after the first tick.
        /// </summary>
        protected internal override void SetTimeControl(TimeControl tc) {
            base.SetTimeControl(tc);
            Time = DateTime.Now;
            if (tc == null) {
                _timer.Stop();
            } else {
                _timer.Start();
            }
        }

		/// <summary>
		/// Milliseconds: 60000 moves the line once a minute. The value is passed directly to the
		/// Windows Forms timer, which rejects values of 0 or less.
		/// </summary>
		[
			DefaultValue(60000)
			]
		public int UpdateInterval {
			get {
				return _timer.Interval;
			}
			set {
				_timer.Interval = value;
			}
		}

        private class CurrentDateTimer: System.Windows.Forms.Timer {
            CurrentDateIndicator _indicator;

            public CurrentDateTimer(CurrentDateIndicator indicator) {
                _indicator = indicator;
            }

            /// <summary>
            /// Runs on the UI thread, so setting Time can invalidate the control directly.
            /// </summary>
            protected override void OnTick(EventArgs e) {
                _indicator.Time = DateTime.Now;
            }
        }
    }
}
