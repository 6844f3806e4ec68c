using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using ILOG.Views.Util.Collections;

namespace ILOG.Views.Gantt.Data
{
    // Summary:
    //     A very simple collection of BaseActivity instances.
    //
    // Remarks:
    //  This collection fires an ActivitiesChanged event each time
    //  something changes inside it. In other words, this collection
    //  actually represents an activity children.
    //
    //  In most cases, you should not directly modify this collection.
    //  It is automatically managed when you attach activities to
    //  models or to activities. It it mainly provided here to allow
    //  read access from scripting languages.
    //
    public class BaseActivityCollection : SimpleCollectionBase,
                                          IActivityCollection,
                                          IFormattable
    {
        // Summary:
        //     Creates a new instance of BaseActivityCollection
        //
        // Parameters:
        //   activity:
        //     The parent activity for this collection, or null if this collection represents
        //     the model's children.
        protected internal BaseActivityCollection(BaseActivity activity)
        {
            // _activity must be non-null here, or reading GanttModel throws. The model is captured
            // once, so moving the activity to another model later does not update this collection.
            _activity = activity;
            _model = (BaseGanttModel)_activity.GanttModel;
        }

        // Summary:
        //     Creates a new instance of BaseActivityCollection
        //
        // Parameters:
        //   model:
        //     The parent model for this collection.
        protected internal BaseActivityCollection(BaseGanttModel model)
        {
            _activity = null;
            _model = model;
        }

        //----------------------------------------------------------
        //   Protected Access Methods
        //----------------------------------------------------------
        // Summary:
        //     Access to the inner list of activities (internal use).
        //
        // Remarks:
        //  This should only be used by SimpleActivity and BaseGanttModel.
        //  Its main goal is to allow low-level manipulation of activities
        //  collections, to speed up things when intermediate events are
        //  not desired.
        protected internal ArrayList InnerList
        {
            // Returns the base list directly. Changes made through it skip validation, events,
            // cancel handling and parent updates.
            get
            {
                return base.InnerList;
            }
        }

        //----------------------------------------------------------
        //   IActivityCollection implementation
        //----------------------------------------------------------
        // Summary:
        //     Returns the parent activity for this collection.
        //
        // Remarks:
        //  If this collection is the root collection of all activities in the Gantt model,
        //  this property returns null.
        public IActivity Activity
        {
            get
            {
                return _activity;
            }
        }

        // Summary:
        //     Returns the parent Gantt model for this collection.
        //
        // Remarks:
        //  If the parent activity of this collection is not in any model, this property
        //  returns null.
        public IGanttModel GanttModel
        {
            get
            {
                return _model;
            }
        }

        // Summary:
        //     Access to the activities by index in the list.
        //
        // Parameters:
        //   index:
        //     The index of the activity in this list.
        public IActivity this[int index]
        {
            get
            {
                // The element is cast to IActivity; OnValidate lets only BaseActivity instances
                // in.
                return (IActivity)List[index];
            }
        }

        // Summary:
        //     Appends an activity to the end of this collection.
        //
        // Parameters:
        //   activity:
        //     The activity to append to the end of this list.
        //
        // Returns:
        //     The index of the added activity.
        public int Add(IActivity activity)
        {
            // Goes through List, so validation, the Changing/Changed events and cancellation all
            // apply.
            return List.Add(activity);
        }

        // Summary:
        //     Determines whether the specified activity exists in this list.
        //
        // Parameters:
        //   activity:
        //     The activity to locate in this list.
        //
        // Returns:
        //     true if value is found in this list; otherwise, false.
        public bool Contains(IActivity activity)
        {
            return List.Contains(activity);
        }

        // Summary:
        //     Returns the index of the first occurrence of the specified activity in this
        //     list.
        //
        // Parameters:
        //   activity:
        //     An activity to search for.
        //
        // Returns:
        //     The index of the first occurrence of activity in this list, or -1 if activity
        //     is not found.
        public int IndexOf(IActivity activity)
        {
            return List.IndexOf(activity);
        }

        // Summary:
        //     Inserts the specified activity into this list at the specified index.
        //
        // Parameters:
        //   index:
        //     The zero-based index where activity is to inserted into this list.
        //
        //   activity:
        //     An activity to add.
        public void Insert(int index, IActivity activity)
        {
            List.Insert(index, activity);
        }

        // Summary:
        //     Removes the specified activity from this list.
        //
        // Parameters:
        //   activity:
        //     An activity to remove from this list.
        public void Remove(IActivity activity)
        {
            List.Remove(activity);
        }

        // Summary:
        //     Inserts the specified activities into this list at the specified index.
        //
        // Parameters:
        //   index:
        //     The zero-based index where the activities are to inserted into this list.
        //
        //   activities:
        //     The activities to add.
        public void InsertRange(int index, IActivity[] activities)
        {
            // Cast so the call reaches the base ICollection overload, which routes through
            // OnInsertRange as one event instead of one per item.
            InsertRange(index, (ICollection)activities);
        }

        // Summary:
        //     Appends the specified activities into this list.
        //
        // Parameters:
        //   activities:
        //     The activities to add.
        public void AddRange(IActivity[] activities)
        {
            // Adds all items as a single range event.
            AddRange((ICollection)activities);
        }

        // Summary:
        //     Returns a string, using the default formatting for activities.
        //
        // Returns:
        //     A string containing a comma separated list of the string for
        //     each activity.
        public override string ToString()
        {
            return ToString(null, null);
        }

        // Summary:
        //     Returns a string, using the given formatting for activities.
        //
        // Parameters:
        //   format:
        //     If not null, can be "I" to get the IDs, or "G" to get the string representations.
        //
        // Returns:
        //     A string containing a comma separated list of the activities with the given formatting.
        public string ToString(string format)
        {
            return ToString(format, null);
        }
        // Summary:
        //     Returns a string, using the default formatting for activities.
        //
        // Parameters:
        //   formatProvider:
        //     Not used.
        //
        // Returns:
        //     A string containing a comma separated list of the activities.
        public string ToString(IFormatProvider formatProvider)
        {
            return ToString(null, formatProvider);
        }

        // Summary:
        //     Returns a string, using the given formatting for activities.
        //
        // Parameters:
        //   format:
        //     If not null, can be "I" to get the IDs, or "G" to get the string representations.
        //
        //   formatProvider:
        //     Not used.
        //
        // Returns:
        //     A string containing a comma separated list of the activities with the given formatting.
        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Matches "i" or "I". Any other format, including null, uses each activity's
            // ToString(). The format provider is never used.
            bool forID = (format != null && format == "i") || (format == "I");

            StringBuilder sb = new StringBuilder();
            bool first = true;
            // An empty collection returns an empty string. Items are separated by "," with no
            // spaces.
            foreach (IActivity act in this)
            {
                if (!first)
                {
                    sb.Append(",");
                }
                else
                {
                    first = false;
                }
                sb.Append(forID ? act.ID : act.ToString());
            }
            return sb.ToString();
        }

