/*
 * Represents one interval within a day, stored both as TimeSpan values and as tick counts for the
 * calendar arithmetic. An end of zero means the following midnight, so (22:00, 0) covers
 * 22:00–24:00. The constructor requires start < end, with both at most 24 hours.
 */
namespace ILOG.Views.Gantt {
    public class WorkingTime : System.ICloneable {
        internal long _startTime;

        internal long _endTime;

        /// <summary>
        /// Precomputed end − start in ticks; 13:00–17:00 gives 4h = 144,000,000,000 ticks.
        /// </summary>
        internal long _duration;

        private System.TimeSpan _start;

        private System.TimeSpan _end;

        public WorkingTime(System.TimeSpan startTime, System.TimeSpan endTime) {
            // This is done before the order check, so (0, 0) becomes a full 0–24h day instead of
            // being rejected.
            if (endTime == System.TimeSpan.Zero) {
                endTime = System.TimeSpan.FromHours(24d);
            }
            if (startTime >= endTime) {
                throw new System.ArgumentException("startTime cannot be bigger or equal to  endTime");
            }
            // TotalHours exactly 24 is allowed, so 24:00 is a valid end.
            if (startTime.TotalHours > 24d) {
                throw new System.ArgumentException("startTime does not specify an hour");
            }
            if (endTime.TotalHours > 24d) {
                throw new System.ArgumentException("endTime does not specify an hour");
            }
            _start = startTime;
            _end = endTime;
            _startTime = startTime.Ticks;
            _endTime = endTime.Ticks;
            _duration = _endTime - _startTime;
        }

        internal long Duration {
            get {
                return _duration;
            }
        }

        public System.TimeSpan StartTime {
            get {
                return _start;
            }
        }

        public System.TimeSpan EndTime {
            get {
                return _end;
            }
        }

        /// <summary>
        /// Every field is a value type, so the memberwise copy is fully independent of the
        /// original.
        /// </summary>
        public virtual object Clone() {
            return MemberwiseClone();
        }
    }
}
