/*
 * Stores EditedReservation items as an IBindingList so a Windows Forms grid can bind to them,
 * allowing edits, additions and removals but not sorting or searching. Overrides of the
 * CollectionBase hooks keep each stored item's Parent pointing here and clear it when the item
 * leaves, raising a ListChanged event each time. Items report their own property changes through
 * EditedReservationChanged, which raises ItemChanged at the item's index. Both AddNew entry points
 * end in the same explicit interface method.
 */
using System;
using System.ComponentModel;
using System.Collections;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /*
     * An implementation of CollectionBase that wrappes an IReservation collection
     */
    internal class EditedReservationList : System.Collections.CollectionBase,
        System.ComponentModel.IBindingList
    {
        public EditedReservation this[int index]
        {
            get
            {
                return (EditedReservation)List[index];
            }

            set
            {
                List[index] = value;
            }
        }

        public int Add(EditedReservation value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// Delegates to the explicit IBindingList.AddNew, so insertion through List.Add sets the
        /// Parent and raises ItemAdded in OnInsertComplete.
        /// </summary>
        public EditedReservation AddNew()
        {
            return (EditedReservation)((IBindingList)this).AddNew();
        }

        public void Remove(EditedReservation value)
        {
            List.Remove(value);
        }

        protected virtual void OnListChanged(ListChangedEventArgs ev)
        {
            if (onListChanged != null)
                onListChanged(this, ev);
        }

        // Set items' Parent to null in OnClear (before storage is cleared)
        protected override void OnClear()
        {
            // Clear skips OnRemoveComplete for individual items, so each Parent is reset here
            // before storage is emptied; after that the items' setters stop notifying this list.
            foreach (EditedReservation x in List)
            {
                x.Parent = null;
            }
        }

        protected override void OnClearComplete()
        {
            // Listeners get one Reset event with index -1 meaning the whole list changed; a single
            // shared event object serves every clear.
            OnListChanged(resetEvent);
        }

        // Add the new item
        protected override void OnInsertComplete(
            int index, Object value)
        {
            EditedReservation newEdit = (EditedReservation)value;
            newEdit.Parent = this;
            OnListChanged(new ListChangedEventArgs(
                              ListChangedType.ItemAdded, index));
        }

        // Clear the parent
        protected override void OnRemoveComplete(
            int index, Object value)
        {
            EditedReservation oldCust = (EditedReservation)value;
            oldCust.Parent = null;
            OnListChanged(new ListChangedEventArgs(
               ListChangedType.ItemDeleted, index));
        }

        // Swap the parents of the two objects
        protected override void OnSetComplete(
            int index, Object oldValue, Object newValue)
        {
            // Reference comparison: putting the same instance back at its index leaves parents
            // alone and raises nothing.
            if (oldValue != newValue)
            {
                EditedReservation oldCust = (EditedReservation)oldValue;
                EditedReservation newCust = (EditedReservation)newValue;
                oldCust.Parent = null;
                newCust.Parent = this;
                OnListChanged(new ListChangedEventArgs(
                    ListChangedType.ItemAdded, index));
            }
        }

        // Broadcast an "ItemChanged" message
        internal void EditedReservationChanged(EditedReservation cust)
        {
            // If the item is not in the list, IndexOf yields -1 and the event carries that -1 as
            // its index.
            int position = List.IndexOf(cust);
            OnListChanged(
              new ListChangedEventArgs(ListChangedType.ItemChanged, position));
        }

        bool IBindingList.AllowEdit
        {
            get
            {
                return true;
            }
        }

        bool IBindingList.AllowNew
        {
            get
            {
                return true;
            }
        }

        bool IBindingList.AllowRemove
        {
            get
            {
                return true;
            }
        }

        bool IBindingList.SupportsChangeNotification
        {
            get
            {
                return true;
            }
        }

        bool IBindingList.SupportsSearching
        {
            get
            {
                return false;
            }
        }

        bool IBindingList.SupportsSorting
        {
            get
            {
                return false;
            }
        }

        private ListChangedEventArgs resetEvent =
            new ListChangedEventArgs(ListChangedType.Reset, -1);

        /// <summary>
        /// Delegate behind the ListChanged event; it stays null until a handler subscribes, hence
        /// the null check in OnListChanged.
        /// </summary>
        private ListChangedEventHandler onListChanged;
        public event ListChangedEventHandler ListChanged
        {
            add
            {
                onListChanged += value;
            }

            remove
            {
                onListChanged -= value;
            }
        }

        object IBindingList.AddNew()
        {
            // Adding through List.Add triggers OnInsertComplete, so the returned item already has
            // its Parent set and ItemAdded has been raised.
            EditedReservation newEditedReservation = new EditedReservation();
            List.Add(newEditedReservation);
            return newEditedReservation;
        }

        /// <summary>
        /// Every sort, index and search member here throws NotSupportedException, matching
        /// SupportsSorting and SupportsSearching returning false.
        /// </summary>
        bool IBindingList.IsSorted
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        ListSortDirection IBindingList.SortDirection
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        PropertyDescriptor IBindingList.SortProperty
        {
            get
            {
                throw new NotSupportedException();
            }
        }

        void IBindingList.AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.ApplySort(PropertyDescriptor property,
                                    ListSortDirection direction)
        {
            throw new NotSupportedException();
        }

        int IBindingList.Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        void IBindingList.RemoveSort()
        {
            throw new NotSupportedException();
        }
    }
}
