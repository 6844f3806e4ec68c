using System;
using System.ComponentModel.Design.Serialization;
using System.Collections;
using ILOG.Views;
using ILOG.Views.Windows.Forms.Design;

namespace ILOG.Views.Windows.Forms
{
    /// <summary>
    /// A collection of <a href="ILOG.Views.Windows.Forms.TableColumn.html">TableColumn</a> objects.
    /// </summary>
    [Serializable]
    [DesignerSerializer(typeof(TableColumnsSerializer), typeof(CodeDomSerializer))]
    public class TableColumnCollection : CollectionBase
    {
        /// <summary>
        /// The collection changed event is raised BEFORE
        /// any change occurs on the collection .        
        /// </summary>
        public event TableColumnsChangeEventHandler CollectionChanging;

        /// <summary>
        /// The collection changed event is raised AFTER
        /// all changes have occured on the collection.        
        /// </summary>
        public event TableColumnsChangeEventHandler CollectionChanged;

        /// <summary>
        /// Owning grid, told about every change before any outside listener; null when the
        /// collection was built without one, and then only events are raised.
        /// </summary>
        private TreeTable _treeTable = null;      
        /// <summary>
        /// Snapshot of the columns held between OnClear and OnClearComplete, because the list is
        /// already empty when the completion hook runs.
        /// </summary>
        private TableColumn[] _removedObjects = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        internal TableColumnCollection()
            : base()
        { }

        /// <summary>
        /// Constructor.
        /// </summary>
        internal TableColumnCollection(TreeTable treeTable)
            : base()
        {
            _treeTable = treeTable;
        }

        /// <summary>
        /// Gets or sets the column at a specified index.
        /// </summary>
        public TableColumn this[int index]
        {
            get { return (TableColumn)(this.List[index]); }
            set { List[index] = value; }
        }

        /// <summary>
        /// Moves the column at index oldIndex to newIndex.
        /// </summary>
        /// <param name="oldIndex">The index of the column to move.</param>
        /// <param name="newIndex">The destination index.</param>
        public void Move(int oldIndex, int newIndex)
        {
            // newIndex may equal Count, meaning "move to the end", while oldIndex must name an
            // existing column.
            if (oldIndex < 0 || oldIndex >= Count || newIndex < 0 ||
                newIndex > Count)
                throw new IndexOutOfRangeException(
                    "oldIndex or newIndex is out of range !");

            // Moving a column onto its own index does nothing and raises no events.
            if (oldIndex != newIndex)
            {
                OnMove(oldIndex, newIndex);
                // Works on InnerList so the CollectionBase insert and remove hooks do not fire;
                // listeners see a single move instead of a removal followed by an add.
                object c = InnerList[oldIndex];
                InnerList.RemoveAt(oldIndex);
                // After the removal the list is one shorter, so the index is clamped. Example:
                // with 3 columns, Move(0, 3) removes index 0 leaving 2, then inserts at Min(3, 2)
                // = 2, the end.
                InnerList.Insert(Math.Min(newIndex, InnerList.Count), c);
                OnMoveComplete(oldIndex, newIndex);
            }
        }

        /// <summary>
        /// Adds a <see cref="ILOG.Views.Windows.Forms.TableColumn"/> to the end
        /// of the collection.
        /// </summary>
        /// <param name="value">
        /// The <see cref="ILOG.Views.Windows.Forms.TableColumn"/> object
        /// to add.
        /// </param>
        public int Add(TableColumn value)
        {
            return List.Add(value);
        }

        /// <summary>
        /// Adds a range of <see cref="ILOG.Views.Windows.Forms.TableColumn"/> objects to the end
        /// of the collection.
        /// </summary>
        /// <param name="value">
        /// Array of <see cref="ILOG.Views.Windows.Forms.TableColumn"/> objects.
        /// </param>
        public void AddRange(TableColumn[] value)
        {
            // Goes through InsertRange so a single ColumnsAdded pair of events covers the whole
            // array.
            InsertRange(Count, value);
        }

        /// <summary>
        /// Adds a range of <see cref="ILOG.Views.Windows.Forms.TableColumn"/> objects to the end
        /// of the collection.
        /// </summary>
        /// <param name="value">
        /// Collection of <see cref="ILOG.Views.Windows.Forms.TableColumn"/> objects.
        /// </param>
        public void AddRange(TableColumnCollection value)
        {
            // Copies into an array first so the range events carry their own array rather than the
            // source collection.
            TableColumn[] temp = new TableColumn[value.Count];
            value.CopyTo(temp, 0);
            InsertRange(Count, temp);
        }

