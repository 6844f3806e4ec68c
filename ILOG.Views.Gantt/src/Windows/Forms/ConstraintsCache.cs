using System.Drawing;
using ILOG.Views;
using ILOG.Views.Gantt.Data;
using ILOG.Views.Internal.Drawing;

namespace ILOG.Views.Gantt.Windows.Forms
{
    /// <summary>
    /// Class used by <see cref="ActivitySheet"/> to handle a cache 
    /// of <see cref="IConstraint"/>s.
    /// </summary>
    /// <remarks>
    /// <para> This class is not intended to be subclassed by users.
    /// </para>
    /// </remarks>
    internal sealed class ConstraintsCache
    {
        #region Creating and deleting

        /// <summary>
        /// Construct a new <see cref="ConstraintsCache"/> to cache
        /// constraints drawn by the specified <see cref="ActivitySheet"/>.
        /// </summary>
        /// <param name="sheet">The <see cref="ActivitySheet"/> associated with
        /// the <see cref="ConstraintsCache"/>.
        /// </param>
        public ConstraintsCache(ActivitySheet sheet)
        {
            _sheet = sheet;
        }

        #endregion

        #region Cache maintenance

        /// <summary>
        /// Remove an <see cref="IConstraint"/> from the cache.
        /// </summary>
        /// <remarks> Has no effect if the cache is invalidated.
        /// </remarks>
        /// <param name="c">The <see cref="IConstraint"/> removed.
        /// </param>
        public void Remove(IConstraint c)
        {
            if (_valid)
            {
                // A link whose source or target activity has no row is never cached, so it is
                // skipped here as well.
                int fromIndex = _sheet.GetRowIndex(c.FromActivity);
                if (fromIndex == -1)
                    return;
                int toIndex = _sheet.GetRowIndex(c.ToActivity);
                if (toIndex == -1)
                    return;
                // Nodes store ranges with from no greater than to, so a link pointing upward is
                // stored with its row indexes swapped.
                if (fromIndex < toIndex)
                {
                    _root.Remove(c, fromIndex, toIndex);
                }
                else
                {
                    _root.Remove(c, toIndex, fromIndex);
                }
            }
        }

        /// <summary>
        /// Add a new <see cref="IConstraint"/> in the cache.
        /// </summary>
        /// <remarks> Has no effect if the cache is invalidated.
        /// </remarks>
        /// <param name="c">The <see cref="IConstraint"/> to add.
        /// </param>
        public void Add(IConstraint c)
        {
            if (_valid)
            {
                int fromIndex = _sheet.GetRowIndex(c.FromActivity);
                if (fromIndex == -1)
                    return;
                int toIndex = _sheet.GetRowIndex(c.ToActivity);
                if (toIndex == -1)
                    return;
                if (fromIndex < toIndex)
                {
                    _root.Add(c, fromIndex, toIndex);
                }
                else
                {
                    _root.Add(c, toIndex, fromIndex);
                }
            }
        }

        /// <summary>
        /// Invalidate the cache.
        /// </summary>
        /// <remarks>
        /// <para> The cache will be rebuilt next time <see cref="Validate"/>
        /// will be called.
        /// </para>
        /// </remarks> 
        public void Invalidate()
        {
            // Dropping the tree means Add and Remove do nothing until Validate rebuilds it from
            // the model.
            _valid = false;
            _root = null;
        }

        /// <summary>
        /// Validate the cache is valid.
        /// </summary>
        /// <remarks>No effect if the cache is already validated. This method is
        /// called by <see cref="ActivitySheet"/> when the cache is needed.
        /// When this method is called, <see cref="Invalidate"/> must have been
        /// called before to get valid data.
        /// </remarks> 
        public void Validate()
        {
            if (_valid)
                return;

            // The root range ends at RowCount, one past the last row index.
            _root = new ConstraintCacheNode(_sheet, null, 0, _sheet.RowCount);

            // Every model link is indexed again from scratch; links whose activities have no row
            // are left out.
            foreach (IConstraint c in _sheet.GanttModel.Constraints)
            {
                int fromIndex = _sheet.GetRowIndex(c.FromActivity);
                if (fromIndex == -1)
                    continue;
                int toIndex = _sheet.GetRowIndex(c.ToActivity);
                if (toIndex == -1)
                    continue;
                if (fromIndex < toIndex)
                {
                    _root.Add(c, fromIndex, toIndex);
                }
                else
                {
                    _root.Add(c, toIndex, fromIndex);
                }
            }
            _valid = true;
        }

