using System;

namespace ILOG.Views.Windows.Forms
{
    /// <summary>    
    /// used by TableColumn to indicate witch TableColumn has changed and how.
    /// </summary>
    /// <remarks>
    /// This class works just like DataColumnChangeEventArgs or
    /// PropertyChangeEventArgs, see MSDN to see how the Data package works.
    /// </remarks>
    public class TableColumnsChangeEventArgs : EventArgs
    {
        private TableColumnsChangeAction _type;
        private int _index;
        private int _oldIndex;
        private TableColumn[] _objects;

        /// <summary>
        /// For replacements the array holds exactly two entries, old column first and new column
        /// second; OldColumn and NewColumn rely on that order.
        /// </summary>
        internal TableColumnsChangeEventArgs(TableColumnsChangeAction type, int index, TableColumn[] objects)
        {
            _type = type;
            _index = index;
            _objects = objects;
        }

        /// <summary>
        /// Used only for moves: Columns stays null, so handlers of ColumnMoved must read Index and
        /// OldIndex instead.
        /// </summary>
        internal TableColumnsChangeEventArgs(int index, int oldIndex)
        {
            _type = TableColumnsChangeAction.ColumnMoved;
            _index = index;
            _oldIndex = oldIndex;
        }

        /// <summary>
        /// The kind of modification weapplied to the collection.
        /// </summary>
        /// <seealso cref="ILOG.Views.Windows.Forms.TableColumnsChangeAction"/>
        public TableColumnsChangeAction Action
        {
            get { return _type; }
        }

        /// <summary>
        /// The index of the column inserted, removed or where replacement occurs.
        /// </summary>
        public int Index
        {
            get { return _index; }
        }

        /// <summary>
        /// The old index of the moved column.
        /// </summary>
        public int OldIndex
        {
            get { return _oldIndex; }
        }

        /// <summary>
        /// The column inserted or removed or the new column
        /// in the case of replacement.
        /// </summary>        
        public TableColumn[] Columns
        {
            get { return _objects; }
        }

        /// <summary>
        /// The old column in the case of a replacement.
        /// <c>null</c> if the <c>Action</c> is not <c>ColumnReplaced</c>.        
        /// </summary>        
        /// <remarks>
        /// <see cref="ILOG.Views.Windows.Forms.TableColumn"/>.
        /// </remarks>
        /// <seealso cref="ILOG.Views.Windows.Forms.TableColumn"/>
        public TableColumn OldColumn
        {
            get
            {
                // Only ColumnReplaced guarantees a two-entry array; for other actions the array
                // may be null or hold one column, so index 0 is not read.
                if (_type != TableColumnsChangeAction.ColumnReplaced)
                    return null;
                else
                    return _objects[0];
            }
        }

        /// <summary>
        /// The new column in the case of a replacement.
        /// <c>null</c> if the <c>Action</c> is different to <c>ColumnReplaced</c>       
        /// </summary>        
        /// <remarks>
        /// <see cref="ILOG.Views.Windows.Forms.TableColumn"/>.
        /// </remarks>
        /// <seealso cref="ILOG.Views.Windows.Forms.TableColumn"/>
        public TableColumn NewColumn
        {
            get
            {
                // Reading index 1 is valid only for replacements, whose array always carries the
                // new column in the second slot.
                if (_type != TableColumnsChangeAction.ColumnReplaced)
                    return null;
                else
                    return _objects[1];
            }
        }
    }
}
