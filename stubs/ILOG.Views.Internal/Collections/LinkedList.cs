// Stand-in for the non-generic ILOG Views LinkedList and LinkedListNode
// (ILOG.Views.Internal.Collections), which the partial source uses but does not hold. Written from
// its callers: a doubly linked list whose Append hands back the cell so that it can be removed
// later in constant time.
using System;
using System.Collections;

namespace ILOG.Views.Internal.Collections
{
  /// <summary>
  /// Stand-in: a cell of a <see cref="LinkedList"/>.
  /// </summary>
  public class LinkedListNode
  {
    internal LinkedList _list;
    internal LinkedListNode _prev;
    internal LinkedListNode _next;
    private object _value;

    internal LinkedListNode(LinkedList list, object value)
    {
      _list = list;
      _value = value;
    }

    public object Value
    {
      get { return _value; }
      set { _value = value; }
    }

    public LinkedListNode Next { get { return _next; } }

    public LinkedListNode Previous { get { return _prev; } }
  }

  /// <summary>
  /// Stand-in: a doubly linked list of objects.
  /// </summary>
  public class LinkedList : ICollection
  {
    private LinkedListNode _first;
    private LinkedListNode _last;
    private int _count;

    public LinkedListNode First { get { return _first; } }

    public LinkedListNode Last { get { return _last; } }

    public int Count { get { return _count; } }

    public bool IsSynchronized { get { return false; } }

    public object SyncRoot { get { return this; } }

    /// <summary>Adds the value at the end and returns its cell.</summary>
    public LinkedListNode Append(object value)
    {
      LinkedListNode cell = new LinkedListNode(this, value);
      cell._prev = _last;
      if (_last != null)
        _last._next = cell;
      else
        _first = cell;
      _last = cell;
      _count++;
      return cell;
    }

    /// <summary>Removes a cell of this list.</summary>
    public void RemoveCell(LinkedListNode cell)
    {
      if (cell == null || cell._list != this)
        throw new ArgumentException("The cell does not belong to this list.");
      if (cell._prev != null)
        cell._prev._next = cell._next;
      else
        _first = cell._next;
      if (cell._next != null)
        cell._next._prev = cell._prev;
      else
        _last = cell._prev;
      cell._prev = cell._next = null;
      cell._list = null;
      _count--;
    }

    public void Clear()
    {
      for (LinkedListNode cell = _first; cell != null; )
      {
        LinkedListNode next = cell._next;
        cell._prev = cell._next = null;
        cell._list = null;
        cell = next;
      }
      _first = _last = null;
      _count = 0;
    }

    public IEnumerator GetEnumerator()
    {
      for (LinkedListNode cell = _first; cell != null; cell = cell._next)
        yield return cell.Value;
    }

    public void CopyTo(Array array, int index)
    {
      for (LinkedListNode cell = _first; cell != null; cell = cell._next)
        array.SetValue(cell.Value, index++);
    }
  }
}
