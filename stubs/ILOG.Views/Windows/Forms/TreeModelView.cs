// Stand-in for ILOG's TreeModelView (ILOG.Views.Windows.Forms), which TreeTable, TreeColumn, the
// row filters and the Gantt tables use but the partial source does not hold. Written from its
// callers: the tree model that a TreeTable shows, seen through a row filter (IRowFilter), a row
// group (IRowGroup) and an order of its own (SortRows, MoveNode). Without any of these the view
// forwards to the model as it is; with one of them NeedsMapping is true and the view's children
// differ from the model's.
using System;
using System.Collections;
using System.ComponentModel;

namespace ILOG.Views.Windows.Forms
{
  public class TreeModelView : ITreeModel
  {
    private static readonly object RootKey = new object();

    private ITreeModel _model;
    private IRowFilter _rowFilter;
    private IRowGroup _rowGroup;
    // Children of each view node, in view order (key RootKey for the root), built on demand.
    private Hashtable _children = new Hashtable();
    // The view parent of nodes under a group, and the groups by their key.
    private Hashtable _parents = new Hashtable();
    private Hashtable _groups = new Hashtable();
    // The orders given by SortRows and MoveNode, by parent.
    private Hashtable _orders = new Hashtable();

    public TreeModelView(ITreeModel model)
    {
      TreeModel = model;
    }

    public event TreeModelChangeEventHandler TreeModelChanged;

    /// <summary>The model seen; setting it moves the change notices to the new one.</summary>
    public ITreeModel TreeModel
    {
      get { return _model; }
      set
      {
        if (_model == value)
          return;
        if (_model != null)
          _model.TreeModelChanged -= new TreeModelChangeEventHandler(OnModelChanged);
        _model = value;
        if (_model != null)
          _model.TreeModelChanged += new TreeModelChangeEventHandler(OnModelChanged);
        _orders.Clear();
        ClearCache();
      }
    }

