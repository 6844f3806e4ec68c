using System;
using System.Collections;

namespace ILOG.Views.Gantt.Data {
  /// <summary>A collection of constraints, the basic implememtation of
  /// the IConstraintCollection.</summary>
  public class BaseConstraintCollection: IConstraintCollection, ICollection, IEnumerable {
    /// <summary>The model.</summary>
    BaseGanttModel _model = null;
    /// <summary>The cells of constraints.</summary>
    Hashtable _cells = new Hashtable();
    /// <summary>The constraints.</summary>
    ILOG.Views.Internal.Collections.LinkedList _list = new ILOG.Views.Internal.Collections.LinkedList();

    /// <summary>
    /// Constructor.
    ///</summary>
    ///<param name="model">The ganttmodel owning this constraint collection.</param>
    protected internal BaseConstraintCollection(BaseGanttModel model): base() {
      _model = model;
    }

    /// <summary>Gets a value indicating whether this instance is synchronized (thread-safe)</summary>
    public bool IsSynchronized { 
      get {
        return _list.IsSynchronized;
      }
    }

    /// <summary>Gets the enumerator.</summary>
    public IEnumerator GetEnumerator() {
      return _list.GetEnumerator();
    }

    /// <summary>Copies the content of this constraint collection to the argument array.</summary>
    ///<param name="array">Array to copy constraints to.</param>
    ///<param name="index">Start index of the array.</param>
    public void CopyTo(Array array, int index) {
      _list.CopyTo(array, index);
    }

    /// <summary>Gets the object to lock to ensure thread synchronisation on this instance.</summary>
    public object SyncRoot {
      get {
        return _list.SyncRoot;
      }
    }

    /// <summary>Returns the number of constraints in this collection.</summary>
    public int Count {
      get {
        return _list.Count;
      }
    }

    /// <summary>Returns the object model that contains this constraint collection.</summary>
    public IGanttModel GanttModel {
      get {
        return _model;
      }
    }

    /// <summary>Returns whether this constraint belongs to this collection.</summary>
    ///<param name="constraint">A constraint.</param>
    public bool Contains(IConstraint constraint) {
      // Membership is checked through the node map, which costs constant time instead of a list
      // scan.
      return _cells.Contains(constraint);
    }

    /// <summary>Removes all the constraints in this collection.</summary>
    public void Clear() {
      // The current contents are snapshotted before the Changing notification. Handlers then
      // receive the full list of constraints being deleted.
      IConstraint[] constraints = new IConstraint[Count];
      CopyTo(constraints, 0);      
      ConstraintsChangeEventArgs e = new ConstraintsChangeEventArgs(constraints, ConstraintsAction.Delete);
      OnConstraintCollectionChanging(e);
      if (e.Cancel) return;
      // The list and the node map are cleared together so Contains stays consistent with
      // enumeration.
      _list.Clear();
      _cells.Clear();
      OnConstraintCollectionChanged(e);
    }

    /// <summary>Adds a constraint to the model.
    /// <br>Calls the OnConstraintsChanging method before adding the constraint,
    /// and the OnConstraintsChanged method after the constraint has been added.
    /// You can override one of those methods to participate to the addition of a
    /// constraint.</summary>
    ///<param name="constraint">A constraint to add to the model.</param>
    ///<see cref="BaseGanttModel#OnConstraintsChanging(ConstraintsChangeEventArgs)"/>
    ///<see cref="BaseGanttModel#OnConstraintsChanged(ConstraintsChangeEventArgs)"/>
    public void Add(IConstraint constraint) {
      AddRange(new IConstraint[]{constraint});
    }

    /// <summary>Removes a constraint from this collection.
    /// <br>Calls the OnConstraintsChanging method before removing the constraint,
    /// and the OnConstraintsChanged method after the constraint has been removed.</summary>
    ///<param name="constraint">Constraint to remove from the model.</param>
    ///<see cref="BaseGanttModel#OnConstraintsChanging(ConstraintsChangeEventArgs)"/>
    ///<see cref="BaseGanttModel#OnConstraintsChanged(ConstraintsChangeEventArgs)"/>
    public void Remove(IConstraint constraint) {
      RemoveConstraints(new IConstraint[]{constraint}, true);
    }

    /// <summary>Adds constraints to the collection.</summary>
    /// <remarks>
    /// <p>Calls the OnConstraintsChanging method before adding the constraints,
    /// and the OnConstraintsChanged method after the constraints have been added.
    /// You can override one of those methods to participate to the addition of
    /// constraints.</p>
    /// </remarks>
    /// <param name="constraints">Constraints to add to the model.</param>
    /// <see cref="BaseGanttModel#OnConstraintsChanging(ConstraintsChangeEventArgs)"/>
    /// <see cref="BaseGanttModel#OnConstraintsChanged(ConstraintsChangeEventArgs)"/>
    public void AddRange(IConstraint[] constraints) {
      // An empty array returns at once with no events. A null array throws NullReferenceException
      // on Length.
      if (constraints.Length == 0) {
        return;
      }
      ConstraintsChangeEventArgs e = new ConstraintsChangeEventArgs(constraints, ConstraintsAction.Add);
      // Cancellation applies to the whole batch: either all constraints are added or none are.
      OnConstraintCollectionChanging(e);
      if (e.Cancel) return;
      for (int k = 0; k < constraints.Length; k++) {
        IConstraint constraint = constraints[k];
        // No duplicate check is made. Adding a constraint that is already present adds a second
        // list node, and the map then keeps only the newest node, so a later remove takes out just
        // one copy.
        ILOG.Views.Internal.Collections.LinkedListNode cell = _list.Append(constraint);
        // The map from constraint to its node is what lets removal unlink in constant time instead
        // of searching the list.
        _cells[constraint] = cell;
      }
      OnConstraintCollectionChanged(e);
    }

