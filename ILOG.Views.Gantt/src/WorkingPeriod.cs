/*
 * Read-only snapshot of a date range, its working flag and its daily intervals. The constructor
 * clones the array and each WorkingTime, and GetWorkingTimes hands out a new deep copy on each
 * call, so neither the creator nor any reader can change the stored intervals.
 */
namespace ILOG.Views.Gantt {
    public class WorkingPeriod {
        private System.DateTime _startDate;

        private System.DateTime _endDate;

        private bool _working;

        private WorkingTime[] _times;

        internal WorkingPeriod(System.DateTime start, System.DateTime end, bool working, WorkingTime[] times) {
            if (times != null) {
                // Cloning the array alone would still share the elements, so each element is
                // cloned too.
                _times = (WorkingTime[])times.Clone();
                for (int i = 0; i < _times.Length; i++) {
                    _times[i] = (WorkingTime)_times[i].Clone();
                }
            }
            _startDate = start;
            _endDate = end;
            _working = working;
        }

        public bool IsWorking {
            get {
                return _working;
            }
        }

        public WorkingTime[] GetWorkingTimes() {
            // A snapshot built with null times yields an empty array rather than null.
            if (_times == null) {
                return new WorkingTime[0];
            }
            WorkingTime[] copies = (WorkingTime[])_times.Clone();
            for (int i = 0; i < _times.Length; i++) {
                copies[i] = (WorkingTime)copies[i].Clone();
            }
            return copies;
        }

        public System.DateTime EndDate {
            get {
                return _endDate;
            }
        }

        public System.DateTime StartDate {
            get {
                return _startDate;
            }
        }
    }
}
