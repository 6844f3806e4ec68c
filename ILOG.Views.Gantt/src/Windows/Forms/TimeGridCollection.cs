using System;

using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;

using System.Collections;
using System.Drawing;

using ILOG.Views.Gantt;

namespace ILOG.Views.Gantt.Windows.Forms
{

    // Summary:
    //     Represents a collection of time grids in a Gantt UI control.
    [DesignerSerializer("ILOG.Views.Gantt.Windows.Forms.Design.TimeGridCollectionSerializer", typeof(CodeDomSerializer))]
    [Serializable]
    public class TimeGridCollection : System.Collections.CollectionBase
    {

        private TimeControl _control;

        // 
        // Summary:
        //     Initializes a new instance of the System.Windows.Forms.Gantt.TimeGridCollection
        //     class
        internal TimeGridCollection()
        {
            // A collection with no owner never notifies a control, and grids added to it get a
            // null control.
            _control = null;
        }

        // 
        // Summary:
        //     Initializes a new instance of the System.Windows.Forms.Gantt.TimeGridCollection
        //     class
        // 
        // Parameters:
        //   timeControl:
        //     Owner of this collection
        internal TimeGridCollection(TimeControl timeControl)
        {
            _control = timeControl;
        }

        // 
        // Summary:
        //     Synchronizes the display settings of the grids in this collection with the
        //     grids in the specified collections.
        // 
        // Parameters:
        //   grids:
        //     The collection of grids to be synchronized with this collection.
        public void Synchronize(TimeGridCollection grids)
        {

            int i1, i2;

            // Only DefaultTimeGrid entries take part in synchronization. Other grids are skipped
            // on both sides.
            for (i1 = 0; i1 < Count && !(this[i1] is DefaultTimeGrid); i1++) ;
            // If either side has no DefaultTimeGrid, nothing changes.
            if (i1 == Count)
                return;
            for (i2 = 0; i2 < grids.Count && !(grids[i2] is DefaultTimeGrid); i2++) ;
            if (i2 == grids.Count)
                return;

            DefaultTimeGrid t1 = (DefaultTimeGrid)this[i1];
            DefaultTimeGrid t2 = (DefaultTimeGrid)grids[i2];
            // TimeUnit.None means the grid uses a fixed unit duration, not a calendar unit.
            if (t2.TimeUnit == TimeUnit.None)
                t1.SetUnitDuration(t2.UnitDuration, t2.Steps);
            else
                t1.SetTimeUnit(t2.TimeUnit, t2.Steps);

            // The n-th DefaultTimeGrid here is paired with the n-th one in the source. Extra grids
            // on either side are left unchanged.
            while (true)
            {
                i1++;
                while (i1 < Count && !(this[i1] is DefaultTimeGrid))
                    i1++;
                if (i1 == Count)
                    break;

                i2++;
                while (i2 < grids.Count && !(grids[i2] is DefaultTimeGrid))
                    i2++;
                if (i2 == grids.Count)
                    break;

                t1 = (DefaultTimeGrid)this[i1];
                t2 = (DefaultTimeGrid)grids[i2];
                if (t2.TimeUnit == TimeUnit.None)
                    t1.SetUnitDuration(t2.UnitDuration, t2.Steps);
                else
                    t1.SetTimeUnit(t2.TimeUnit, t2.Steps);
            }
        }

        public void Synchronize(TimeScaleRowCollection rows)
        {

            int i1, i2;

            for (i1 = 0; i1 < Count && !(this[i1] is DefaultTimeGrid); i1++) ;
            if (i1 == Count)
                return;

            // The scale rows are read from last to first, so the first DefaultTimeGrid follows the
            // bottom row.
            i2 = rows.Count - 1;
            if (i2 < 0)
                return;
            if (rows[i2].TimeUnit == TimeUnit.None)
                ((DefaultTimeGrid)this[i1]).SetUnitDuration(rows[i2].UnitDuration, rows[i2].Steps);
            else
                ((DefaultTimeGrid)this[i1]).SetTimeUnit(rows[i2].TimeUnit, rows[i2].Steps);

            while (true)
            {
                i1++;
                while (i1 < Count && !(this[i1] is DefaultTimeGrid))
                    i1++;
                if (i1 == Count)
                    break;

                // Pairing stops when the rows run out. Any DefaultTimeGrid that remains is left
                // unchanged.
                i2--;
                if (i2 < 0)
                    break;

                TimeScaleRow row = rows[i2];

                if (row.TimeUnit == TimeUnit.None)
                    ((DefaultTimeGrid)this[i1]).SetUnitDuration(row.UnitDuration, row.Steps);
                else
                    ((DefaultTimeGrid)this[i1]).SetTimeUnit(row.TimeUnit, row.Steps);
            }

        }

