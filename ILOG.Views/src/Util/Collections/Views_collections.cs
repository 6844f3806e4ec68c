using System;
using System.Collections;
using System.ComponentModel;

namespace ILOG.Views.Util.Collections {
	/// <summary>
	/// Simple CollectionBase class with methods for manipulating a range of items.
	/// </summary>
	public class SimpleCollectionBase : CollectionBase {
		/// <summary>
		/// Adds a range of items to the end of the collection.
		/// </summary>
		/// <param name="value">The .NET Collection of values to add to the collection</param>
    /// <exception cref="System.ArgumentException">Any exception
    /// raised while validating the values.</exception>
    /// <exception cref="System.NullReferenceException"><i value</i>
    /// is <b>null</b></exception>
    public void AddRange(ICollection value) {
			InsertRange(Count,value);
		}
    
		/// <summary>
		/// Inserts a range of items to the collection.
    /// The order of the values is preserved.
		/// </summary>
    /// <param name="index">Index where the values are inserted.</param>
		/// <param name="value">The .NET Collection of values to inserted into the collection</param>
    /// <exception cref="System.ArgumentException">Any exception
    /// raised while validating the values.</exception>
    /// <exception cref="System.IndexOutOfRangeException">if <i>index</i> is out of range.</exception>
    /// <exception cref="System.NullReferenceException"><i value</i> is <b>null</b></exception>
		public void InsertRange(int index,ICollection value) {
			// Index may equal Count, which inserts at the end; that is the form AddRange relies
			// on.
			if (index < 0 || index > Count)
        throw new IndexOutOfRangeException("index is out of range !");
			
      // An empty collection raises no hooks and no notices at all.
      if (value.Count > 0) {
				// Every value is validated before anything is inserted, so a rejected value leaves
				// the list unchanged.
				foreach (object o in value)
					OnValidate(o);

				OnInsertRange(index,value);
				// Insertion goes through InnerList, so CollectionBase's per-item OnInsert and
				// OnInsertComplete hooks are not called; the range hooks replace them.
				InnerList.InsertRange(index,value);

				// If the completion hook throws, the inserted block is taken back out so the list
				// returns to its earlier contents before the exception is rethrown.
				try {
					OnInsertRangeComplete(index,value);
				} catch (System.Exception) {
					InnerList.RemoveRange(index,value.Count);
					throw;
				}
			}
		}
    
		/// <summary>
		/// Removes a range of items.
		/// </summary>
    /// <exception cref="System.ArgumentException">Any exception
    /// raised while validating the values.</exception>
    /// <exception cref="System.IndexOutOfRangeException">if <i>index</i> is out of range.</exception>
    /// <exception cref="System.ArgumentOutOfRangeException">if <i>index</i> is out of range.</exception>
    /// <param name="index">Index of the first item to remove.</param>
    /// <param name="count">Number of items to remove.</param>
		public void RemoveRange(int index,int count) {
			// Index equal to Count is accepted, but then only a count of zero passes the next
			// check.
			if (index < 0 || index > Count)
        throw new IndexOutOfRangeException("index is out of range !");
			
			// Count - index is the number of items left from index onward, so the range never runs
			// past the end. For example, with 5 items, index 3 allows a count of at most 2.
			if (count < 0 || (Count - index) < count)
        throw new ArgumentOutOfRangeException("Argument length out of range !");

			if (count > 0) {
				// The removed values are copied out first so the completion hook can still see
				// them after InnerList no longer holds them.
				object[] values = new object[count];
				for (int k = 0; k < count; k++) {
					values[k] = InnerList[index + k];
					OnValidate(values[k]);
				}

				// The hooks get the copied array rather than a view of the list, so that argument
				// stays valid once the items are gone.
				OnRemoveRange(index,values);
				InnerList.RemoveRange(index,count);

				OnRemoveRangeComplete(index,values);
			}
		}

		/// <summary>
		/// Moves an item to a new index.
		/// </summary>
    /// <exception cref="System.IndexOutOfRangeException">if one of the index is out of range.</exception>
    /// <param name="oldIndex">Current index of the item.</param>
		/// <param name="newIndex">New index of the item.</param>
		public void Move(int oldIndex, int newIndex) {
      // An index equal to Count passes this check; for oldIndex that value makes the read of
      // InnerList fail.
      if (oldIndex < 0 || oldIndex > Count || newIndex < 0 || newIndex > Count)
        throw new IndexOutOfRangeException("oldIndex or newIndex is out of range !");
		
			if (oldIndex != newIndex) {
				OnMove(oldIndex,newIndex);
				object o = InnerList[oldIndex];
				InnerList.RemoveAt(oldIndex);
        // The item has already been removed, so the list is one shorter; clamping to the new Count
        // lets newIndex equal to the old Count put the item last.
        InnerList.Insert(Math.Min(newIndex, InnerList.Count), o);
		    OnMoveComplete(oldIndex,newIndex);
			}
		}

		/// <summary>
		/// Called by InsertRange just before the values are inserted into the collection.
		/// </summary>
		protected virtual void OnInsertRange(int index, ICollection value) {}

