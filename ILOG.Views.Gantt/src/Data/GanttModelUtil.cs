namespace ILOG.Views.Gantt.Data {
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.ComponentModel.Design.Serialization;

  using ILOG.Views.Internal.Collections;

  /// <summary> 
  /// Contains a set of utility functions used in the gantt package.
  /// </summary>
  public sealed class GanttModelUtil {


    #region Private methods

    /// <summary>
    /// Private constructor so the class is never instantiated; every member is static.
    /// </summary>
    private GanttModelUtil() {}

    /// <summary>
    /// Returns the span from the earliest start to the latest end over the collection, widened by
    /// the children of non-summary activities. An empty collection yields DateTimeInterval.Empty.
    /// Otherwise the result is built from the tracked extremes, so a single activity gives exactly
    /// its own interval.
    /// </summary>
    internal static DateTimeInterval ComputeActivityCollectionInterval(IActivityCollection activities) {
      if(activities.Count == 0) {
        return DateTimeInterval.Empty;
      }

      // Seeded with the opposite extremes so the first activity always replaces both bounds.
      DateTime min = DateTime.MaxValue;
      DateTime max = DateTime.MinValue;
      foreach(IActivity a in activities) {
        DateTimeInterval ti = a.TimeInterval;
        // A summary activity's own interval is used as is, so recursion happens only for
        // non-summary parents. For example, a non-summary parent spanning 10:00-12:00 with a child
        // spanning 09:00-11:00 contributes 09:00-12:00.
        if(!a.IsSummary && a.ChildActivities.Count != 0) {
          DateTimeInterval r = ComputeActivityCollectionInterval(a.ChildActivities);
          // Only the local copy ti is widened. The min/max tests below read ti, so the children's
          // span counts toward the result.
          ti.Union(r);
        }
        if(ti.Start < min) {
          min = ti.Start;
        }
        if(ti.End > max) {
          max = ti.End;
        }
      }

      return new DateTimeInterval(min, max);
    }

    /// <summary>
    /// Unions the intervals of the given activities. An empty array returns DateTimeInterval.Empty.
    /// </summary>
    internal static DateTimeInterval MergeActivityIntervals(IActivity[] activities) {
      bool first = true;
      DateTimeInterval result = DateTimeInterval.Empty;
      foreach(IActivity a in activities) {
        // The first interval is taken as the seed instead of being unioned into Empty, so the
        // result does not depend on how Empty combines with other intervals.
        if(first) {
          first = false;
          result = a.TimeInterval;
        } else {
          result.Union(a.TimeInterval);
        }
      }
      return result;
    }

    /// <summary>
    /// Unions the activity intervals of the reservations that have a resource. Reservations whose
    /// Resource is null are ignored. If none qualify, DateTimeInterval.Empty is returned.
    /// </summary>
    internal static DateTimeInterval MergeReservationIntervals(ICollection reservations) {
      DateTimeInterval result = DateTimeInterval.Empty;
      bool first = true;
     
      foreach(IReservation r in reservations) {
        if(r.Resource != null) {
          if(first) {
            result = r.Activity.TimeInterval;
            first = false;
          } else {
            result.Union(r.Activity.TimeInterval);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Unions the activity intervals of the reservations listed on the resource whose Resource is
    /// that same resource. Entries pointing elsewhere are skipped. If none match,
    /// DateTimeInterval.Empty is returned.
    /// </summary>
    internal static DateTimeInterval MergeResourceIntervals(IResource resource) {
      DateTimeInterval result = DateTimeInterval.Empty;
      bool first = true;
     
      foreach(IReservation r in resource.Reservations) {
        if(r.Resource == resource) {
          if(first) {
            result = r.Activity.TimeInterval;
            first = false;
          } else {
            result.Union(r.Activity.TimeInterval);
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Filters by reference equality on Resource and keeps the input order. The result is empty,
    /// never null, when nothing matches.
    /// </summary>
    internal static IReservation[] GetReservations(IReservation[] reservations, 
                                                   IResource resource) {
      ArrayList list = new ArrayList();
      foreach(IReservation reservation in reservations) {
        if(reservation.Resource == resource) {
          list.Add(reservation);
        }
      }
      IReservation[] result = new IReservation[list.Count];
      list.CopyTo(result);
      return result;
    }

    /// <summary>
    /// When from is true, scans activity.FromConstraints; otherwise it scans ToConstraints. A
    /// constraint is violated when the constrained date of ToActivity is strictly earlier than the
    /// reference date of FromActivity. For a SchedulingConstraint the reference date is shifted by
    /// its lag first. Equal dates count as satisfied. Unknown constraint types are never reported.
    /// </summary>
    internal static IConstraint[] GetViolatedConstraints(IActivity activity, bool from) {
      ICollection constraints = from ? activity.FromConstraints : activity.ToConstraints;
      ArrayList list = new ArrayList();
      foreach(IConstraint c in constraints) {
        switch(c.Type) {
        case ConstraintType.EndToStart:
          if(c is SchedulingConstraint) {
            SchedulingConstraint sc = 
              (SchedulingConstraint) c;
            // Example: From ends at 10:00 with a lag of 2h, so To must start at 12:00 or later. A
            // start at 11:00 is reported.
            if(c.ToActivity.StartTime < sc.AddLag(c.FromActivity.EndTime)) { 
              list.Add(c);
            }
          } else if(c.ToActivity.StartTime < c.FromActivity.EndTime) {
            list.Add(c);
          }
          break;
        case ConstraintType.StartToStart:
          if(c is SchedulingConstraint) {
            SchedulingConstraint sc = 
              (SchedulingConstraint) c;
            if(c.ToActivity.StartTime < sc.AddLag(c.FromActivity.StartTime)) {
              list.Add(c);
            }
          } else if(c.ToActivity.StartTime < c.FromActivity.StartTime) {
            list.Add(c);
          }
          break;
        case ConstraintType.EndToEnd:
          if(c is SchedulingConstraint) {
            SchedulingConstraint sc = 
              (SchedulingConstraint) c;
            if(c.ToActivity.EndTime < sc.AddLag(c.FromActivity.EndTime)) {
              list.Add(c);
            }
          } else if(c.ToActivity.EndTime < c.FromActivity.EndTime) {
            list.Add(c);
          }
          break;
        case ConstraintType.StartToEnd:
          if(c is SchedulingConstraint) {
            SchedulingConstraint sc = 
              (SchedulingConstraint) c;
            if(c.ToActivity.EndTime < sc.AddLag(c.FromActivity.StartTime)) {
              list.Add(c);
            }
          } else if(c.ToActivity.EndTime < c.FromActivity.StartTime) {
            list.Add(c);
          }
          break;
        }
      }
      return (IConstraint[]) list.ToArray(typeof(IConstraint));
    }

    /// <summary>
    /// Gets violated constraints for <see cref="IActivity"/>.
    /// </summary>
    /// <param name="activity">Activity from which the violated
    /// constraints must be retrieved.</param>
    /// <returns><see cref="IConstraint"/> instances which are in violation
    /// for <paramref name="activity"/></returns>
    public static IConstraint[] GetViolatedConstraints(IActivity activity) {
      // Incoming and outgoing violations are concatenated in that order. A constraint that appears
      // in both collections of this activity appears twice.
      IConstraint[] inConstraints = GetViolatedConstraints(activity, true);
      IConstraint[] outConstraints = GetViolatedConstraints(activity, false);
      IConstraint[] result = new IConstraint[inConstraints.Length + outConstraints.Length];
      inConstraints.CopyTo(result, 0);
      outConstraints.CopyTo(result, inConstraints.Length);
      return result;
    }
    
    /// <summary>
    /// Walks the activity and its whole subtree once, adding every constraint found on the From and
    /// To sides. The visited set stops re-entry when the same activity is reached through several
    /// inputs.
    /// </summary>
    private static void AddConstraint(IActivity activity,
                                      ILOG.Views.Internal.Collections.HashSet activities,
                                      ILOG.Views.Internal.Collections.HashSet from,
                                      ILOG.Views.Internal.Collections.HashSet to) {
      if(activities.Contains(activity)) {
        return;
      }
      activities.Add(activity);
      foreach(IConstraint constraint in activity.FromConstraints) {
        from.Add(constraint);
      }
      foreach(IConstraint constraint in activity.ToConstraints) {
        to.Add(constraint);
      }
      foreach(IActivity child in activity.ChildActivities) {
        AddConstraint(child, activities, from, to);
      }
    }

    /// <summary>
    /// Returns the constraints found on both the From side and the To side of the given activities
    /// or their descendants. For example, with A linked to B, selecting A and B returns the link,
    /// while selecting only A does not.
    /// </summary>
    internal static IConstraint[] GetConstraints(IActivity[] activities) {
      
      // storing the from and to constraints of the
      // activities and of their child activities
      ILOG.Views.Internal.Collections.HashSet from = new ILOG.Views.Internal.Collections.HashSet();
      ILOG.Views.Internal.Collections.HashSet to = new ILOG.Views.Internal.Collections.HashSet();


      // collecting the set of activities
      ILOG.Views.Internal.Collections.HashSet col = new ILOG.Views.Internal.Collections.HashSet();
      foreach(IActivity activity in activities) {
        AddConstraint(activity, col, from, to);
      }

      // computing the intersection of the 
      // input and output constraints
      ArrayList result = new ArrayList();
      foreach(IConstraint constraint in from) {
        if(to.Contains(constraint)) {
          result.Add(constraint);
        }
      }

      return (IConstraint[]) result.ToArray(typeof(IConstraint));
    }

    /// <summary>
    /// Determines if <paramref name="node"/> is an ancestor
    /// of <paramref name="parent"/>.
    /// </summary>
    /// <param name="parent">Parent resource</param>
    /// <param name="node">Child resource</param>
    /// <returns>True if <paramref name="node"/> is an ancestor of 
    /// <paramref name="parent"/></returns>
    public static bool IsAnAncestorResource(IResource parent, IResource node) {
      if(parent == null || node == null) {
        return false;
      }
      // The node itself is skipped, so a resource is never reported as its own ancestor. The first
      // parent is tested before the loop.
      node = node.Parent;
      if(parent == node) {
        return true;
      }
      // Walks up to the root. The loop ends when Parent returns null, which assumes the parent
      // chain has no cycle.
      while(node != null) {
        node = node.Parent;
        if(node == parent) { 
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Determines if <paramref name="node"/> is an ancestor
    /// of <paramref name="parent"/>.
    /// </summary>
    /// <param name="parent">Parent activity</param>
    /// <param name="node">Child activity</param>
    /// <returns>True if <paramref name="node"/> is an ancestor of 
    /// <paramref name="parent"/></returns>
    public static bool IsAnAncestorActivity(IActivity parent, IActivity node) {
      if(parent == null || node == null) {
        return false;
      }
      // Same upward walk as for resources. An activity is never its own ancestor.
      node = node.Parent;
      if(parent == node) {
        return true;
      }
      while(node != null) {
        node = node.Parent;
        if(node == parent) { 
          return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Removes each resource from whichever collection holds it: the model's root list or its
    /// parent's children. Resources no longer in the model are skipped, including those already
    /// gone because an ancestor earlier in the array was removed.
    /// </summary>
    private static void RemoveResources(IResource[] resources) {
      foreach(IResource o in resources) {
        if(o.IsInModel) {
          IResourceCollection col = o.Parent == null ? o.GanttModel.Resources : o.Parent.ChildResources;
          col.Remove(o);
        }
      }
    }

    /// <summary>
    /// Groups the selection by owning collection. A resource is dropped when it descends from the
    /// last kept resource. This relies on the selection being in tree order, so descendants
    /// directly follow their ancestor; removing the ancestor already takes them. The test only
    /// compares against the most recently kept item.
    /// </summary>
    private static Hashtable BreakSelectedResources(IResource[] resources) {
      Hashtable result = new Hashtable();
      IResource last = null;
      foreach(IResource o in resources) {
        if(o.IsInModel) {
          if(last == null || !IsAnAncestorResource(last, o)) {
            IResource parent = o.Parent;
            IResourceCollection col = parent == null ? o.GanttModel.Resources : parent.ChildResources;
            ArrayList list = result[col] as ArrayList;
            if(list == null) {
              list = new ArrayList();
              result[col] = list;
            }
            list.Add(o);
            last = o;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Removes resources with the least number of range removals. For a selection, items of each
    /// owning collection are ordered by their current index, and runs of adjacent indices are
    /// removed with one RemoveRange each. With sorted true, the lists are taken to be already in
    /// index order.
    /// </summary>
    internal static void RemoveResources(IResource[] resources,
                                         bool isASelection,
                                         bool sorted) {
      if(resources.Length == 0) {
        return;
      }
      // A non-selection or a single item is removed one by one, with no grouping or ancestor
      // filtering.
      if(!isASelection || resources.Length == 1) {
        RemoveResources(resources);
      } else {
        Hashtable breakedResources = BreakSelectedResources(resources);
        foreach(DictionaryEntry entry in breakedResources) {
          ArrayList list = entry.Value as ArrayList;
          IResourceCollection col = entry.Key as IResourceCollection;
          if(!sorted) {
            // The comparer snapshots indices before any removal from col. That matters because
            // later removals shift those indices.
            list.Sort(new CollectionIndexComparer(col));
          }
          int min = -1;
          int max = -1;
          bool first = true;
          foreach(IResource a in list) {
            if(!first) {
              // Extends the current run only while the next item sits right after it. The check
              // reads the live collection, so it stays valid after earlier runs were removed.
              if(max + 1 < col.Count && (object) col[max + 1] == a) {
                max++;
              } else {
                // removing the current interval
                col.RemoveRange(min, max - min + 1);
                first = true;
              }
            }
            if(first) {
              first = false;
              max = min = col.IndexOf(a);
              // The item was grouped under this collection but is not in it. The model changed
              // between grouping and removal.
              if(min == -1) {
                throw new InvalidOperationException("Unable to locate a child !");
              }
            }
          }
          // Flushes the last open run. Without it, the final run of every group would remain.
          if(!first) {
            col.RemoveRange(min, max - min + 1);
          }
        }
      }
    }
    
    /// <summary>
    /// Same as the resource version: each activity is removed from the root list or its parent's
    /// children. Activities no longer in the model are skipped.
    /// </summary>
    private static void RemoveActivities(IActivity[] activities) {
      foreach(IActivity o in activities) {
        if(o.IsInModel) {
          IActivityCollection col = o.Parent == null ? o.GanttModel.Activities : o.Parent.ChildActivities;
          col.Remove(o);
        }
      }
    }

    /// <summary>
    /// Groups the selection by owning collection. An activity is dropped when it descends from the
    /// last kept one. This assumes tree order, so nested items follow their ancestor directly.
    /// </summary>
    private static Hashtable BreakSelectedActivities(IActivity[] activities) {
      Hashtable result = new Hashtable();
      IActivity last = null;
      foreach(IActivity o in activities) {
        if(o.IsInModel) {
          if(last == null || !IsAnAncestorActivity(last, o)) {
            IActivity parent = o.Parent;
            IActivityCollection col = parent == null ? o.GanttModel.Activities : parent.ChildActivities;
            ArrayList list = result[col] as ArrayList;
            if(list == null) {
              list = new ArrayList();
              result[col] = list;
            }
            list.Add(o);
            last = o;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Activity counterpart of RemoveResources. Each owning collection is cleared with one
    /// RemoveRange per run of adjacent indices, and the next index is found again after every
    /// removal.
    /// </summary>
    internal static void RemoveActivities(IActivity[] activities,
                                          bool isASelection,
                                          bool sorted) {
      if(activities.Length == 0) {
        return;
      }
      if(!isASelection || activities.Length == 1) {
        RemoveActivities(activities);
      } else {
        Hashtable breakedActivities = BreakSelectedActivities(activities);
        foreach(DictionaryEntry entry in breakedActivities) {
          ArrayList list = entry.Value as ArrayList;
          IActivityCollection col = entry.Key as IActivityCollection;
          if(!sorted) {
            list.Sort(new CollectionIndexComparer(col));
          }
          int min = -1;
          int max = -1;
          bool first = true;
          foreach(IActivity a in list) {
            if(!first) {
              // The run grows only while the next list item is the element right after the run in
              // the current collection.
              if(max + 1 < col.Count && (object) col[max + 1] == a) {
                max++;
              } else {
                // removing the current interval
                col.RemoveRange(min, max - min + 1);
                first = true;
              }
            }
            if(first) {
              first = false;
              max = min = col.IndexOf(a);
              if(min == -1) {
                throw new InvalidOperationException("Unable to locate a child !");
              }
            }
          }
          if(!first) {
            col.RemoveRange(min, max - min + 1);
          }
        }
      }
    }

    /// <summary>
    /// Orders items by their position in the collection at construction time. Comparing an item
    /// that was not in the collection then unboxes null and throws.
    /// </summary>
    private class CollectionIndexComparer : IComparer {
      private ICollection _collection;
      private Hashtable _indexes = new Hashtable();
      public CollectionIndexComparer(ICollection collection) {
        _collection = collection;
        int i = 0;
        foreach(object o in collection) {
          _indexes[o] = i++;
        }
      }
      public int Compare(object o1, object o2) {
        int i1 = (int) _indexes[o1];
        int i2 = (int) _indexes[o2];
        return i1.CompareTo(i2);
      }
    }

    /// <summary>
    /// Compares items by the value of one property, in reverse when descending. A null value on x,
    /// or a null y value, or values of different runtime types, end in an exception rather than a
    /// defined order.
    /// </summary>
    private class PropertyDescriptorComparer : IComparer {
      public PropertyDescriptorComparer(PropertyDescriptor pd, bool ascending) {
        this._pd = pd;
        this._ascending = ascending;
      }
      public int Compare(object x, object y) {
        object xVal = _pd.GetValue(x);
        object yVal = _pd.GetValue(y);
        // xVal is tested for IComparable and a matching exact type before CompareTo, so mixed
        // types raise InvalidCastException with a message.
        if(xVal is IComparable && yVal.GetType() == xVal.GetType()) {
          int cmp = ((IComparable) xVal).CompareTo(yVal);
          if(!_ascending) {
            return -cmp;
          } else {
            return cmp;
          }
        } else {
          throw new InvalidCastException("Cannot compare objects of different types !");
        }
      }

      private PropertyDescriptor _pd;
      private bool _ascending;
    }


    #endregion

    #region Public methods

    /// <summary>
    /// Sorts <see cref="IActivity"/> instances found
    /// in <paramref name="activities"/> by <paramref name="mappingName"/>.
    /// </summary>
    /// <param name="activities">
    /// <see cref="IActivityCollection"/> to be sorted.
    /// </param>
    /// <param name="mappingName">Sort key.</param>
    /// <param name="ascending">True to set an ascending order.
    /// False, otherwise.</param>
    /// <param name="depth">
    /// Specifies the depth of the sort operation with the following meaning:
    /// <list type="">
    /// <item>- ZERO : No child activities will be sorted.</item>
    /// <item>- POSITIVE : Specifies the levels of child activities (top down) which will be sorted.
    /// In this case, 1 means only child activities of <paramref name="activities"/> will be sorted.</item>
    /// <item>- NEGATIVE : All child activities will be sorted.</item>
    /// </list>
    /// </param> 
    /// <remarks>
    /// The model's constraints are not affected by the sort operation. They remain unchanged.
    /// This means that after sorting, rendering between the activities and the resources
    /// will change, even in the case of unmoved activities.
    /// </remarks>
    public static void SortActivities(IActivityCollection activities, string mappingName, bool ascending, int depth) {
      // An empty collection has no first item to read properties from, so it is left unchanged and
      // the key is not validated.
      if(activities.Count == 0) {
        return;
      }
      // The key is resolved against the first item only, so every item is assumed to expose the
      // same property.
      PropertyDescriptorCollection coll = GanttDescriptor.GetBrowsableProperties(activities[0]);
      PropertyDescriptor pd = coll[mappingName];
      // The property type must implement IComparable; otherwise, or if the name is unknown,
      // ArgumentException names mappingName.
      if(pd != null && typeof(IComparable).IsAssignableFrom(pd.PropertyType)) {
        IComparer cmp = new PropertyDescriptorComparer(pd, ascending);
        SortActivities(activities, cmp, depth);
        return;
      }
      throw new ArgumentException("Cannot sort on " + mappingName + " ! ", "mappingName");
    }

    /// <summary>
    /// Sorts <paramref name="activities"/>. Undo/redo does not track this operation.
    /// </summary>
    /// <param name="activities">
    /// <see cref="IActivityCollection"/> to be sorted.
    /// </param>
    /// <param name="comparer">
    /// <see cref="Comparer"/> that specifies the sort method of the <see cref="IActivity"/>
    /// instances in the collection.
    /// </param>
    /// <param name="depth">
    /// Specifies the depth of the sort operation with the following meaning:
    /// <list type="">
    /// <item>- ZERO : No child activities will be sorted.</item>
    /// <item>- POSITIVE : Specifies the levels of child activities (top down) which will be sorted.
    /// In this case, 1 means only child activities of <paramref name="activities"/> will be sorted.</item>
    /// <item>- NEGATIVE : All child activities will be sorted.</item>
    /// </list>
    /// </param> 
    /// <remarks>
    /// The model's constraints are not affected by the sort operation. They remain unchanged.
    /// This means that after sorting, rendering between the activities and the resources
    /// will change, even in the case of unmoved activities.
    /// </remarks>
    public static void SortActivities(IActivityCollection activities, IComparer comparer, int depth) {
      if(activities.Count == 0) {
        return;
      }
      // Sorts a copy, then moves each activity through the model so that change events fire. Moves
      // happen front to back, so position index is final once visited; an item already there is
      // not moved.
      IGanttModel model = activities.GanttModel;
      IActivity[] list_ = new IActivity[activities.Count];
      activities.CopyTo(list_, 0);
      Array.Sort(list_, comparer);
      int index = 0;
      foreach(IActivity a in list_) {
        // After earlier moves, activities[index] reflects the live collection, so only misplaced
        // items trigger a move.
        if(a != activities[index]) {
          model.MoveActivity(a, a.Parent, index);
        }
        ++index;
      }
      if(depth == 0) {
        // no sort in the child activities
        return;
      }
      foreach(IActivity a in list_) {
        // A negative depth stays negative and recurses through the whole tree. A positive depth
        // counts down until it reaches zero.
        SortActivities(a.ChildActivities, comparer, depth < 0 ? depth : depth - 1);
      }
    }

    /// <summary>
    /// Sorts <see cref="IResource"/> instances in <paramref name="resources"/>
    /// by <paramref name="mappingName"/>. Undo/redo does not track this operation.
    /// </summary>
    /// <param name="resources">
    /// <see cref="IResourceCollection"/> to be sorted.
    /// </param>
    /// <param name="mappingName">Sort key.</param>
    /// <param name="ascending">True to set an ascending order.
    /// False, otherwise.</param>
    /// <param name="depth">
    /// Specifies the depth of the sort operation with the following meaning:
    /// <list type="">
    /// <item>- ZERO : No child resources will be sorted.</item>
    /// <item>- POSITIVE : Specifies the levels of child resources (top down) which will be sorted.
    /// In this case, 1 means only child resources of <paramref name="resources"/> will be sorted.</item>
    /// <item>- NEGATIVE : All child resources will be sorted.</item>
    /// </list>
    /// </param> 
    public static void SortResources(IResourceCollection resources, string mappingName, bool ascending, int depth) {
      if(resources.Count == 0) {
        return;
      }
      // Resolves the key from the first resource only, so all resources are assumed to share the
      // property.
      PropertyDescriptorCollection coll = GanttDescriptor.GetBrowsableProperties(resources[0]);
      PropertyDescriptor pd = coll[mappingName];
      if(pd != null && typeof(IComparable).IsAssignableFrom(pd.PropertyType)) {
        IComparer cmp = new PropertyDescriptorComparer(pd, ascending);
        SortResources(resources, cmp, depth);
        return;
      }
      throw new ArgumentException("Cannot sort on " + mappingName + " ! ", "mappingName");
    }

    /// <summary>
    /// Sorts <paramref name="resources"/>. Undo/redo does not track this operation.
    /// </summary>
    /// <param name="resources">
    /// <see cref="IResourceCollection"/> to be sorted.
    /// </param>
    /// <param name="comparer">
    /// <see cref="Comparer"/> that specifies the sort method of the
    /// <see cref="IResource"/> instances in the collection.
    /// </param>
    /// <param name="depth">
    /// Specifies the depth of the sort operation with the following meaning:
    /// <list type="">
    /// <item>- ZERO : No child resources will be sorted.</item>
    /// <item>- POSITIVE : Specifies the levels of child resources (top down) which will be sorted.
    /// In this case, 1 means only child resources of <paramref name="resources"/> will be sorted.</item>
    /// <item>- NEGATIVE : All child resources will be sorted.</item>
    /// </list>
    /// </param> 
    public static void SortResources(IResourceCollection resources, IComparer comparer, int depth) {
      if(resources.Count == 0) {
        return;
      }
      // Same as the activity sort: a sorted copy, then front-to-back moves through the model for
      // the misplaced items only.
      IGanttModel model = resources.GanttModel;
      IResource[] list_ = new IResource[resources.Count];
      resources.CopyTo(list_, 0);
      Array.Sort(list_, comparer);
      int index = 0;
      foreach(IResource r in list_) {
        if(r != resources[index]) {
          model.MoveResource(r, r.Parent, index);
        }
        ++index;
      }
      if(depth == 0) {
        // no sort in the child resources
        return;
      }
      foreach(IResource r in list_) {
        // A negative depth sorts every level. A positive depth drops by one for each level.
        SortResources(r.ChildResources, comparer, depth < 0 ? depth : depth - 1);
      }
    }


    /// <summary> 
    /// Adds the resources of <paramref name="resources"/> and their
    /// child resources to <paramref name="list"/>, in pre order.
    /// </summary>
    /// <param name="resources"><see cref="IResourceCollection"/> which
    /// contains the resources to be collected.</param>
    /// <param name="list">List receiving the resources.</param>
    private static void GetResources(IResourceCollection resources, ArrayList list) {
      if(resources.Count == 0) {
        return;
      }
      foreach(IResource r in resources) {
        list.Add(r);
        GetResources(r.ChildResources, list);
      }
    }
    
    /// <summary>
    /// Returns all resources from <paramref name="model"/> in an array.
    /// </summary>
    /// <param name="model"><see cref="IGanttModel"/> from which
    /// <see cref="IResource"/> must be extracted from.</param>
    /// <returns>All <see cref="IResource"/> from <paramref name="model"/></returns>
    public static IResource[] GetResources(IGanttModel model) {
      // Pre-order walk over the whole resource tree. 2048 is only an initial capacity, so larger
      // models still work.
      ArrayList list = new ArrayList(2048);
      GetResources(model.Resources, list);
      return (IResource[]) list.ToArray(typeof(IResource));
    }


    private static void GetActivities(IActivityCollection activities, ArrayList list) {
      if(activities.Count == 0) {
        return;
      }
      foreach(IActivity r in activities) {
        list.Add(r);
        GetActivities(r.ChildActivities, list);
      }
    }

    /// <summary>
    /// Returns all activities from <paramref name="model"/> in an array.
    /// </summary>
    /// <param name="model"><see cref="IGanttModel"/> from which
    /// <see cref="IActivity"/> must be extracted from.</param>
    /// <returns>All <see cref="IActivity"/> from <paramref name="model"/></returns>
    public static IActivity[] GetActivities(IGanttModel model) {
      // Pre-order list of all activities, each parent before its children. The capacity is a
      // starting size, not a limit.
      ArrayList list = new ArrayList(2048);
      GetActivities(model.Activities, list);
      return (IActivity[]) list.ToArray(typeof(IActivity));
    }


    /// <summary>
    /// Enumerator that iterates through the activities
    /// of a <see cref="IGanttModel"/>. The enumerator is ordered in pre order.
    /// </summary>
    public class ActivitiesEnumerator : IEnumerator, IDisposable {
      
      public ActivitiesEnumerator(IGanttModel model) {
        _model = model;
      }

      IGanttModel _model;
      public IGanttModel GanttModel {
        get {
          return _model;
        }
      }

      /// <summary>
      /// The subscription to ActivitiesChanged exists only while started and not finished. Reset
      /// and Dispose unsubscribe only in that state, which avoids removing a handler twice.
      /// </summary>
      bool _started = false;
      bool _finished = false;

      /// <summary>
      /// Resets the enumerator to its intial state.
      /// </summary>
      public void Reset() {
        if(_started) {
          _started = false;
          if(!_finished) {
            _model.ActivitiesChanged -= new ActivitiesChangeEventHandler(_model_ActivitiesChanged);
          }
          else {
            _finished = false;
          }
          _modifiedDuringEnumeration = false;
        }
      }

      /// <summary>
      /// Gets the current activity of the enumeration.
      /// </summary>
      public object Current {
        get {
          if(!_started) {
            throw new InvalidOperationException("Enumerator not started !");
          }
          if(_finished) {
            throw new InvalidOperationException("Enumerator is over !");
          }
          return _activities[_index];
        }
      }

      Stack _indices;
      int _index;
      IActivityCollection _activities;

      bool _modifiedDuringEnumeration = false;
      
      /// <summary>
      /// Advances the enumerator to the next activity of the gantt.
      /// </summary>
      /// <returns>True if the activity is valid. False if
      /// the enumerator has passed the end of the collection.</returns>
      public bool MoveNext() {
        if(_finished) {
          throw new InvalidOperationException("Enumerator is over !");
        }
        if(!_started) {
          _started = true;
          _activities = _model.Activities;
          _indices = new Stack();
          _index = 0;
          // Subscribes on the first MoveNext and not in the constructor, so an enumerator that is
          // never advanced holds no handler on the model.
          _model.ActivitiesChanged += new ActivitiesChangeEventHandler(_model_ActivitiesChanged);
        } else {
          if(_modifiedDuringEnumeration) {
            throw new InvalidOperationException("Collection was modified during its enumeration !");
          }
          // Descends into the children of the current activity first, which gives pre order.
          IActivity current = _activities[_index];
          IActivityCollection children = current.ChildActivities;
          if(children.Count != 0) {
            _indices.Push(_index);
            _activities = children;
            _index = 0;
          } else {
            // On leaving the last child, climbs back through the parent collections until a level
            // with a following sibling is found. At the root level the stack is empty and the
            // break lets the index run past the end.
            while(_index + 1 >= _activities.Count) {
              if(_indices.Count == 0) {
                break;
              }
              // The parent collection is rebuilt from the owning activity rather than stored, so
              // only indices are kept on the stack.
              if(_activities.Activity != null && _activities.Activity.Parent != null) {
                _activities = _activities.Activity.Parent.ChildActivities;
              } else {
                _activities = _model.Activities;
              }
              _index = (int) _indices.Pop();
            }
            // When a level is exhausted, moves to the next sibling. If the stack emptied at the
            // root, the index reaches Count and the check below ends the walk.
            _index++;
          }
        }
        // Also covers a model with no root activities. The first call returns false after
        // unsubscribing.
        if(_index >= _activities.Count) {
          _finished = true;
          _model.ActivitiesChanged -= new ActivitiesChangeEventHandler(_model_ActivitiesChanged);
          return false;
        }
        return true;
      }

      /// <summary>
      /// Any action other than PropertyChange marks the walk invalid, because the stored indices
      /// may no longer match the tree.
      /// </summary>
      void _model_ActivitiesChanged(object sender, ActivitiesChangeEventArgs e) {
        if(e.Action != ActivitiesAction.PropertyChange) {
          _modifiedDuringEnumeration = true;
        }
      }

      /// <summary>
      /// Implements the <see cref="IDisposable"/> interface.
      /// </summary>
      public void Dispose() {
        // Unsubscribes only while a walk is in progress. The model is released, so the instance
        // must not be used afterwards.
        if(_started && !_finished) {
          _model.ActivitiesChanged -= new ActivitiesChangeEventHandler(_model_ActivitiesChanged);
        }
        _model = null;
      }
    }

    /// <summary>
    /// Enumerator that iterates through the resources
    /// of a <see cref="IGanttModel"/>. The enumerator is ordered in pre order.
    /// </summary>
    public class ResourcesEnumerator : IEnumerator, IDisposable {
      
      public ResourcesEnumerator(IGanttModel model) {
        _model = model;
      }

      IGanttModel _model;
      public IGanttModel GanttModel {
        get {
          return _model;
        }
      }

      bool _started = false;
      bool _finished = false;

      /// <summary>
      /// Resets the enumerator to its intial state.
      /// </summary>
      public void Reset() {
        // The handler is removed only if the walk had not already finished, since finishing
        // unsubscribes by itself.
        if(_started) {
          _started = false;
          if(!_finished) {
            _model.ResourcesChanged -= new ResourcesChangeEventHandler(_model_ResourcesChanged);
          }
          else {
            _finished = false;
          }
          _modifiedDuringEnumeration = false;
        }
      }

      /// <summary>
      /// Gets the current resource of the enumeration.
      /// </summary>
      public object Current {
        get {
          if(!_started) {
            throw new InvalidOperationException("Enumerator not started !");
          }
          if(_finished) {
            throw new InvalidOperationException("Enumerator is over !");
          }
          return _resources[_index];
        }
      }

      Stack _indices;
      int _index;
      IResourceCollection _resources;

      bool _modifiedDuringEnumeration = false;
      
      /// <summary>
      /// Advances the enumerator to the next resource of the gantt.
      /// </summary>
      /// <returns>True if the resource is valid. False if
      /// the enumerator has passed the end of the collection.</returns>
      public bool MoveNext() {
        if(_finished) {
          throw new InvalidOperationException("Enumerator is over !");
        }
        if(!_started) {
          _started = true;
          _resources = _model.Resources;
          _indices = new Stack();
          _index = 0;
          // Subscribes lazily on the first advance, so an unstarted enumerator holds no reference
          // from the model.
          _model.ResourcesChanged += new ResourcesChangeEventHandler(_model_ResourcesChanged);
        } else {
          if(_modifiedDuringEnumeration) {
            throw new InvalidOperationException("Collection was modified during its enumeration !");
          }
          IResource current = _resources[_index];
          IResourceCollection children = current.ChildResources;
          if(children.Count != 0) {
            _indices.Push(_index);
            _resources = children;
            _index = 0;
          } else {
            // Climbs out of exhausted child levels by restoring the saved index of each parent. It
            // stops at the root when the stack is empty.
            while(_index + 1 >= _resources.Count) {
              if(_indices.Count == 0) {
                break;
              }
              if(_resources.Resource != null && _resources.Resource.Parent != null) {
                _resources = _resources.Resource.Parent.ChildResources;
              } else {
                _resources = _model.Resources;
              }
              _index = (int) _indices.Pop();
            }
            _index++;
          }
        }
        // Ending the walk unsubscribes at once, so a finished enumerator leaves no handler behind.
        if(_index >= _resources.Count) {
          _finished = true;
          _model.ResourcesChanged -= new ResourcesChangeEventHandler(_model_ResourcesChanged);
          return false;
        }
        return true;
      }

      /// <summary>
      /// PropertyChange does not alter the tree shape. Every other action does, so it flags the
      /// walk.
      /// </summary>
      void _model_ResourcesChanged(object sender, ResourcesChangeEventArgs e) {
        if(e.Action != ResourcesAction.PropertyChange) {
          _modifiedDuringEnumeration = true;
        }
      }

      /// <summary>
      /// Implements the <see cref="IDisposable"/> interface.
      /// </summary>
      public void Dispose() {
        if(_started && !_finished) {
          _model.ResourcesChanged -= new ResourcesChangeEventHandler(_model_ResourcesChanged);
        }
        _model = null;
      }
    }
    #endregion

  }

  /// <summary>Provides data when an activity model changes.</summary>
  /// <remarks>
  /// <para>An event handler can use this class to obtain information about what actually
  /// changed in an activity model.</para>
  /// <para>The changes can be of several types, specified by the
  /// <see cref="ActivitiesChangeEventArgs.Action"/>
  /// property. The properties of the event argument describe those changes as follows:
  /// <list type="table">
  /// <listheader><term><b>Event Argument Property</b></term><description>Meaning</description></listheader>
  /// <item><term><see cref="ActivitiesChangeEventArgs.Activity"/></term>
  /// <description>
  /// <para>The first activity involved in the change. This property returns the
  /// same value whatever the action. In case of root
  /// activity (those located in <see cref="IGanttModel.Activities"/>), 
  /// this property is <c>null</c>.</para></description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.OldParent"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.Move"/>.)
  /// If the action is a move, the parent activity before the activity was moved, or
  /// <c>null</c> if the activity was not originally in the model. </para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.NewParent"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.Move"/>.)
  /// If the action is a move, the parent activity after the activity was moved, or
  /// <c>null</c> if the activity was removed from the model. </para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.Children"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.Insert"/>, or <see cref="ActivitiesAction.Move"/>.)
  /// If the action is an insert or a move, the array containing the activities that
  /// were inserted in the model or were moved from their
  /// parent to another. If the action is a move, the first activity is always the
  /// one that was actually inserted in the model, since
  /// children activities are moved automatically by
  /// <see cref="IGanttModel.MoveActivity"/>.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.Property"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.PropertyChange"/>.)
  /// If the action  is a change of property, the name of the property that
  /// was modified.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.Value"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.PropertyChange"/>.)
  /// If the action  is a change of property, the new value of the changed
  /// property.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.OldValue"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.PropertyChange"/>.)
  /// If the action  is a change of property, the old value of the changed
  /// property.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.Index"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.Insert"/> or <see cref="ActivitiesAction.Move"/>.)
  /// If the action is an insertion or a move, the new index of the activity
  /// that was moved or inserted. If the activity was moved, or the action was a remove,
  /// this property contains -1.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ActivitiesChangeEventArgs.OldIndex"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ActivitiesChangeEventArgs.Action"/>
  /// returns <see cref="ActivitiesAction.Remove"/> or <see cref="ActivitiesAction.Move"/>.)
  /// If the action is a move or a delete, the previous index of the activity
  /// that was moved of removed. If the activity was moved, this property contains
  /// -1.</para></description>
  /// </item>
  /// </list>
  /// </para>
  /// </remarks>
  public class ActivitiesChangeEventArgs : EventArgs {

    #region Creators

    /// <summary>Creates a <c>ActivitiesChangeEventArgs</c> instance that represents a
    /// <see cref="ActivitiesAction.Reset"/> event.</summary>
    public ActivitiesChangeEventArgs()
      : this((IActivity) null) {}

    /// <summary>Creates a <c>ActivitiesChangeEventArgs</c> instance that represents a
    /// <see cref="ActivitiesAction.Reset"/> event.</summary>
    /// <param name="activity">The root activity that changed.</param>
    public ActivitiesChangeEventArgs(IActivity activity)
      : this(ActivitiesAction.Reset, activity) {}

    /// <summary>Creates a <c>ActivitiesChangeEventArgs</c> instance that
    /// represents activity removal (<see cref="ActivitiesAction.Remove"/>), insertion
    /// (<see cref="ActivitiesAction.Insert"/>), or reset
    /// (<see cref="ActivitiesAction.Reset"/>) event.</summary>
    /// <param name="action">The nature of the event.</param>
    /// <param name="activity">The activity that changed.</param>
    public ActivitiesChangeEventArgs(ActivitiesAction action, IActivity activity) {
      _action = action;
      _activity = activity;
    }

    /// <summary>Creates a <c>ActivitiesChangeEventArgs</c> instance that does correspond
    /// to the modification of a property (e.g. <see cref="ActivitiesAction.PropertyChange"/>).</summary>
    /// <param name="activity">The activity that changed.</param>
    /// <param name="propertyName">The property that was changed.</param>
    /// <param name="value">The new value of the changed property.</param>
    /// <param name="oldValue">The old value of the changed property.</param>
    public ActivitiesChangeEventArgs(IActivity activity, string propertyName,
                                   object value, object oldValue) {
      _action = ActivitiesAction.PropertyChange;
      this._activity = activity;
      this._children = null;
      this._property = propertyName;
      this._value = value;
      this._oldValue = oldValue;
      // Any of these four property names marks the change as time related. Other names leave
      // TimeEvent false unless it is set later.
      if(this._property == "StartTime" || this._property == "EndTime" || 
        this._property == "TimeInterval" || this._property == "Duration") {
        this._timeEvent = true;
      }
    }

    /// <summary>Creates a <c>ActivitiesChangeEventArgs</c> instance that
    /// represents activity removal (<see cref="ActivitiesAction.Remove"/>), insertion
    /// (<see cref="ActivitiesAction.Insert"/>), or reset
    /// (<see cref="ActivitiesAction.Reset"/>) event.</summary>
    /// <param name="action">The nature of the event.</param>
    /// <param name="activity">The parent activity.</param>
    /// <param name="index">The index of the activities affected by the remove action.</param>
    /// <param name="children">Children activities.</param>
    public ActivitiesChangeEventArgs(ActivitiesAction action, IActivity activity, int index, IActivity[] children) {
      this._action = action;
      this._activity = activity;
      this._index = index;
      this._children = children;
    }

    /// <summary>Creates a <c>ActivitiesChangeEventArgs</c> instance that represents a move
    /// of an activity (<see cref="ActivitiesAction.Move"/>) event.</summary>
    /// <param name="activity">The activity that moved.</param>
    /// <param name="oldParent">The old parent of the activity.</param>
    /// <param name="oldIndex">The old index of the activity within
    /// <paramref name="oldParent"/>.</param>
    /// <param name="newParent">The new parent of the activity.</param>
    /// <param name="index">The new index of the activity within
    /// the new parent of the activity.</param>
    public ActivitiesChangeEventArgs(IActivity activity, IActivity oldParent, int oldIndex, IActivity newParent, int index) {
      this._action = ActivitiesAction.Move;
      this._activity = activity;
      this._index = index;
      this._oldIndex = oldIndex;
      // For a move, _children holds exactly two entries, old parent then new parent. OldParent and
      // NewParent read those slots. Children therefore returns this pair for a move.
      this._children = new IActivity[] {oldParent, newParent};
    }


    #endregion

    #region  Properties

    IActivity _activity;
    /// <summary>
    /// Returns the activity involved in the event. 
    /// </summary>
    public IActivity Activity {
      get {
        return _activity;
      }
    }

    /// <summary>
    /// Returns the old parent of <see cref="Activity"/>.
    /// Used only when <see cref="Action"/> returns
    /// <see cref="ActivitiesAction.Move"/> or
    /// <see cref="ActivitiesAction.Remove"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the case of a move, the parent corresponds to the activity
    /// before the activity was actually moved.
    /// </para>
    /// </remarks>
    public IActivity OldParent {
      get {
        // Only valid for a move or an event built with a children array. For property and reset
        // events _children is null and this throws.
        return _children[0];
      }
    }

    /// <summary>
    /// Returns the new parent of <see cref="Activity"/>.
    /// Used only when <see cref="Action"/> returns
    /// <see cref="ActivitiesAction.Move"/> or
    /// <see cref="ActivitiesAction.Insert"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the case of a move, the parent corresponds to the activity
    /// after the activity was actually moved.
    /// </para>
    /// </remarks>
    public IActivity NewParent {
      get {
        // Reads slot 1, so it throws for a property or reset event, and for a children array with
        // fewer than two entries.
        return _children[1];
      }
    }
    
    /// <summary>
    /// Returns the children activities of <see cref="Activity"/>.
    /// Used only when <see cref="Action"/> returns
    /// <see cref="ActivitiesAction.Remove"/> or
    /// <see cref="ActivitiesAction.Insert"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the case of a remove, the children corresponds to the children of the removed activity.
    /// </para>
    /// <para>
    /// In the case of an insert, the children corresponds to the children of the inserted activity.
    /// </para>
    /// </remarks>
    public IActivity[] Children {
      get {
        return _children;
      }
    }

    ActivitiesAction _action;
    /// <summary>Returns the nature of the event.</summary>
    public ActivitiesAction Action {
      get {
        return _action;
      }
    }

    string _property;
    /// <summary>Returns the name of the property that was changed.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ActivitiesAction.PropertyChange"/>. Accessors provides read-only values.</remarks>
    public string Property {
      get {
        return _property;
      }
    }

    object _value;
    /// <summary>Returns the new value of the modified property.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ActivitiesAction.PropertyChange"/>.</remarks>
    public object Value {
      get {
        return _value;
      }
      set {
        _value = value;
      }
    }

    object _oldValue;
    /// <summary>Returns the old value of the modified property.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ActivitiesAction.PropertyChange"/>.</remarks>
    public object OldValue {
      get {
        return _oldValue;
      }
    }

    int _index;
    /// <summary>Returns the index of the moved or inserted activity.</summary>
    /// <remarks>This property returns -1 if <see cref="Action"/> returns
    /// <see cref="ActivitiesAction.Remove"/> or <see cref="ActivitiesAction.PropertyChange"/>.</remarks>
    public int Index {
      get {
        return _index;
      }
    }

    int _oldIndex;
    /// <summary>Returns the old index of the moved or removed activity.</summary>
    /// <remarks>This property returns -1 if <see cref="Action"/> returns
    /// <see cref="ActivitiesAction.Insert"/> or <see cref="ActivitiesAction.PropertyChange"/>.</remarks>
    public int OldIndex {
      get {
        return _oldIndex;
      }
    }
    #endregion

    #region Variables

    IActivity[] _children;

    #endregion

    #region Read/Write

    bool _cancel = false;
    /// <summary>Specifies if the activity change may occur or not.</summary>
    /// <remarks>
    /// This property must be set in the events
    /// <see cref="IGanttModel.PropertyChanging"/>, and 
    /// <see cref="IGanttModel.ActivitiesChanging"/>. By settings to
    /// that new value, the gantt model will automatically set all affected
    /// changed activities to their original values.
    /// </remarks>
    public bool Cancel {
      get {
        return _cancel;
      }
      set {
        _cancel = value;
      }
    }

    bool _timeEvent = false;
    /// <summary>
    /// States whether a change occurred in the time of an activity.
    /// </summary>
    /// <remarks>
    /// This property is set when StartTime/EndTime/TimeInterval or Duration changed,
    /// and when a summary activity time changed.
    /// </remarks>
    public bool TimeEvent {
      get {
        return _timeEvent;
      }
      set {
        _timeEvent = value;
      }
    }

    bool _synthetic = false;
    /// <summary>
    /// Specifies whether the event is synthetic or not.
    /// </summary>
    /// <remarks>
    /// Internal. When the event is synthetic, the gantt interactive features will not
    /// perform any recording for this event.
    /// </remarks>
    public bool Synthetic {
      get {
        return _synthetic;
      }
      set {
        _synthetic = value;
      }
    }
    #endregion
  }

  /// <summary>Provides data when a resource model changes.</summary>
  /// <remarks>
  /// <para>An event handler can use this class to obtain information about what actually
  /// changed in a resource model.</para>
  /// <para>The changes can be of several types, specified by the
  /// <see cref="ResourcesChangeEventArgs.Action"/>
  /// property. The properties of the event argument describe those changes as follows:
  /// <list type="table">
  /// <listheader><term><b>Event Argument Property</b></term><description>Meaning</description></listheader>
  /// <item><term><see cref="ResourcesChangeEventArgs.Resource"/></term>
  /// <description>
  /// <para>The first resource involved in the change. This property returns the
  /// same value whatever the action. In case of root
  /// resource (those located in <see cref="IGanttModel.Resources"/>), 
  /// this property is <c>null</c>.</para></description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.OldParent"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.Move"/>.)
  /// If the action is a move, the parent resource before the resource was moved,
  /// or
  /// <c>null</c> if the resource was not originally in the model. </para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.NewParent"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.Move"/>.)
  /// If the action is a move, the parent resource after the resource was moved,
  /// or
  /// <c>null</c> if the resource was removed from the model. </para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.Children"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.Insert"/>, or <see cref="ResourcesAction.Move"/>.)
  /// If the action is an insert or a move, the array containing the resources that
  /// were inserted in the model or were moved from their
  /// parent to another. If the action is a move, the first resource is always the
  /// one that was actually inserted in the model, since
  /// children resources are moved automatically by
  /// <see cref="IGanttModel.MoveResource"/>.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.Property"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.PropertyChange"/>.)
  /// If the action  is a change of property, the name of the property that
  /// was modified.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.Value"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.PropertyChange"/>.)
  /// If the action  is a change of property, the new value of the changed
  /// property.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.OldValue"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.PropertyChange"/>.)
  /// If the action  is a change of property, the old value of the changed
  /// property.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.Index"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.Insert"/> or <see cref="ResourcesAction.Move"/>.)
  /// If the action is an insertion or a move, the new index of the resource
  /// that was moved or inserted. If the resource was moved, or the action was a remove,
  /// this property contains -1.</para>
  /// </description>
  /// </item>
  /// <item><term><see cref="ResourcesChangeEventArgs.OldIndex"/></term>
  /// <description>
  /// <para>(Used only when <see cref="ResourcesChangeEventArgs.Action"/>
  /// returns <see cref="ResourcesAction.Remove"/> or <see cref="ResourcesAction.Move"/>.)
  /// If the action is a move or a delete, the previous index of the resource
  /// that was moved of removed. If the resource was moved, this property contains
  /// -1.</para></description>
  /// </item>
  /// </list>
  /// </para>
  /// </remarks>
  public class ResourcesChangeEventArgs : EventArgs {

    #region Creators

    /// <summary>Creates a <c>ResourcesChangeEventArgs</c> instance that represents a
    /// <see cref="ResourcesAction.Reset"/> event.</summary>
    public ResourcesChangeEventArgs()
      : this((IResource) null) {}

    /// <summary>Creates a <c>ResourcesChangeEventArgs</c> instance that represents a
    /// <see cref="ResourcesAction.Reset"/> event.</summary>
    /// <param name="resource">The root resource that changed.</param>
    public ResourcesChangeEventArgs(IResource resource)
      : this(ResourcesAction.Reset, resource) {}

    /// <summary>Creates a <c>ResourcesChangeEventArgs</c> instance that
    /// represents resource removal (<see cref="ResourcesAction.Remove"/>), insertion
    /// (<see cref="ResourcesAction.Insert"/>), or reset
    /// (<see cref="ResourcesAction.Reset"/>) event.</summary>
    /// <param name="action">The nature of the event.</param>
    /// <param name="resource">The resource that changed.</param>
    public ResourcesChangeEventArgs(ResourcesAction action, IResource resource) {
      _action = action;
      _resource = resource;
    }

    /// <summary>Creates a <c>ResourcesChangeEventArgs</c> instance that does correspond
    /// to the modification of a property (e.g. <see cref="ResourcesAction.PropertyChange"/>).</summary>
    /// <param name="resource">The resource that changed.</param>
    /// <param name="propertyName">The property that was changed.</param>
    /// <param name="value">The new value of the changed property.</param>
    /// <param name="oldValue">The old value of the changed property.</param>
    public ResourcesChangeEventArgs(IResource resource, string propertyName,
                                   object value, object oldValue) {
      _action = ResourcesAction.PropertyChange;
      this._resource = resource;
      this._children = null;
      this._property = propertyName;
      this._value = value;
      this._oldValue = oldValue;
    }

    /// <summary>Creates a <c>ResourcesChangeEventArgs</c> instance that
    /// represents resource removal (<see cref="ResourcesAction.Remove"/>), insertion
    /// (<see cref="ResourcesAction.Insert"/>), or reset
    /// (<see cref="ResourcesAction.Reset"/>) event.</summary>
    /// <param name="action">The nature of the event.</param>
    /// <param name="resource">The parent resource.</param>
    /// <param name="index">The index of the resources affected by the remove action.</param>
    /// <param name="children">Children resources.</param>
    public ResourcesChangeEventArgs(ResourcesAction action, IResource resource, int index, IResource[] children) {
      this._action = action;
      this._resource = resource;
      this._index = index;
      this._children = children;
    }

    /// <summary>Creates a <c>ResourcesChangeEventArgs</c> instance that represents a move
    /// of a resource (<see cref="ResourcesAction.Move"/>) event.</summary>
    /// <param name="resource">The resource that moved.</param>
    /// <param name="oldParent">The old parent of the resource.</param>
    /// <param name="oldIndex">The old index of the resource within
    /// <paramref name="oldParent"/>.</param>
    /// <param name="newParent">The new parent of the resource.</param>
    /// <param name="index">The new index of the resource within
    /// the new parent of the resource.</param>
    public ResourcesChangeEventArgs(IResource resource, IResource oldParent, int oldIndex, IResource newParent, int index) {
      this._action = ResourcesAction.Move;
      this._resource = resource;
      this._index = index;
      this._oldIndex = oldIndex;
      // Moves store the old and new parent as a two-element array, which OldParent and NewParent
      // read by position.
      this._children = new IResource[] {oldParent, newParent};
    }


    #endregion

    #region  Properties

    IResource _resource;
    /// <summary>
    /// Returns the resource involved in the event. 
    /// </summary>
    public IResource Resource {
      get {
        return _resource;
      }
    }

    /// <summary>
    /// Returns the old parent of <see cref="Resource"/>.
    /// Used only when <see cref="Action"/> returns
    /// <see cref="ResourcesAction.Move"/> or
    /// <see cref="ResourcesAction.Remove"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the case of a move, the parent corresponds to the resource
    /// before the resource was actually moved.
    /// </para>
    /// </remarks>
    public IResource OldParent {
      get {
        // _children is null for property and reset events, so this getter throws there.
        return _children[0];
      }
    }

    /// <summary>
    /// Returns the new parent of <see cref="Resource"/>.
    /// Used only when <see cref="Action"/> returns
    /// <see cref="ResourcesAction.Move"/> or
    /// <see cref="ResourcesAction.Insert"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the case of a move, the parent corresponds to the resource
    /// after the resource was actually moved.
    /// </para>
    /// </remarks>
    public IResource NewParent {
      get {
        return _children[1];
      }
    }
    
    /// <summary>
    /// Returns the children resources of <see cref="Resource"/>.
    /// Used only when <see cref="Action"/> returns
    /// <see cref="ResourcesAction.Remove"/> or
    /// <see cref="ResourcesAction.Insert"/>.
    /// </summary>
    /// <remarks>
    /// <para>
    /// In the case of a remove, the children corresponds to the children of the removed resource.
    /// </para>
    /// <para>
    /// In the case of an insert, the children corresponds to the children of the inserted resource.
    /// </para>
    /// </remarks>
    public IResource[] Children {
      get {
        return _children;
      }
    }

    ResourcesAction _action;
    /// <summary>Returns the nature of the event.</summary>
    public ResourcesAction Action {
      get {
        return _action;
      }
    }

    string _property;
    /// <summary>Returns the name of the property that was changed.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ResourcesAction.PropertyChange"/>. Accessors provides read-only values.</remarks>
    public string Property {
      get {
        return _property;
      }
    }

    object _value;
    /// <summary>Returns the new value of the modified property.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ResourcesAction.PropertyChange"/>.</remarks>
    public object Value {
      get {
        return _value;
      }
      set {
        _value = value;
      }
    }

    object _oldValue;
    /// <summary>Returns the old value of the modified property.</summary>
    /// <remarks>This property returns <c>null</c> if <see cref="Action"/> returns something other
    /// than <see cref="ResourcesAction.PropertyChange"/>.</remarks>
    public object OldValue {
      get {
        return _oldValue;
      }
    }

    int _index;
    /// <summary>Returns the index of the moved or inserted resource.</summary>
    /// <remarks>This property returns -1 if <see cref="Action"/> returns
    /// <see cref="ResourcesAction.Remove"/> or <see cref="ResourcesAction.PropertyChange"/>.</remarks>
    public int Index {
      get {
        return _index;
      }
    }

    int _oldIndex;
    /// <summary>Returns the old index of the moved or removed resource.</summary>
    /// <remarks>This property returns -1 if <see cref="Action"/> returns
    /// <see cref="ResourcesAction.Insert"/> or <see cref="ResourcesAction.PropertyChange"/>.</remarks>
    public int OldIndex {
      get {
        return _oldIndex;
      }
    }
    #endregion

    #region Variables

    IResource[] _children;

    #endregion

    #region Read/Write

    bool _cancel = false;
    /// <summary>Specifies if the resource change may occur or not.</summary>
    /// <remarks>
    /// This property must be set in the events
    /// <see cref="IGanttModel.PropertyChanging"/>,
    /// <see cref="IGanttModel.ResourcesChanging"/>,
    /// and <see cref="IGanttModel.ActivitiesChanging"/>
    /// associated with creation operations.
    /// By settings to
    /// that new value, the gantt model will automatically set all affected
    /// changed resources to their original values.
    /// </remarks>
    public bool Cancel {
      get {
        return _cancel;
      }
      set {
        _cancel = value;
      }
    }

    bool _synthetic = false;
    /// <summary>
    /// Specifies whether the event is synthetic or not.
    /// </summary>
    /// <remarks>
    /// Internal. When the event is synthetic, the gantt interactive features will not
    /// perform any recording for this event.
    /// </remarks>
    public bool Synthetic {
      get {
        return _synthetic;
      }
      set {
        _synthetic = value;
      }
    }
    #endregion
  }


}
