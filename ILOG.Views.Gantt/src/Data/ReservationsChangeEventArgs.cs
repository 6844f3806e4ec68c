/*
 * Carries one reservation change from a Gantt model: which reservations, what action, and for
 * property changes the property name with its new and old values. The undo manager stores these
 * objects directly as undo entries and reverts them with OldValue. Its Synthetic flag makes the
 * manager skip recording the event.
 */
using System;

namespace ILOG.Views.Gantt.Data
{
  public class ReservationsChangeEventArgs : EventArgs
  {
    /// <summary>
    /// With no arguments the action is Reset and no reservations are set, so Reservation returns
    /// null.
    /// </summary>
    public ReservationsChangeEventArgs()
    {
      _action = ReservationsAction.Reset;
    }
    public ReservationsChangeEventArgs(IReservation reservation,
				       ReservationsAction action)
    {
      _reservations = new IReservation[] {reservation};
      _action = action;
      _property = null;
      _value = null;
    }
    public ReservationsChangeEventArgs(IReservation reservation,
				       string propertyName,
				       object value,
				       object oldValue)
    {
      _reservations = new IReservation[] {reservation};
      _action = ReservationsAction.PropertyChange;
      _property = propertyName;
      _value = value;
      _oldValue = oldValue;
    }
    /// <summary>
    /// With an array, Reservation returns its first element.
    /// </summary>
    public ReservationsChangeEventArgs(IReservation[] reservations,
				       ReservationsAction action)
    {
      _reservations = reservations;
      _action = action;
      _property = null;
      _value = null;
    }
    public IReservation Reservation
    {
      get {return (_reservations == null) ? null : _reservations[0];}
    }
    public IReservation[] Reservations
    {
      get {return _reservations;}
    }
    public ReservationsAction Action
    {
      get {return _action;}
    }
    public string Property
    {
      get {return _property;}
    }
    public object Value
    {
      get {return _value;}
      // Value can be replaced after construction, but OldValue is fixed once set.
      set {_value = value;}
    }
    public object OldValue
    {
      get {return _oldValue;}
    }
    public bool Cancel
    {
      get {return _cancel;}
      set {_cancel = value;}
    }
    public bool Synthetic
    {
      get {return _synthetic;}
      set {_synthetic = value;}
    }
    private IReservation[] _reservations;
    private ReservationsAction _action;
    private string _property;
    private object _value;
    private object _oldValue;
    private bool _cancel = false;
    private bool _synthetic = false;
  }
}