        /// <summary>
        /// Determines whether a <see cref="ILOG.Views.Windows.Forms.TableColumn"/>
        /// is in the collection.
        /// </summary>
        /// <param name="value">The value to look for.</param>
        /// <returns>
        /// <c>true</c> if the parameter value is found in the collection,
        /// <c>false</c> otherwise.
        /// </returns>
        public bool Contains(TableColumn value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// Copies the <see cref="ILOG.Views.Windows.Forms.TableColumn"/>s to the specified array.
        /// </summary>        
        public void CopyTo(TableColumn[] array, int index)
        {
            ((ICollection)List).CopyTo(array, index);
        }

        /// <summary>
        /// Searches for the specified <see cref="ILOG.Views.Windows.Forms.TableColumn"/> and
        /// returns the zero-based index of the first occurrence in the collection.
        /// </summary>
        public int IndexOf(TableColumn value)
        {
            return (List.IndexOf(value));
        }
                
        /// <summary>
        /// Inserts a <see cref="ILOG.Views.Windows.Forms.TableColumn"/> into the collection.
        /// </summary>
        public void Insert(int index, TableColumn value)
        {
            List.Insert(index, value);            
        }

        /// <summary>
        /// Removes a <see cref="ILOG.Views.Windows.Forms.TableColumn"/> from the collection.         
        /// </summary>
        public void Remove(TableColumn value)
        {
            List.Remove(value);            
        }

        /// <summary>
        /// Removes a range of <see cref="TableColumn"/> from the collection.
        /// </summary>
        public void RemoveRange(int index, int count)
        {            
            // The removed columns are copied before removal so both the changing and the changed
            // events can still report them.
            TableColumn[] tempObjs = new TableColumn[count];
            InnerList.CopyTo(index, tempObjs, 0, count);
            OnRemoveRange(index, tempObjs);
            // Uses InnerList so per-item OnRemove hooks stay silent and only the ColumnsRemoved
            // range events fire.
            InnerList.RemoveRange(index, count);
            OnRemoveRangeComplete(index, tempObjs);
        }

        /// <summary>
        /// Inserts a range of <see cref="ILOG.Views.Windows.Forms.TableColumn"/> into the collection.
        /// </summary>
        public void InsertRange(int index, TableColumn[] value)
        {
            // Order matters: listeners are told before the list changes, then the columns go into
            // InnerList without per-item events, then completion is reported.
            OnInsertRange(index, value);
            InnerList.InsertRange(index, value);
            OnInsertRangeComplete(index, value);
        }

        /// <summary>
        /// Searches all the <a href="ILOG.Views.Windows.Forms.TableColumn.html">TableColumns</a>
        /// that have the specified mapping name.
        /// </summary>
        public TableColumn[] FindColumnsByMappingName(string name)
        {
            ArrayList cols = new ArrayList();
            // Returns every match, in collection order; the result is an empty array, never null,
            // when nothing matches.
            foreach (TableColumn tc in this)
            {
                if (tc.MappingName == name)
                    cols.Add(tc);
            }
            TableColumn[] result = new TableColumn[cols.Count];
            cols.CopyTo(result);
            return (result);
        }


        #region CollectionChanged

        /// <summary>
        /// Called just before the column collection is modified.      
        /// Call the CollectionChanging Event.
        /// </summary>
        /// <param name="e">an instance of a 
        /// <see cref="ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs"/>.
        /// </param>
        protected virtual void OnCollectionChanging(TableColumnsChangeEventArgs e)
        {
            // The owning grid is notified before external subscribers so it can prepare its state
            // before they run.
            if (_treeTable != null) 
            {
                _treeTable.ColumnCollectionChanging(e);
            }
           if (CollectionChanging != null)
                CollectionChanging(this, e);        
        }
        
        /// <summary>
        /// Called just after the column collection is modified.
        /// Call the CollectionChanged event.
        /// </summary>
        /// <param name="e">
        /// An instance of a <a href="ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs.html">ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs</a>.
        /// </param>
        /// <seealso cref="ILOG.Views.Windows.Forms.TableColumnsChangeEventArgs"/>
        protected virtual void OnCollectionChanged(TableColumnsChangeEventArgs e)
        {
             // The owning grid sees the completed change before external subscribers, so their
             // handlers observe an updated grid.
             if (_treeTable != null) 
            {
                _treeTable.ColumnCollectionChanged(e);
            }
             if (CollectionChanged != null)
                CollectionChanged(this, e);         
        }
        #endregion

        #region Override Method
        /// <summary>
        /// Called just before the collection is cleared.
        /// </summary>
        protected override void OnClear()
        {
            base.OnClear();
            // Taken while the list still holds its items; the same array is reused for the
            // completion event.
            _removedObjects = new TableColumn[base.Count];                        
            List.CopyTo(_removedObjects, 0);            
            TableColumnsChangeEventArgs evt = 
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnsCleared,                 
                0,_removedObjects );
            OnCollectionChanging(evt);
        }

