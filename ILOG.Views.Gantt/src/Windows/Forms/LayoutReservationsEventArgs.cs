using System;
using System.Collections;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms {
    /// <summary>
    /// Represents the event data for the @ LayoutReservations event.
    /// </summary>
    public class LayoutReservationsEventArgs : EventArgs {
        private ScheduleSheet.ScheduleSheetRow _row;
        private ICollection _reservations;

        internal LayoutReservationsEventArgs (ScheduleSheet.ScheduleSheetRow row) {
            _row = row;
            // The collection is a live view over the row's graphics, not a copy, so it reflects
            // any change to the row's graphics made while the event is handled.
            _reservations = new ReservationCollection (row);
        }

        /// <summary>
        /// Returns the row containing the reservations to be layed out.
        /// </summary>
        public IResource Resource {
            get {
                return _row.Resource;
            }
        }

        /// <summary>
        /// Returns the collection of reservations to be layed out.
        /// </summary>
        public ICollection Reservations {
            get {
                return _reservations;
            }
        }

        /// <summary>
        /// Returns the y physical position for the reservation at a given
        /// index.
        /// </summary>
        public float GetYPosition(int index) {
            // The index refers to the position in the row's graphics, which is the same order the
            // Reservations collection enumerates, so index i matches the i-th enumerated
            // reservation.
            ScheduleSheet.ReservationGraphicInfo info = (ScheduleSheet.ReservationGraphicInfo)_row.Graphics[index];
            return info.Offset;
        }

        /// <summary>
        /// Sets the y physical position for the reservation at a given
        /// index.
        /// </summary>
        public void SetYPosition(int index, float position) {
            // Writes straight into the row's graphic info, so the new offset takes effect without
            // any further call.
            ScheduleSheet.ReservationGraphicInfo info = (ScheduleSheet.ReservationGraphicInfo)_row.Graphics[index];
            info.Offset = position;
        }

        /// <summary>
        /// Returns the ZOrder position for the reservation at a given
        /// index.
        /// </summary>
        public int GetZOrder(int index) {
            ScheduleSheet.ReservationGraphicInfo info = (ScheduleSheet.ReservationGraphicInfo)_row.Graphics[index];
            return info.zOrder;
        }

        /// <summary>
        /// Sets the ZOrder position for the reservation at a given index.
        /// </summary>
        public void SetZOrder(int index, int zOrder) {
            ScheduleSheet.ReservationGraphicInfo info = (ScheduleSheet.ReservationGraphicInfo)_row.Graphics[index];
            info.zOrder = zOrder;
        }


        /// <summary>
        /// Read-only adapter that exposes each graphic info's Reservation instead of the graphic
        /// info itself; Count and SyncRoot come from the underlying graphics.
        /// </summary>
        private sealed class ReservationCollection : ICollection {
            private ScheduleSheet.ScheduleSheetRow _row;

            public ReservationCollection (ScheduleSheet.ScheduleSheetRow row) {
                _row = row;
            }

            public int Count {
                get {
                    return ((ICollection)_row.Graphics).Count;
                }
            }

            public bool IsSynchronized {
                get {
                    return ((ICollection)_row.Graphics).IsSynchronized;
                }
            }

            public object SyncRoot {
                get {
                    return ((ICollection)_row.Graphics).SyncRoot;
                }
            }

            /// <summary>
            /// Writes one reservation per slot starting at index; the array must have room for
            /// Count elements from index on, or SetValue throws.
            /// </summary>
            public void CopyTo (Array array, int index) {
                foreach (ScheduleSheet.ReservationGraphicInfo info in (IEnumerable)_row.Graphics) {
                    array.SetValue (info.Reservation, index++);
                }
            }
            public IEnumerator GetEnumerator () {
                return new ReservationEnumerator (_row.Graphics);
            }

            private class ReservationEnumerator : IEnumerator {
                private IEnumerator _enumerator;

                public ReservationEnumerator (ICollection collection) {
                    _enumerator = collection.GetEnumerator ();
                }

                public void Reset () {
                    _enumerator.Reset ();
                }

                /// <summary>
                /// Casts the underlying current item, so it is only valid after MoveNext has
                /// returned true.
                /// </summary>
                public object Current {
                    get {
                        ScheduleSheet.ReservationGraphicInfo info = (ScheduleSheet.ReservationGraphicInfo)_enumerator.Current;
                        return info.Reservation;
                    }
                }

                public bool MoveNext () {
                    return _enumerator.MoveNext ();
                }
            }
        }
    }
}