        // 
        // Summary:
        //     Gets a given grid indexed in this collection.
        // 
        // Parameters:
        //   index:
        //     Index of the desired grid
        public TimeGrid this[int index]
        {
            get
            {
                return (TimeGrid) List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        // 
        // Summary:
        //     Adds the specified grid into this collection.
        // 
        // Parameters:
        //   value:
        //     The grid to add
        public int Add(TimeGrid value)
        {
            return List.Add(value);
        }

        // 
        // Summary:
        //     Adds the specified grids into this collection.
        // 
        // Parameters:
        //   value:
        //     The grids to add
        public void AddRange(TimeGrid[] value)
        {
            foreach (TimeGrid g in value)
            {
                Add(g);
            }
        }

        // 
        // Summary:
        //     Adds the specified grids into this collection.
        // 
        // Parameters:
        //   value:
        //     The grids to add
        public void AddRange(TimeGridCollection value)
        {
            foreach (TimeGrid g in value)
            {
                Add(g);
            }
        }

        // 
        // Summary:
        //     Returns whether the given grid belongs to this collection
        // 
        // Parameters:
        //   value:
        //     The grids to search
        public bool Contains(TimeGrid value)
        {
            return List.Contains(value);
        }

        // 
        // Summary:
        //     Copies this collection to a one-dimensional System.Array instance at the
        //     specified index.
        // 
        // Parameters:
        //   array:
        //     The target System.Array instance
        //
        //   index:
        //     The zero-based index in array where copying begins
        public void CopyTo(TimeGrid[] array, int index)
        {
            ((System.Collections.ICollection)List).CopyTo(array, index);
        }

        // 
        // Summary:
        //     Gets the index of the given grid.
        // 
        // Parameters:
        //   value:
        //     The grid to search
        // 
        // Returns:
        //     The zero-based index of value; otherwise, -1 if value is not found
        public int IndexOf(TimeGrid value)
        {
            return List.IndexOf(value);
        }

        // 
        // Summary:
        //     Inserts an item into the collection at the specified index.
        // 
        // Parameters:
        //   index:
        //     The index where the object should be inserted
        // 
        //   value:
        //     The object to insert
        public void Insert(int index, TimeGrid value)
        {
            List.Insert(index, value);
        }

        // 
        // Summary:
        //     Removes the specified grid from this collection.
        // 
        // Parameters:
        //   value:
        //     The grid to remove
        public void Remove(TimeGrid value)
        {
            List.Remove(value);
        }

        protected override void OnClear()
        {
            // Grids are detached before the list is emptied, so none of them keeps a reference to
            // the control.
            foreach (TimeGrid tg in this)
            {
                tg.SetTimeControl(null);
            }
            base.OnClear();
        }
        protected override void OnInsert(int index, Object value)
        {
            ((TimeGrid)value).SetTimeControl(_control);
            base.OnInsert(index, value);
        }
        protected override void OnRemove(int index, Object value)
        {
            ((TimeGrid)value).SetTimeControl(null);
            base.OnRemove(index, value);
        }
        protected override void OnSet(int index, Object oldvalue, Object newvalue)
        {
            // OnSetComplete is called here directly, so notification happens before the grids are
            // swapped. CollectionBase then calls OnSetComplete again after the set.
            base.OnSetComplete(index, oldvalue, newvalue);
            ((TimeGrid)oldvalue).SetTimeControl(null);
            ((TimeGrid)newvalue).SetTimeControl(_control);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            OnCollectionChanged(EventArgs.Empty);
        }
        protected override void OnInsertComplete(int index, object value)
        {
            OnCollectionChanged(EventArgs.Empty);
        }
        protected override void OnClearComplete()
        {
            OnCollectionChanged(EventArgs.Empty);
        }
        protected override void OnRemoveComplete(int index, object value)
        {
            OnCollectionChanged(EventArgs.Empty);
        }

        protected override void OnValidate(Object value)
        {
            base.OnValidate(value);
            // Any object that is not a TimeGrid, including null, is rejected before an insert or
            // set.
            if (!(value is TimeGrid))
                throw new InvalidCastException(
                    "Object is not a TimeGrid instance !");
        }
        protected virtual void OnCollectionChanged(EventArgs e)
        {
            if (_control != null)
            {
                // Passing null tells the control that the collection changed and that no single
                // grid did.
                _control.TimeGridChanged(null);
                _control.Invalidate();
            }
        }
        internal void Paint(Graphics g, RectangleF rect, bool showOnTop)
        {
            // Nothing is painted when the area is empty, which also avoids changing the clip.
            if (rect.Height == 0 || rect.Width == 0)
            {
                return;
            }
            System.Drawing.Region oldClip = g.Clip;
            // Painting is clipped to the given area. The old clip is restored even if a grid
            // throws.
            g.IntersectClip(rect);
            try
            {
                foreach (TimeGrid tg in this)
                {
                    // Paint is called once for the back grids and once for the front grids, and
                    // showOnTop selects which set runs.
                    if (tg.Visible && tg.ShowOnTop == showOnTop)
                    {
                        tg.Paint(g, rect);
                    }
                }
            }
            finally
            {
                g.Clip = oldClip;
            }
        }

    }
}
