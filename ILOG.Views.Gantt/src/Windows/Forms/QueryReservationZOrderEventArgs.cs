using System;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms {
    /// <summary>
    /// Represents the event data for the @ QueryReservationZOrder event.
    /// </summary>
    public class QueryReservationZOrderEventArgs : EventArgs {
        private int _zOrder;
        private IReservation _reservation;

        /// <summary>
        /// ZOrder starts at 0, so a handler that does not set it leaves the reservation at order 0.
        /// </summary>
        internal QueryReservationZOrderEventArgs (IReservation reservation) {
            _zOrder = 0;
            _reservation = reservation;
        }

        /// <summary>
        /// Returns the reservation.
        /// </summary>
        public IReservation Reservation {
            get {
                return _reservation;
            }
        }

        /// <summary>
        /// Allows the same instance to be reused for another reservation; ZOrder keeps whatever the
        /// previous handler set and is not reset to 0 here.
        /// </summary>
        internal void SetReservation (IReservation reservation) {
            _reservation = reservation;
        }

        /// <summary>
        /// Set or get the ZOrder for the reservation.
        /// </summary>
        public int ZOrder {
            get {
                return _zOrder;
            }
            set {
                _zOrder = value;
            }
        }
    }

}
