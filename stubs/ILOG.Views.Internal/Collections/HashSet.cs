// Stand-in for the non-generic ILOG Views HashSet (ILOG.Views.Internal.Collections.HashSet), which
// the partial source uses but does not hold. Written from its callers: a set of objects kept in a
// Hashtable.
using System;
using System.Collections;

namespace ILOG.Views.Internal.Collections
{
  /// <summary>
  /// Stand-in: a set of distinct objects kept by hash code.
  /// </summary>
  public class HashSet : BaseSet
  {
    private Hashtable _table;

    public HashSet()
    {
      _table = new Hashtable();
    }

    public HashSet(int capacity)
    {
      _table = new Hashtable(capacity);
    }

    public HashSet(int capacity, float loadFactor)
    {
      _table = new Hashtable(capacity, loadFactor);
    }

    public override bool Add(object o)
    {
      if (_table.ContainsKey(o))
        return false;
      _table.Add(o, o);
      return true;
    }

    public override bool Remove(object o)
    {
      if (!_table.ContainsKey(o))
        return false;
      _table.Remove(o);
      return true;
    }

    public override bool Contains(object o)
    {
      return _table.ContainsKey(o);
    }

    public override void Clear()
    {
      _table.Clear();
    }

    public override int Count { get { return _table.Count; } }

    public override IEnumerator GetEnumerator()
    {
      return _table.Keys.GetEnumerator();
    }

    public override void CopyTo(Array array, int index)
    {
      _table.Keys.CopyTo(array, index);
    }

    public override object Clone()
    {
      HashSet copy = new HashSet(Math.Max(Count, 1));
      foreach (object o in _table.Keys)
        copy._table.Add(o, o);
      return copy;
    }
  }
}
