using System;
using System.Collections;

namespace ILOG.Views.Gantt.Data {
  /// <summary>A collection of reservations, the basic implementation of
  /// IReservationCollection.</summary>
  public class BaseReservationCollection : IReservationCollection, ICollection, IEnumerable {
    
    BaseGanttModel _model = null;
    Hashtable _cells = new Hashtable();
    ILOG.Views.Internal.Collections.LinkedList _list = new ILOG.Views.Internal.Collections.LinkedList();

    /// <summary>Creates a new BaseReservationCollection.</summary>
    /// <param name="model">The ganttmodel that contains this reservation collection.</param>
    protected internal BaseReservationCollection(BaseGanttModel model) : base() {
      _model = model;
    }

    /// <summary>Indicates if the reservation collection is synchronized.</summary>
    public bool IsSynchronized { 
      get {
        return _list.IsSynchronized;
      }
    }

    /// <summary>Gets the enumerator for this collection.</summary>
    public IEnumerator GetEnumerator() {
      return _list.GetEnumerator();
    }

    /// <summary>Copies the reservations of this collection to the target array.</summary>
    /// <param name="array">Target array.</param>
    /// <param name="index">Start index in the target array.</param>
    public void CopyTo(Array array, int index) {
      _list.CopyTo(array, index);
    }

    /// <summary>Gets the object to lock to ensure thread synchronisation on this instance.</summary>
    public object SyncRoot {
      get {
        return _list.SyncRoot;
      }
    }

    /// <summary>Gets the number of reservations in this collection.</summary>
    public int Count {
      get {
        return _list.Count;
      }
    }

    /// <summary>The gantt model for this reservation collection.</summary>
    public IGanttModel GanttModel {
      get {
        return _model;
      }
    }

    /// <summary>Checks whether this collection contains a reservation.</summary>
    /// <param name="reservation">The reservation to look for.</param>
    /// <returns>True if the reservation is in the collection.</returns>
    public bool Contains(IReservation reservation) {
      return _cells.Contains(reservation);
    }

    /// <summary>Removes all the reservations in the collection.</summary>
    public void Clear() {
      // The contents are snapshotted before notifying, so handlers see every reservation about to
      // be removed.
      IReservation[] reservations = new IReservation[Count];
      CopyTo(reservations, 0);      
      ReservationsChangeEventArgs e = new ReservationsChangeEventArgs(reservations, ReservationsAction.Delete);
      OnReservationCollectionChanging(e);
      if (e.Cancel) return;
      // The list and the node map are cleared together to keep Contains consistent with
      // enumeration.
      _list.Clear();
      _cells.Clear();
      OnReservationCollectionChanged(e);
    }

    /// <summary>Adds a reservation to the model.</summary>
    /// <param name="reservation">The reservation to add to this collection.</param>
    public void Add(IReservation reservation) {
      AddRange(new IReservation[]{reservation});
    }

    /// <summary>Removes a reservation.</summary>
    /// <param name="reservation">The reservation to remove of the collection.</param>
    public void Remove(IReservation reservation) {
      RemoveReservations(new IReservation[]{reservation}, true);
    }

    /// <summary>Adds a collection of reservations.</summary>
    /// <param name="reservations">The reservations to add.</param>
    public void AddRange(IReservation[] reservations) {
      // An empty array returns with no events. A null array throws NullReferenceException on
      // Length.
      if (reservations.Length == 0) {
        return;
      }
      ReservationsChangeEventArgs e = new ReservationsChangeEventArgs(reservations, ReservationsAction.Add);
      // Cancellation applies to the whole batch: either all reservations are added or none are.
      OnReservationCollectionChanging(e);
      if (e.Cancel) return;
      for (int k = 0; k < reservations.Length; k++) {
        IReservation reservation = reservations[k];
        // No duplicate check is made. Re-adding a reservation appends a second node, and the map
        // then points only to the newest one.
        ILOG.Views.Internal.Collections.LinkedListNode cell = _list.Append(reservation);
        _cells[reservation] = cell;
      }
      OnReservationCollectionChanged(e);
    }