        protected override void OnClearComplete()
        {
            base.OnClearComplete();         
           TableColumnsChangeEventArgs evt =
               new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnsCleared,
               0, _removedObjects);
           OnCollectionChanged(evt);
           // Released after notification so the cleared columns are not kept alive by the
           // collection.
           _removedObjects = null;
        }

        /// <summary>
        /// Called just before an item is inserted in the collection.
        /// </summary>
        protected override void OnInsert(int index, Object value)
        {
            // Reached for Add and Insert through List; the range and move methods bypass this hook
            // and raise their own events.
            base.OnInsert(index, value);
            TableColumnsChangeEventArgs evt = 
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnAdded, index,
                new TableColumn[] {(TableColumn)value });
            OnCollectionChanging(evt);
        }

        protected override void OnInsertComplete(int index, Object value)
        {
            base.OnInsertComplete(index, value);
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnAdded, index,
                new TableColumn[] { (TableColumn)value });
            OnCollectionChanged(evt);
        }

        /// <summary>
        /// Called just before an item is removed from the collection.
        /// </summary>
        protected override void OnRemove(int index, Object value)
        {
            base.OnRemove(index, value);
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnRemoved, index,
                new TableColumn[] { (TableColumn)value });
            OnCollectionChanging(evt);
        }

        protected override void OnRemoveComplete(int index, Object value)
        {
            base.OnRemoveComplete(index, value);
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnRemoved, index,
                new TableColumn[] { (TableColumn)value });
            OnCollectionChanged(evt);
        }

        /// <summary>
        /// Called just before an item is being changed.
        /// </summary>
        protected override void OnSet(int index, Object oldvalue, Object newvalue)
        {
            // The old column goes first and the new one second, matching what OldColumn and
            // NewColumn read.
            base.OnSet(index, oldvalue, newvalue);
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnReplaced, index,
                new TableColumn[] { (TableColumn)oldvalue, (TableColumn)newvalue });
            OnCollectionChanging(evt);
        }

        protected override void OnSetComplete(int index, Object oldvalue, Object newvalue)
        {
            base.OnSetComplete(index, oldvalue, newvalue);
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnReplaced, index,
                new TableColumn[] { (TableColumn)oldvalue, (TableColumn)newvalue });
            OnCollectionChanged(evt);
        }

        /// <summary>
        /// Called just before an range is inserting in the collection.      
        /// </summary>        
        protected virtual void OnInsertRange(int index, ICollection objects)
        {
            // Copied into a typed array so handlers get TableColumn objects whatever collection
            // type was passed in.
            TableColumn[] tcs = new TableColumn[objects.Count];
            objects.CopyTo(tcs, 0);
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnsAdded, index,
                tcs);
            OnCollectionChanging(evt);
        }

        /// <summary>
        /// Called after an range is inserted in the collection.      
        /// </summary>        
        protected virtual void OnInsertRangeComplete(int index, TableColumn[] objects)
        {            
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnsAdded, index,
                objects);
            OnCollectionChanged(evt);
        }

        /// <summary>
        /// Called just before a range is removed from the collection.      
        /// </summary>        
        protected virtual void OnRemoveRange(int index, ICollection objects)
        {
            // Copied into a typed array so handlers receive TableColumn objects even when a
            // general collection is passed.
            TableColumn[] tcs = new TableColumn[objects.Count];
            objects.CopyTo(tcs, 0);
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnsRemoved, index,
                tcs);
            OnCollectionChanging(evt);
        }

        /// <summary>
        /// Called just after a range is removed to the collection.      
        /// </summary>        
        protected virtual void OnRemoveRangeComplete(int index, TableColumn[] objects)
        {
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(TableColumnsChangeAction.ColumnsRemoved, index,
                objects);
            OnCollectionChanged(evt);
        }

        /// <summary>
        /// Called just before colums are moved.      
        /// </summary>  
        protected virtual void OnMove(int oldIndex, int newIndex)
        {
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(oldIndex, newIndex);
            OnCollectionChanging(evt);
        }

        /// <summary>
        /// Called just after colums are moved.      
        /// </summary>  
        protected virtual void OnMoveComplete(int oldIndex, int newIndex)
        {
            TableColumnsChangeEventArgs evt =
                new TableColumnsChangeEventArgs(oldIndex, newIndex);
            OnCollectionChanged(evt);
        }

        #endregion
    }
}