    /// <summary>The filter that hides rows; null shows them all.</summary>
    public IRowFilter RowFilter
    {
      get { return _rowFilter; }
      set
      {
        if (_rowFilter == value)
          return;
        if (_rowFilter != null)
          _rowFilter.RowFilterChanged -= new EventHandler(OnViewChanged);
        _rowFilter = value;
        if (_rowFilter != null)
          _rowFilter.RowFilterChanged += new EventHandler(OnViewChanged);
        OnViewChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>The grouping of the top-level rows under group nodes; null for none.</summary>
    public IRowGroup RowGroup
    {
      get { return _rowGroup; }
      set
      {
        if (_rowGroup == value)
          return;
        if (_rowGroup != null)
          _rowGroup.RowGroupChanged -= new EventHandler(OnViewChanged);
        _rowGroup = value;
        if (_rowGroup != null)
          _rowGroup.RowGroupChanged += new EventHandler(OnViewChanged);
        OnViewChanged(this, EventArgs.Empty);
      }
    }

    /// <summary>Whether the view's rows differ from the model's (filter, group or own order).</summary>
    public bool NeedsMapping
    {
      get { return _rowFilter != null || _rowGroup != null || _orders.Count != 0; }
    }

    /// <summary>Drops the filter, the group and the view's own order.</summary>
    public void ResetView()
    {
      if (_rowFilter != null)
        _rowFilter.RowFilterChanged -= new EventHandler(OnViewChanged);
      if (_rowGroup != null)
        _rowGroup.RowGroupChanged -= new EventHandler(OnViewChanged);
      _rowFilter = null;
      _rowGroup = null;
      _orders.Clear();
      OnViewChanged(this, EventArgs.Empty);
    }

    /// <summary>Orders the children of node (null: the root) by the value of a property, down to
    /// depth levels (-1: all levels).</summary>
    public void SortRows(object node, string mappingName, bool ascending, int depth)
    {
      SortLevel(node, mappingName, ascending, depth);
      OnViewChanged(this, EventArgs.Empty);
    }

    /// <summary>Orders the children of node (null: the root) with a comparer of rows, down to
    /// depth levels (-1: all levels).</summary>
    public void SortRows(object node, IComparer comparer, int depth)
    {
      SortLevel(node, comparer, depth);
      OnViewChanged(this, EventArgs.Empty);
    }

    private void SortLevel(object node, IComparer comparer, int depth)
    {
      ArrayList children = new ArrayList(ChildrenOf(node));
      if (children.Count == 0)
        return;
      object[] items = children.ToArray();
      MergeSortRows(items, comparer);
      _orders[Key(node)] = new ArrayList(items);
      _children.Remove(Key(node));
      if (depth != 0)
        foreach (object child in items)
          SortLevel(child, comparer, depth < 0 ? depth : depth - 1);
    }

    private static void MergeSortRows(object[] items, IComparer comparer)
    {
      // Stable, so rows that compare equal keep their order.
      ILOG.Views.Internal.MergeSort.Sort(items, comparer);
    }

    private void SortLevel(object node, string mappingName, bool ascending, int depth)
    {
      ArrayList children = new ArrayList(ChildrenOf(node));
      if (children.Count == 0)
        return;
      object[] keys = new object[children.Count];
      for (int i = 0; i < keys.Length; i++)
        keys[i] = new SortKey(ValueOf(children[i], mappingName), i);
      object[] items = children.ToArray();
      Array.Sort(keys, items, new SortKeyComparer(ascending));
      _orders[Key(node)] = new ArrayList(items);
      _children.Remove(Key(node));
      if (depth != 0)
        foreach (object child in items)
          SortLevel(child, mappingName, ascending, depth < 0 ? depth : depth - 1);
    }

    private static object ValueOf(object row, string mappingName)
    {
      if (row == null || mappingName == null)
        return null;
      PropertyDescriptor pd = TypeDescriptor.GetProperties(row).Find(mappingName, false);
      return pd == null ? null : pd.GetValue(row);
    }

    private sealed class SortKey
    {
      public readonly object Value;
      public readonly int Position;

      public SortKey(object value, int position)
      {
        Value = value;
        Position = position;
      }
    }

    private sealed class SortKeyComparer : IComparer
    {
      private readonly bool _ascending;

      public SortKeyComparer(bool ascending)
      {
        _ascending = ascending;
      }

      public int Compare(object x, object y)
      {
        SortKey a = (SortKey)x, b = (SortKey)y;
        int result;
        if (a.Value == null || b.Value == null)
          result = (a.Value == null ? 0 : 1) - (b.Value == null ? 0 : 1);
        else if (a.Value is IComparable && a.Value.GetType() == b.Value.GetType())
          result = ((IComparable)a.Value).CompareTo(b.Value);
        else
          result = String.Compare(a.Value.ToString(), b.Value.ToString(), StringComparison.CurrentCulture);
        if (!_ascending)
          result = -result;
        // Equal values keep their order.
        return result != 0 ? result : a.Position - b.Position;
      }
    }

    /// <summary>Moves node to index among the children of its view parent.</summary>
    public void MoveNode(object node, int index)
    {
      object parent = GetParent(node);
      ArrayList children = new ArrayList(ChildrenOf(parent));
      int old = children.IndexOf(node);
      if (old == -1)
        throw new ArgumentException("The node is not shown by the view.", "node");
      children.RemoveAt(old);
      index = Math.Max(0, Math.Min(index, children.Count));
      children.Insert(index, node);
      _orders[Key(parent)] = children;
      _children.Remove(Key(parent));
      if (TreeModelChanged != null)
        TreeModelChanged(this, new TreeModelChangeEventArgs(node, parent, old, parent, index));
    }

    #region ITreeModel

    public object GetChild(object node, int index)
    {
      return ChildrenOf(node)[index];
    }

    public int GetChildCount(object node)
    {
      return ChildrenOf(node).Count;
    }

    public bool IsLeaf(object node)
    {
      if (node is RowGroupNode)
        return false;
      return _model == null || _model.IsLeaf(node);
    }

    public object GetParent(object node)
    {
      if (node == null || node is RowGroupNode)
        return null;
      if (_rowGroup != null)
      {
        ChildrenOf(null);
        object group = _parents[node];
        if (group != null)
          return group;
      }
      return _model == null ? null : _model.GetParent(node);
    }

    public int GetIndexOfChild(object parent, object child)
    {
      return ChildrenOf(parent).IndexOf(child);
    }

    public bool Contains(object node)
    {
      if (node is RowGroupNode)
        return _groups.ContainsValue(node);
      return _model != null && _model.Contains(node);
    }

    #endregion

    #region View building

    /// <summary>A node of the view that holds the rows of one group.</summary>
    public sealed class RowGroupNode
    {
      private readonly object _group;

      internal RowGroupNode(object group)
      {
        _group = group;
      }

      public object Group
      {
        get { return _group; }
      }

      public override string ToString()
      {
        return _group == null ? String.Empty : _group.ToString();
      }
    }

    private static object Key(object node)
    {
      return node ?? RootKey;
    }

    private ArrayList ChildrenOf(object node)
    {
      ArrayList list = _children[Key(node)] as ArrayList;
      if (list != null)
        return list;
      list = new ArrayList();
      if (_model != null)
      {
        if (node is RowGroupNode)
        {
          // Built with the root.
          ChildrenOf(null);
          list = _children[Key(node)] as ArrayList ?? list;
          return list;
        }
        ArrayList modelChildren = new ArrayList();
        int count = _model.GetChildCount(node);
        for (int i = 0; i < count; i++)
        {
          object child = _model.GetChild(node, i);
          if (_rowFilter == null || _rowFilter.FilterRow(this, child))
            modelChildren.Add(child);
        }
        ArrayList order = _orders[Key(node)] as ArrayList;
        if (order != null)
          modelChildren = Ordered(modelChildren, order);
        if (node == null && _rowGroup != null)
        {
          _parents.Clear();
          Hashtable seen = new Hashtable();
          foreach (object child in modelChildren)
          {
            object group = _rowGroup.GetGroup(this, child);
            if (group == null)
            {
              list.Add(child);
              continue;
            }
            RowGroupNode groupNode = _groups[group] as RowGroupNode;
            if (groupNode == null)
            {
              groupNode = new RowGroupNode(group);
              _groups[group] = groupNode;
            }
            ArrayList members = seen[groupNode] as ArrayList;
            if (members == null)
            {
              members = new ArrayList();
              seen[groupNode] = members;
              list.Add(groupNode);
              _children[groupNode] = members;
            }
            members.Add(child);
            _parents[child] = groupNode;
          }
        }
        else
          list = modelChildren;
      }
      _children[Key(node)] = list;
      return list;
    }

    /// <summary>The children in the given order; children missing from it follow in model order.</summary>
    private static ArrayList Ordered(ArrayList children, ArrayList order)
    {
      ArrayList result = new ArrayList(children.Count);
      Hashtable present = new Hashtable();
      foreach (object child in children)
        present[child] = child;
      foreach (object o in order)
        if (present.ContainsKey(o))
        {
          result.Add(o);
          present.Remove(o);
        }
      foreach (object child in children)
        if (present.ContainsKey(child))
          result.Add(child);
      return result;
    }

    private void ClearCache()
    {
      _children.Clear();
      _parents.Clear();
    }

    private void OnViewChanged(object sender, EventArgs e)
    {
      ClearCache();
      if (TreeModelChanged != null)
        TreeModelChanged(this, new TreeModelChangeEventArgs());
    }

    private void OnModelChanged(object sender, TreeModelChangeEventArgs e)
    {
      ClearCache();
      if (TreeModelChanged == null)
        return;
      // With a mapping, positions in the model are not positions in the view: the view is shown
      // again from the start.
      if (NeedsMapping && e.Action != TreeModelAction.PropertyChange)
        TreeModelChanged(this, new TreeModelChangeEventArgs());
      else
        TreeModelChanged(this, e);
    }

    #endregion
  }
}