        /// <summary>
        /// Hit test in the specified rectangle and given point 
        /// in the list of all <see cref="IConstraint"/>s.
        /// </summary>
        /// <param name="from">The first row corresponding to the return value.
        /// </param>
        /// <param name="to">The last row corresponding to the return value.
        /// </param>
        /// <param name="g">The <see cref="System.Drawing.Graphics"/> of the 
        /// <see cref="ActivitySheet"/>.
        /// </param>
        /// <param name="p">The point to hit test.
        /// </param>
        /// <returns>
        /// The hit test result if found, <see langword="null"/> otherwise.
        /// </returns> 
        public IConstraint HitTestConstraint(int from, int to, Graphics g, Point p)
        {
            // Builds the tree on demand so a hit test after Invalidate never sees a null root.
            Validate();
            return _root.HitTestConstraint(from, to, g, p);
        }

        /// <summary>
        /// Paint all the <see cref="IConstraint"/>s between the 
        /// specified rows.
        /// </summary>
        /// <param name="from">The first row corresponding to paint.
        /// </param>
        /// <param name="to">The last row corresponding to paint.
        /// </param>
        /// <param name="g">The <see cref="System.Drawing.Graphics"/> for painting.
        /// </param>
        /// <param name="pen">The <see cref="System.Drawing.Pen"/> for painting.
        /// </param>
        /// <param name="brush">The <see cref="System.Drawing.Brush"/> for painting.
        /// </param>
        public void Paint(int from, int to, Graphics g, Pen pen, Brush brush)
        {
            Validate();
            _root.Paint(from, to, g, pen, brush);
        }
        #endregion

        #region Private parts

        ActivitySheet _sheet;
        bool _valid;
        ConstraintCacheNode _root;
        #endregion
    }

    internal sealed class ConstraintCacheNode
    {
        #region Creating and deleting

        public ConstraintCacheNode(ActivitySheet sheet, ConstraintCacheNode parent, int from, int to)
        {
            _parent = parent;
            _sheet = sheet;
            _fromIndex = from;
            _toIndex = to;
        }

        #endregion

        #region Public methods

        public IConstraint HitTestConstraint(int from, int to, Graphics g, Point p)
        {
            for (int i = 0; i < _count; i++)
            {
                ConstraintDescr obj = _objects[i];
                // A link matches when its row span overlaps from..to, even if neither of its ends
                // lies inside the range.
                if (obj._to >= from && obj._from <= to
                    && _sheet.HitTestConstraint(g, obj._constraint, p))
                    return obj._constraint;
            }
            // Children are searched only when the requested rows reach their ranges; links held in
            // this node are tested first and the first match wins.
            if (_top != null && from <= _top._toIndex)
            {
                IConstraint result = _top.HitTestConstraint(from, to, g, p);
                if (result != null)
                    return result;
            }
            if (_bottom != null && to >= _bottom._fromIndex)
            {
                IConstraint result = _bottom.HitTestConstraint(from, to, g, p);
                if (result != null)
                    return result;
            }
            return null;
        }

        public void Paint(int from, int to, Graphics g, Pen pen, Brush brush)
        {
            // paint subnodes
            if (_top != null && from <= _top._toIndex)
            {
                _top.Paint(from, to, g, pen, brush);
            }
            if (_bottom != null && to >= _bottom._fromIndex)
            {
                _bottom.Paint(from, to, g, pen, brush);
            }
            // paint wthin node
            Rectangle clip = DrawUtil.CropRectangle(g.ClipBounds);
            for (int i = 0; i < _count; i++)
            {
                ConstraintDescr obj = _objects[i];
                if (obj._to >= from && obj._from <= to)
                    _sheet.PaintConstraint(obj._constraint, g, clip.Top, clip.Bottom, pen, brush);
            }
        }
        #endregion

        #region Cache implementation

        void AddImpl(ConstraintDescr obj)
        {
            if (_objects == null)
            {
                // Starts at 200 slots (MaxObjects / 5) and grows by 200 at a time, so a node
                // holding 1000 links has done four copies.
                _objects = new ConstraintDescr[MaxObjects / 5];
                _count = 0;
            }
            _count++;
            int length = _objects.Length;
            // _count was already raised, so this compares the new size with the old capacity.
            if (_count > length)
            {
                ConstraintDescr[] newObj = new ConstraintDescr[length + MaxObjects / 5];
                System.Array.Copy(_objects, 0, newObj, 0, length);
                _objects = newObj;
            }
            _objects[_count - 1] = obj;
        }