		/// <summary>
		/// Called by InsertRange just after the values are inserted into the collection.
		/// </summary>
     protected virtual void OnInsertRangeComplete(int index, ICollection value) {}

		/// <summary>
		/// Called by RemoveRange just before the values are removed from the collection.
		/// </summary>
     protected virtual void OnRemoveRange(int index, ICollection value) {}

		/// <summary>
		/// Called by RemoveRange just after the values are removed from the collection.
		/// </summary>
		protected virtual void OnRemoveRangeComplete(int index, ICollection value) {}

		/// <summary>
		/// Called by Move just before the items are moved in the collection.
		/// </summary>
		protected virtual void OnMove(int oldIndex, int newIndex) {}

		/// <summary>
		/// Called by Move just after the items are moved in the collection.
		/// </summary>
		protected virtual void OnMoveComplete(int oldIndex, int newIndex) {}
	}



	/// A CollectionBase that implements methods to be used with DataBinding.
	internal class SimpleBindingCollectionBase: SimpleCollectionBase, IBindingList {

    /// <summary>
    /// Event that is fired when the collection changed.
    /// </summary>
    public event ListChangedEventHandler ListChanged;

		/// <summary>
		/// One shared Reset argument object is reused for every reset notice, since it holds no
		/// per-call state.
		/// </summary>
		private static ListChangedEventArgs ResetEvent = new ListChangedEventArgs(ListChangedType.Reset,-1);


    // IBindingList

		private bool _allowNew = false;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="allowNew">If set to true, allowNew specifies that items can be added to the IBindingList using the AddNew method.</param>
		public SimpleBindingCollectionBase(bool allowNew) {
			_allowNew = allowNew;
		}
	
		bool IBindingList.AllowEdit {
			get {
				return true;
			}
		}

		bool IBindingList.AllowNew {
			get {
				return _allowNew;
			}
		}
												
		bool IBindingList.AllowRemove {
			get {
				return true;
			}
		}

		bool IBindingList.SupportsChangeNotification {
			get {
				return true;
			}
		}

		bool IBindingList.SupportsSearching {
			get {
				return false;
			}
		}

		bool IBindingList.SupportsSorting {
			get {
				return false;
			}
		}

		/// <summary>
		/// Adds a new item to the end of the System.ComponentModel.IBindingList.  
		/// </summary>
		/// <returns>The item that was added to the System.ComponentModel.IBindingList.  </returns>
    public virtual object AddNew() {
			// The base version adds nothing and returns null; subclasses that pass allowNew as
			// true are expected to override it.
			return null;
		}

		bool IBindingList.IsSorted {
			get {
				throw new NotSupportedException();
			}
		}

		ListSortDirection IBindingList.SortDirection {
			get {
				throw new NotSupportedException();
			}
		}		

		PropertyDescriptor IBindingList.SortProperty {
			get {
				throw new NotSupportedException();
			}
		}

		void IBindingList.AddIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}

		void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) {
			throw new NotSupportedException();
		}

		int IBindingList.Find(PropertyDescriptor property, object key) {
			throw new NotSupportedException();
		}

		void IBindingList.RemoveIndex(PropertyDescriptor property) {
			throw new NotSupportedException();
		}
		
		void IBindingList.RemoveSort() {
			throw new NotSupportedException();
		}

		/// <summary>
		/// The handler list is read once, in the null test, and then read again for the call.
		/// </summary>
		protected virtual void OnListChanged(ListChangedEventArgs e) {
			if (ListChanged != null) 
				ListChanged(this,e);
		}

		protected override void OnClearComplete() {
			OnListChanged(ResetEvent);
		}			
	
		protected override void OnInsertComplete (int index, object value) {
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,index));
		}

		protected override void OnRemoveComplete (int index, object value) {
			OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted,index));
		}

		protected override void OnInsertRangeComplete (int index, ICollection value) {
			// When the inserted block is more than half of the new Count, a single Reset is sent
			// instead of one ItemAdded per item. For example, adding 3 items to make 4 gives 0.75,
			// so Reset is sent; adding 1 to make 10 gives 0.1, so one ItemAdded is sent.
			if (((float)value.Count)/Count > 0.5) {
				OnListChanged(ResetEvent);
			} else {
				for (int i = 0; i < value.Count; ++i) {
					// Each notice gives the final position of that item, from index up to index +
					// count - 1.
					OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, i + index));
				}
			}
		}

		protected override void OnRemoveRangeComplete (int index, ICollection value) {
			// Count is already the reduced count here, so removing most of the items gives a large
			// ratio, and emptying the list divides by zero. In float arithmetic that gives
			// Infinity, so Reset is sent.
			if (((float)value.Count)/Count > 0.5) {
				OnListChanged(ResetEvent);
			} else {
				for (int i = 0; i < value.Count; ++i) {
					// Every notice uses index, since the later items shift down by one after each
					// single deletion.
					OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
				}
			}
		}

    protected override void OnMoveComplete(int oldIndex, int newIndex) {
		// A move is always reported as a Reset, never as ItemMoved.
		OnListChanged(ResetEvent);
    }
	}
}


namespace ILOG.Views.Util.Collections {
	internal class NamespaceDoc {}
}