    /// <summary>Removes constraints from the collection.
    /// <br>Calls the OnConstraintsChanging method before removing the constraints, and the OnConstraintsChanged method after the constraints have been removed.</summary>
    /// <param name="constraints">The constraints to remove from the model.</param>
    /// <see cref="BaseGanttModel#OnConstraintsChanging(ConstraintsChangeEventArgs)"/>
    /// <see cref="BaseGanttModel#OnConstraintsChanged(ConstraintsChangeEventArgs)"/>
    public void RemoveRange(IConstraint[] constraints) {
      // The public removal always notifies before the change, so it can be cancelled. Only
      // internal callers can skip that step.
      RemoveConstraints(constraints, true);
    }

    /// <summary>Removes constraints.</summary>
    ///<remarks>
    /// <p> Prefer this method to the
    /// BaseConstraintCollection.RemoveRange method when you remove severals
    /// constraints. His notifyBefore parameter let you specify if you want the
    /// OnConstraintChanging to be notified.</p>
    ///</remarks>
    /// <param name="constraints">Constraints to remove from the model.</param>
    /// <param name="notifyBefore">If false the changes of constraints will be notified only by invoking the OnConstraintsChanged method.</param>
    /// <see cref="BaseGanttModel#OnConstraintsChanging(ConstraintsChangeEventArgs)"/>
    /// <see cref="BaseGanttModel#OnConstraintsChanged(ConstraintsChangeEventArgs)"/>
    internal void RemoveConstraints(IConstraint[] constraints, bool notifyBefore) {
      if (constraints.Length == 0) {
        return;
      }
      ConstraintsChangeEventArgs e = new ConstraintsChangeEventArgs(constraints, ConstraintsAction.Delete);
      // With notifyBefore false only the Changed event fires and the removal cannot be cancelled.
      if (notifyBefore) {
        OnConstraintCollectionChanging(e);
        if (e.Cancel) return;
      }
      for (int k = 0; k < constraints.Length; k++) {
        IConstraint constraint = constraints[k];
        ILOG.Views.Internal.Collections.LinkedListNode cell =
        _cells[constraint] as ILOG.Views.Internal.Collections.LinkedListNode;
        // Constraints that are not in the collection are skipped silently. They still appear in
        // the event arguments passed to Changed.
        if (cell != null) {
          _list.RemoveCell(cell);
          _cells.Remove(constraint);
        }
      }
      OnConstraintCollectionChanged(e);
    }

    /// <summary>Called when a collection of constraints are about to change.
    /// <p>Notifies the GanttModel by calling its OnConstraintsChanging method.</p></summary>
    /// <remarks>
    /// <p> This method calls the OnConstraintsChanging method
    /// of the BaseGanttModel class.
    /// The argument of the OnConstraintsChanging method is a
    /// ILOG.Gantt.Data.ConstraintsChangeEventArgs instance
    /// describing the change of the collection of constraint.</p>
    /// <p> This method is automatically called when one or several properties of this instance are about to be modified. It supports cancellation
    /// of the modification in which case the Cancel property of the ConstraintsChangeEventArgs argument of the method must be set to true.</p>
    /// </remarks>
    /// <param name="e">Constraint change argument.</param>
    /// <see cref="BaseConstraintCollection#OnConstraintCollectionChanged_2(ConstraintsChangeEventArgs)"/>
    /// <see cref="BaseGanttModel#OnConstraintsChanging_2(ConstraintsChangeEventArgs)"/>
    /// <see cref="ConstraintsChangeEventArgs"/>
    protected virtual void OnConstraintCollectionChanging(ConstraintsChangeEventArgs e) {
      // Unlike the per-constraint notifications, this has no IsInModel guard. The collection
      // always notifies its model, and _model must not be null here.
      _model.OnConstraintsChanging(e);
    }

    /// <summary>Called when a collection of constraints were just changed.
    /// <p>Notifies the GanttModel of this change by calling its
    /// OnConstraintsChanged method.</p></summary>
    /// <remarks> <p>This method calls the OnConstraintsChanged method
    /// of the BaseGanttModel class.
    /// The argument of the OnConstraintsChanged method is a
    /// ILOG.Gantt.Data.ConstraintsChangeEventArgs instance
    /// describing the change in the collection of constraints.</p>
    /// <p>This method is automatically called when one or several
    /// properties of this instance have been modified.</p></remarks>
    /// <param name="e">Constraint change event.</param>
    /// <see cref="BaseConstraintCollection#OnConstraintCollectionChanging_2(ConstraintsChangeEventArgs)"/>
    /// <see cref="BaseGanttModel#OnConstraintsChanged_2(ConstraintsChangeEventArgs)"/>
    /// <see cref="ConstraintsChangeEventArgs"/>
    protected virtual void OnConstraintCollectionChanged(ConstraintsChangeEventArgs e) {
      _model.OnConstraintsChanged(e);
    }


  }

}