    /// <summary>Removes a collection of reservations.</summary>
    /// <param name="reservations">The reservations to remove.</param>
    public void RemoveRange(IReservation[] reservations) {
      RemoveReservations(reservations, true);
    }

    /// <summary>Removes reservations.</summary>
    /// <remarks>
    /// <p> Prefer this method to the BaseReservationCollection.RemoveRange method when you remove several reservations. His notifyBefore parameter gives you the possibility to notify changes of the reservations.</p>
    /// </remarks>
    /// <param name="reservations">The reservations to remove.</param>
    /// <param name="notifyBefore">Whether the removals should also be notified before the operation, or only after it.</param>
    internal void RemoveReservations(IReservation[] reservations, bool notifyBefore) {
      if (reservations.Length == 0) {
        return;
      }
      ReservationsChangeEventArgs e = new ReservationsChangeEventArgs(reservations, ReservationsAction.Delete);
      // With notifyBefore false the removal cannot be cancelled and only the Changed event fires.
      if (notifyBefore) {
        OnReservationCollectionChanging(e);
        if (e.Cancel) return;
      }
      for (int k = 0; k < reservations.Length; k++) {
        IReservation reservation = reservations[k];
        ILOG.Views.Internal.Collections.LinkedListNode cell =
        _cells[reservation] as ILOG.Views.Internal.Collections.LinkedListNode;
        // Reservations that are not in the collection are skipped silently but are still reported
        // in the event arguments.
        if (cell != null) {
          _list.RemoveCell(cell);
          _cells.Remove(reservation);
        }
      }
      OnReservationCollectionChanged(e);
    }

    /// <summary>Called when a collection of reservations are about to change.
    /// <p>Notifies the GanttModel by calling its OnReservationsChanging method.</p></summary>
    /// <remarks>
    /// <p> This method calls the OnReservationsChanging method
    /// of the GanttModel class.
    /// The argument of the OnReservationsChanging method is a
    /// ILOG.Gantt.Data.ReservationsChangeEventArgs instance
    /// describing the change of the reservation collection.</p>
    /// <p> This method is automatically called when one or several properties of this instance are about to be modified. It supports cancellation
    /// of the modification in which case the Cancel property of the ReservationsChangeEventArgs argument of the method must be set to true.</p>
    /// </remarks>
    /// <param name="e">Reservation change argument.</param>
    /// <see cref="BaseReservationCollection#OnReservationCollectionChanged_2(ReservationsChangeEventArgs)"/>
    /// <see cref="BaseGanttModel#OnReservationsChanging_2(ReservationsChangeEventArgs)"/>
    /// <see cref="ReservationsChangeEventArgs"/>
    protected virtual void OnReservationCollectionChanging(ReservationsChangeEventArgs e) {
      // There is no in-model guard. The collection always notifies its model, so _model must not
      // be null.
      _model.OnReservationsChanging(e);
    }

    /// <summary>Called when a collection of reservations was just changed.
    /// <p>Notifies the GanttModel of this change by calling its
    /// OnReservationsChanged method.</p></summary>
    /// <remarks> <p>This method calls the OnReservationsChanged method
    /// of the BaseGanttModel class.
    /// The argument of the OnReservationsChanged method is a
    /// ILOG.Gantt.Data.ReservationsChangeEventArgs instance
    /// describing the change in the collection of reservations.</p>
    /// <p>This method is automatically called when one or several
    /// properties of this instance have been modified.</p></remarks>
    /// <param name="e">Reservation change event.</param>
    /// <see cref="BaseReservationCollection#OnReservationCollectionChanging_2(ReservationsChangeEventArgs)"/>
    /// <see cref="BaseGanttModel#OnReservationsChanged_2(ReservationsChangeEventArgs)"/>
    /// <see cref="ReservationsChangeEventArgs"/>
    protected virtual void OnReservationCollectionChanged(ReservationsChangeEventArgs e) {
      _model.OnReservationsChanged(e);
    }

  }

}
