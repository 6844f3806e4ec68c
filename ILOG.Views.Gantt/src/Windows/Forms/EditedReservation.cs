/*
 * Holds an editable copy of a reservation's resource and units next to the reservation it was
 * taken from. Each setter stores the value and, while the object sits in an EditedReservationList,
 * reports the change to that list.
 */
using System;
using ILOG.Views.Gantt.Data;

namespace ILOG.Views.Gantt.Windows.Forms
{
    internal class EditedReservation
    {
        private static readonly String newResourceName =
            GanttResourceManager.GetString("newResource");

        private IReservation _reservation;
        private object _resource;
        public EditedReservationList Parent;
        /// <summary>
        /// Units start at 1, and an item built with the parameterless constructor keeps that value
        /// while its resource and original reservation stay null.
        /// </summary>
        private float _units = 1;

        public EditedReservation(IReservation reservation)
        {
            _reservation = reservation;
            _resource = _reservation.Resource;
            _units = _reservation.Units;
        }

        public EditedReservation() {}

        public IReservation OriginalReservation
        {
            get
            {
                return _reservation;
            }
        }

        public object Resource
        {
            get
            {
                return _resource;
            }

            set
            {
                _resource = value;
                if (Parent != null)
                    Parent.EditedReservationChanged(this);
            }
        }

        public float Units
        {
            get
            {
                return _units;
            }

            set
            {
                _units = value;
                if (Parent != null)
                    Parent.EditedReservationChanged(this);
            }
        }
    }
}
