using System;
using System.Data;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// Provides event data for the <see cref="GanttModelAdapter"/> class.
    /// </summary>
    public class GanttModelAdapterEventArgs : EventArgs
    {
        /// <summary>
        /// Holds a row and its model object together. Both are set only by the constructor, and
        /// neither is checked for null.
        /// </summary>
        private object _entity;
        private DataRow _row;

        /// <summary>
        /// Creates an instance of the <see cref="GanttModelAdapterEventArgs"/> class.
        /// </summary>
        /// <param name="row">A DataRow.</param>
        /// <param name="entity">The Gantt object corresponding to the DataRow.</param>
        public GanttModelAdapterEventArgs(DataRow row, object entity)
        {
            this._row = row;
            this._entity = entity;
        }

        /// <summary>
        /// Returns the entity corresponding to the DataRow the adapter is tempting to fill.
        /// </summary>
        public object Entity
        { get { return _entity; } }

        /// <summary>
        /// Returns the data row the adapter is tempting to fill.
        /// </summary>
        public DataRow DataRow
        { get { return _row; } }
    }
}
