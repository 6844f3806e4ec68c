// Stand-in for the ILOG Views set base class (ILOG.Views.Internal.Collections.BaseSet), which the
// partial source uses but does not hold. Written from its callers: a set of objects that HashSet
// fills and that callers enumerate.
using System;
using System.Collections;

namespace ILOG.Views.Internal.Collections
{
  /// <summary>
  /// Stand-in: an unordered collection of distinct objects.
  /// </summary>
  public abstract class BaseSet : ICollection, ICloneable
  {
    /// <summary>Adds an object; returns false when it is already held.</summary>
    public abstract bool Add(object o);

    /// <summary>Removes an object; returns false when it was not held.</summary>
    public abstract bool Remove(object o);

    /// <summary>Whether the object is held.</summary>
    public abstract bool Contains(object o);

    /// <summary>Removes all objects.</summary>
    public abstract void Clear();

    public abstract int Count { get; }

    public abstract IEnumerator GetEnumerator();

    public abstract void CopyTo(Array array, int index);

    public virtual bool IsSynchronized { get { return false; } }

    public virtual object SyncRoot { get { return this; } }

    public abstract object Clone();
  }
}