        void Divide()
        {
            int count = _count;
            // Set before redistributing so no later add treats this node as still unsplit and
            // calls Divide again.
            _divided = true;
            if (count == 0)
                return;

            // divide
            ConstraintDescr[] objects = _objects;
            _objects = null;
            _count = 0;
            for (int i = 0; i < count; i++)
            {
                // Re-adding with dividing set skips the capacity test, so each held link goes to a
                // child when it fits one half, or back into this node's emptied array when it
                // spans the middle.
                Add(objects[i], true);
            }
        }

        public void Add(IConstraint obj, int from, int to)
        {
            Add(new ConstraintDescr(obj, from, to), false);
        }

        void Add(ConstraintDescr obj, bool dividing)
        {
            // Below MaxObjects (1000) entries a node keeps every link it is given; only the 1001st
            // add, or any add after the first split, pushes links down into children.
            if (!dividing && _count < MaxObjects && !_divided)
            {
                AddImpl(obj);
                return;
            }
            // Ranges spanning fewer than 6 row indexes are never split, so a node this narrow
            // keeps taking links past MaxObjects and its array just grows.
            if (_toIndex - _fromIndex >= 5)
            {

                // divide in two if necessary
                if (!dividing && !_divided)
                {
                    Divide();
                }

                // middle (an integer!)
                int index = (_fromIndex + _toIndex) / 2;
                if (obj._from > index)
                {
                    if (_bottom == null)
                        _bottom = new ConstraintCacheNode(_sheet, this, index + 1, _toIndex);
                    _bottom.Add(obj, false);
                }
                else if (obj._to <= index)
                {
                    if (_top == null)
                        _top = new ConstraintCacheNode(_sheet, this, _fromIndex, index);
                    _top.Add(obj, false);
                }
                else AddImpl(obj);
            }
            else AddImpl(obj);
        }

        public void Remove(IConstraint obj, int from, int to)
        {
            // Descends only where Add would have put the link: a child is used only when it holds
            // the whole from..to range. Indexes must match the ones used when adding, or the link
            // is missed and stays cached.
            if (_top != null && from >= _top._fromIndex && to <= _top._toIndex)
            {
                _top.Remove(obj, from, to);
                return;
            }
            if (_bottom != null && from >= _bottom._fromIndex && to <= _bottom._toIndex)
            {
                _bottom.Remove(obj, from, to);
                return;
            }
            // need to be removed from this node
            for (int i = 0; i < _count; i++)
            {
                ConstraintDescr item = _objects[i];
                if (item._constraint == obj)
                {
                    if (_count > 1)
                    {
                        // Order inside a node does not matter, so the last entry fills the gap
                        // instead of shifting the array.
                        _objects[i] = _objects[_count - 1];
                        _objects[_count - 1] = null;
                    }
                    _count--;
                    Clean();
                    return;
                }
            }
        }

        void Clean()
        {
            if (_count == 0)
            {
                _objects = null;
                // An emptied leaf unlinks itself from its parent, and Clean goes up the chain so
                // empty ancestors with no children left are dropped too.
                if (_top == null && _bottom == null
                  && _parent != null)
                {
                    if (_parent._top == this)
                        _parent._top = null;
                    else if (_parent._bottom == this)
                        _parent._bottom = null;
                    // Reached only when this node is empty and has no children; the parent checks
                    // its own count and children the same way.
                    _parent.Clean();
                }
            }
        }
        ConstraintDescr[] _objects;
        int _count;
        ConstraintCacheNode _parent;
        ConstraintCacheNode _top;
        ConstraintCacheNode _bottom;
        bool _divided;
        ActivitySheet _sheet;
        int _fromIndex;
        int _toIndex;
        const int MaxObjects = 1000;

        /// <summary>
        /// The row range is kept with the link so tests and removal do not have to look its rows up
        /// again.
        /// </summary>
        private class ConstraintDescr
        {
            public IConstraint _constraint;
            public int _from;
            public int _to;

            public ConstraintDescr(IConstraint constraint, int from, int to)
            {
                _constraint = constraint;
                _from = from;
                _to = to;
            }
        }

        #endregion
    }
}