        //----------------------------------------------------------
        //   Private methods
        //----------------------------------------------------------

        // Summary:
        //     Throws an exception if a change event is already in progress.
        //
        // Remarks:
        //  The event is set when a change occurs, it is thus a mechanism by which we prevent
        //  changes to collections inside the listener of a change event. This typically
        //  result in infinite recursion loops.
        private void CheckNestedModification()
        {
            // _event is non-null only between a pre-change hook and its completion hook. A change
            // made from a handler in that window is rejected.
            if (_event != null)
            {
                throw new NotSupportedException("Nested modifications on a BaseActivity collection are not supported");
            }
        }

        //----------------------------------------------------------
        //   SimpleCollectionBase overrides
        //----------------------------------------------------------
        // Summary:
        //     Ensures the value is valid for this collection.
        //
        // Parameters:
        //   value:
        //     The value to validate.
        protected override void OnValidate(object value)
        {
            // Only BaseActivity is accepted, because the completion hooks call SetParent on each
            // item.
            if (!(value is BaseActivity))
            {
                throw new InvalidCastException("Not a BaseActivity !");
            }
        }

        // Summary:
        //     Performs additional custom processes before clearing the contents of the collection.
        protected override void OnClear()
        {
            // Check that no change operation is already in process on this collection
            CheckNestedModification();
            
            // Save the current list of children in the event in case an undo is necessary
            IActivity[] deleted = new IActivity[Count];
            // The snapshot is taken before clearing, so a cancelled clear can restore the children
            // in their original order.
            InnerList.CopyTo(deleted);
            // Build the change event
            _event = new ActivitiesChangeEventArgs(
                ActivitiesAction.Delete, _activity, 0, deleted);
            // If a Changing handler throws, the operation is aborted and _event is reset so the
            // collection accepts later changes.
            try
            {
                OnActivityCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        // Summary:
        //     Performs additional custom processes after clearing the contents of the collection.
        protected override void OnClearComplete()
        {
            try
            {
                // Cancel can only be set by a Changing handler. The base list has already been
                // changed at this point, so cancelling is done by undoing that change by hand.
                if (_event.Cancel)
                {
                    InnerList.InsertRange(0, _event.Children);
                }

                else
                {
                    // Undo parent change
                    foreach (object o in _event.Children)
                    {
                        BaseActivity activity = (BaseActivity)o;
                        // Parents are cleared only after the clear is accepted, so a cancelled
                        // clear leaves the parent links alone.
                        activity.SetParent(null);
                    }

                    base.OnClearComplete();
                    OnActivityCollectionChanged(_event);
                }
            }
            finally
            {
                // Always runs, even if restoring or notifying throws, so one failure cannot block
                // every later change.
                _event = null;
            }
        }

        // Summary:
        //     Performs additional custom processes before inserting a new element into the
        //     collection.
        //
        // Parameters:
        //   index:
        //     The zero-based index at which to insert value.
        //
        //   value:
        //     The new value of the element at index.
        //
        // Exceptions:
        //   System.ArgumentOutOfRangeException:
        //     index is not a valid index in the ArrayList.
        protected override void OnInsert(int index, object value)
        {
            // Check that no change operation is already in process on this collection
            CheckNestedModification();
            
            // Build the change event
            _event = new ActivitiesChangeEventArgs(
                ActivitiesAction.Add, _activity, index, new IActivity[] { value as IActivity });
            // A throwing handler aborts the insert before the list is changed.
            try
            {
                OnActivityCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        // Summary:
        //     Performs additional custom processes after inserting a new element into the
        //     collection.
        //
        // Parameters:
        //   index:
        //     The zero-based index at which to insert value.
        //
        //   value:
        //     The new value of the element at index.
        //
        // Exceptions:
        //   System.ArgumentOutOfRangeException:
        //     index is not a valid index in the ArrayList.
        protected override void OnInsertComplete(int index, object value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Undoes the insert that the base class has already made at index.
                    InnerList.RemoveAt(index);
                }

                else
                {
                    // Set parent relation ship
                    (value as BaseActivity).SetParent(_activity);
                    // The parent is set before Changed is raised, so listeners see the new parent
                    // link.
                    base.OnInsertComplete(index, value);
                    OnActivityCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        // Summary:
        //     Performs additional custom processes before removing an element from the collection.
        //
        //
        // Parameters:
        //   index:
        //     The zero-based index at which to remove value.
        //
        //   value:
        //     The value of the element to remove at index.
        //
        // Exceptions:
        //   System.ArgumentOutOfRangeException:
        //     index is not a valid index in the ArrayList.
        protected override void OnRemove(int index, object value)
        {
            // Check that no change operation is already in process on this collection
            CheckNestedModification();
            
            // Build the change event
            _event = new ActivitiesChangeEventArgs(
                ActivitiesAction.Delete, _activity, index, new IActivity[] { value as IActivity });
            try
            {
                OnActivityCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        // Summary:
        //     Performs additional custom processes after removing an element from the collection.
        //
        // Parameters:
        //   index:
        //     The zero-based index at which to remove the value.
        //
        //   value:
        //     The value of the element to remove at index.
        //
        // Exceptions:
        //   System.ArgumentOutOfRangeException:
        //     index is not a valid index in the ArrayList.
        protected override void OnRemoveComplete(int index, object value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Puts the removed item back at the same position when the removal is
                    // cancelled.
                    InnerList.Insert(index, value);
                }

                else
                {
                    // Remove parent relation ship
                    (value as BaseActivity).SetParent(null);
                    // Parent is cleared before Changed is raised, so listeners see the item
                    // already detached.
                    base.OnRemoveComplete(index, value);
                    OnActivityCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        // Summary:
        //     Performs additional custom processes before inserting the elements of a collection
        //     into the collection.
        //
        // Parameters:
        //   index:
        //     The zero-based index at which the new elements should be inserted.
        //
        //   value:
        //     The collection whose elements should be inserted into the collection.
        protected override void OnInsertRange(int index, ICollection value)
        {
            // Check that no change operation is already in process on this collection
            CheckNestedModification();

            // Build the change event
            IActivity[] actArray = new IActivity[value.Count];
            // Copies the items, so the event keeps them even if the source collection changes
            // later.
            value.CopyTo(actArray, 0);
            _event = new ActivitiesChangeEventArgs(
                ActivitiesAction.Add, _activity, index, actArray);
            try
            {
                OnActivityCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        // Summary:
        //     Performs additional custom processes after inserting the elements of a collection
        //     into the collection.
        //
        // Parameters:
        //   index:
        //     The zero-based index at which the new elements should be inserted.
        //
        //   value:
        //     The collection whose elements should be inserted into the collection.
        protected override void OnInsertRangeComplete(int index, ICollection value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Removes exactly the inserted block, which sits at index with value.Count
                    // items.
                    InnerList.RemoveRange(index, value.Count);
                }

                else
                {
                    // Setting parents.
                    foreach (BaseActivity act in value)
                    {
                        // The cast to BaseActivity is valid only because each item was checked by
                        // OnValidate.
                        act.SetParent(_activity);
                    }

                    base.OnInsertRangeComplete(index, value);
                    OnActivityCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        // Summary:
        //     Performs additional custom processes before removing a range of elements from
        //     the collection.
        //
        // Parameters:
        //   index:
        //     The zero-based starting index of the range of elements to remove.
        //
        //   value:
        //     The values of the elements at index.
        protected override void OnRemoveRange(int index, ICollection value)
        {
            // Check that no change operation is already in process on this collection
            CheckNestedModification();

            // Build the change event
            IActivity[] actArray = new IActivity[value.Count];
            // Keeps the removed items so a cancel can put them back.
            value.CopyTo(actArray, 0);
            _event = new ActivitiesChangeEventArgs(
                ActivitiesAction.Delete, _activity, index, actArray);
            try
            {
                OnActivityCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        // Summary:
        //     Performs additional custom processes after removing a range of elements from
        //     the collection.
        //
        // Parameters:
        //   index:
        //     The zero-based starting index of the range of elements to remove.
        //
        //   value:
        //     The values of the elements at index.
        protected override void OnRemoveRangeComplete(int index, ICollection value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Puts the removed block back at its original start index.
                    InnerList.InsertRange(index, value);
                }

                else
                {
                    // Undo parent relation
                    foreach (BaseActivity act in value)
                    {
                        act.SetParent(null);
                    }

                    base.OnRemoveRangeComplete(index, value);
                    OnActivityCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        // Summary:
        //     Performs additional custom processes before moving an item from one indedx to another.
        //
        // Parameters:
        //   oldIndex:
        //     The zero-based index to move the item from.
        //
        //   newIndex:
        //     The zero-based index to move the item to.
        protected override void OnMove(int oldIndex, int newIndex)
        {
            // Check that no change operation is already in process on this collection
            CheckNestedModification();
            
            // Build the change event
            _event = new ActivitiesChangeEventArgs(
                this[oldIndex], _activity, oldIndex, _activity, newIndex);
            try
            {
                OnActivityCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        // Summary:
        //     Performs additional custom processes after moving an item from one indedx to another.
        //
        // Parameters:
        //   oldIndex:
        //     The zero-based index to move the item from.
        //
        //   newIndex:
        //     The zero-based index to move the item to.
        protected override void OnMoveComplete(int oldIndex, int newIndex)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Undoes the move by taking the item from newIndex and putting it back at
                    // oldIndex.
                    object obj = InnerList[newIndex];
                    InnerList.RemoveAt(newIndex);
                    InnerList.Insert(oldIndex, obj);
                }

                else
                {
                    base.OnMoveComplete(oldIndex, newIndex);
                    OnActivityCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        //----------------------------------------------------------
        //   Protected methods
        //----------------------------------------------------------
        // Summary:
        //     Must be called every time an event will occur in this collection.
        //
        // Parameters:
        //   e:
        //     The integral event information for the collection event.
        protected virtual void OnActivityCollectionChanging(
            ActivitiesChangeEventArgs e)
        {
            // The model is not notified while the parent activity is not in a model.
            if (_activity == null || _activity.IsInModel)
            {
                // The root collection (_activity null) always notifies. A child collection
                // notifies only while its activity is in a model, because _model may be null
                // otherwise.
                _model.OnActivitiesChanging(e);
            }
        }

        // Summary:
        //     Must be called every time an event completes in this collection.
        //
        // Parameters:
        //   e:
        //     The integral event information for the collection event.
        protected virtual void OnActivityCollectionChanged(
            ActivitiesChangeEventArgs e)
        {
            // The model is not notified while the parent activity is not in a model.
            if (_activity == null || _activity.IsInModel)
            {
                _model.OnActivitiesChanged(e);
            }

            // Only Add and Delete reach the parent activity. A reorder does not change its
            // children set.
            if ((_activity!=null) && (e.Action != ActivitiesAction.Move))
            {
                _activity.OnActivityCollectionChanged();
            }
        }

        //----------------------------------------------------------
        //   Private members
        //----------------------------------------------------------
        private BaseActivity _activity = null;
        private BaseGanttModel _model = null;
        private ActivitiesChangeEventArgs _event = null;

        void IActivityCollection.RemoveRange(int index, int count)
        {
            // Goes through the base range removal, so the OnRemoveRange and OnRemoveRangeComplete
            // hooks apply.
            base.RemoveRange(index, count);
        }
    }//class activity collection
}
