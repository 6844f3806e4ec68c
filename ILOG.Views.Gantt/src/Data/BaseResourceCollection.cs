using System;
using System.Collections;
using System.Text;

using ILOG.Views.Util.Collections;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    ///   Base class for resource collections.
    /// </summary>
    /// 
    /// <remarks>
    /// <para>
    ///   This class extends <code>SimpleCollectionBase</code>
    ///   and raises the resource change events of the model.
    /// </para>
    /// </remarks>
    public class BaseResourceCollection
        : SimpleCollectionBase, IResourceCollection, IFormattable
    {
        BaseResource _resource = null;
        BaseGanttModel _model = null;
        /// <summary>
        /// The pending change between a Changing hook and its Complete hook; non-null means an
        /// operation is in progress, used to refuse nested changes.
        /// </summary>
        ResourcesChangeEventArgs _event = null;

        /// <summary>
        ///   internal constructor.
        /// </summary>
        protected internal BaseResourceCollection(BaseResource resource)
        {
            _resource = resource;
            // The model is taken from the owning resource; if that is not a BaseGanttModel it is
            // null.
            _model = _resource.GanttModel as BaseGanttModel;
        }

        /// <summary>
        ///   internal constructor.
        /// </summary>
        protected internal BaseResourceCollection(BaseGanttModel model)
        {
            _resource = null;
            _model = model;
        }

        /// <summary>
        /// Gets the collection of resources contained in this resource collection. This ArrayList
        /// can safely be iterated on.
        /// </summary>
        protected internal new ArrayList InnerList
        {
            get
            {
                return base.InnerList;
            }
        }

        /// <summary>
        /// Gets the resource owning this collection.
        /// <code>Null</code> indicates this collection is the
        /// list of all root resources.
        /// </summary>
        public IResource Resource
        {
            get
            {
                return _resource;
            }
        }

        /// <summary>
        ///   Gets the model containing this resource collection.
        /// </summary>
        public IGanttModel GanttModel
        {
            get
            {
                return _model;
            }
        }

        /// <summary>
        ///   Gets the element at the given index.
        /// </summary>
        public IResource this[int index]
        {
            get
            {
                return (IResource)List[index];
            }
        }


        /// <summary>
        ///   Adds a <code>IResource</code> at the end of this collection.
        /// </summary>
        /// 
        /// <param name="resource">
        /// The resource to add to this resource collection.
        /// </param>
        /// 
        /// <returns>
        /// The index of the added resource.
        /// </returns>
        public int Add(IResource resource)
        {
            return List.Add(resource);
        }

        /// <summary>
        ///   Tests whether this resource collection contains a <code>IResource</code>.
        /// </summary>
        /// 
        /// <param name="resource">
        /// The resource to test.
        /// </param>
        /// 
        /// <returns>
        /// A value indicating whether the resource is in the resource collection.
        /// </returns>
        public bool Contains(IResource resource)
        {
            return List.Contains(resource);
        }

        /// <summary>
        ///   Returns the index of a given resource in this resource collection.
        /// </summary>
        /// 
        /// <param name="resource">
        /// The resource to check for index.
        /// </param>
        /// 
        /// <returns>
        /// The index of the resource in the resource collection.
        /// </returns>
        public int IndexOf(IResource resource)
        {
            return List.IndexOf(resource);
        }

        /// <summary>
        ///   Inserts a <code>IResource</code> in this resource collection at a given index.
        /// </summary>
        ///  
        /// <param name="index">
        /// The index location where the resource is inserted.
        /// </param>
        /// 
        /// <param name="resource">
        /// The resource to add.
        /// </param>
        public void Insert(int index, IResource resource)
        {
            List.Insert(index, resource);
        }

        /// <summary>
        ///   Removes a <code>IResource</code> from this resource collection.
        /// </summary>
        /// 
        /// <param name="resource">
        /// The resource to remove from the resource collection.
        /// </param>
        public void Remove(IResource resource)
        {
            List.Remove(resource);
        }

        /// <summary>
        ///   Inserts a range of <code>IResource</code> objects in the resource list collection.
        /// </summary>
        /// 
        /// <param name="index">
        /// The index at which to insert.
        /// </param>
        /// 
        /// <param name="resources">
        /// The resources to add to the resource collection.
        /// </param>
        public void InsertRange(int index, IResource[] resources)
        {
            base.InsertRange(index, resources);
        }

        /// <summary>
        ///   Adds a range of <code>IResource</code> objects at the end of the resource list collection.
        /// </summary>
        /// 
        /// <param name="resources">
        /// The resources to add at the end of the resource collection. 
        /// </param>
        public void AddRange(IResource[] resources)
        {
            base.AddRange(resources);
        }

        /// <summary>
        ///   Returns a string that represents the resources collection.
        /// </summary>
        ///
        /// <remarks>
        /// Resources are separated by commas.
        /// </remarks>
        /// 
        /// <returns>
        /// A <code>String</code> which represents the resources collection.
        /// </returns>
        public override string ToString()
        {
            return ToString(null, null);
        }

        /// <summary>
        ///   Returns a string that represents the resources collection.
        /// </summary>
        ///
        /// <remarks>
        ///   If format is "I" or "i", each resource is
        ///   represented by its ID, else the resource
        ///   string representation is used. Resources are separated by commas.
        /// </remarks>
        /// 
        /// <returns>
        /// A <code>String</code> which represents the resources collection.
        /// </returns>
        public string ToString(string format)
        {
            return ToString(format, null);
        }

        /// <summary>
        ///   Returns a string that represents the resources collection.
        /// </summary>
        /// 
        /// <param name="formatProvider">
        /// The provider that returns formatting information for the
        /// resources collection.
        /// </param>
        /// 
        /// <returns>
        /// A <code>String</code> which represents the resources collection.
        /// </returns>
        public string ToString(IFormatProvider formatProvider)
        {
            return ToString(null, formatProvider);
        }

        /// <summary>
        ///   Returns a string that represents the resources collection.
        /// </summary>
        /// 
        /// <param name="formatProvider">
        /// The provider that returns formatting information for the
        /// resources collection.
        /// </param>
        /// 
        /// <returns>
        /// A <code>String</code> containing information about the
        /// resources collection, formatted according to the
        /// <code>formatProvider</code> parameter.
        /// </returns>
        public string ToString(string format, IFormatProvider formatProvider)
        {
            bool simpleFormat = format != null &&
                (format == "i" || format == "I");

            StringBuilder builder = new StringBuilder();
            bool first = true;
            foreach (IResource resource in this)
            {
                if (!first)
                {
                    builder.Append(",");
                }
                else
                {
                    first = false;
                }
                builder.Append(simpleFormat ? resource.ID : resource.ToString());
            }
            return builder.ToString();
        }


        void CheckNestedModification()
        {
            if (_event != null)
            {
                throw new NotSupportedException("Nested modifications on a BaseResource collection are not supported");
            }
        }

        /// <summary>
        /// Only BaseResource items are accepted, since the Complete hooks cast to it to call
        /// SetParent.
        /// </summary>
        protected override void OnValidate(object value)
        {
            if (!(value is BaseResource))
            {
                throw new InvalidCastException("Not a BaseResource !");
            }
        }

        protected override void OnClear()
        {
            CheckNestedModification();
            // Children are copied before clearing so a cancelled clear can put them back and the
            // event can list them.
            IResource[] resources = new IResource[Count];
            InnerList.CopyTo(resources);
            _event = new ResourcesChangeEventArgs(ResourcesAction.Delete, _resource, 0, resources);
            // If a Changing handler throws, _event is reset so later modifications are not
            // blocked, and the exception is rethrown.
            try
            {
                OnResourceCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        protected override void OnClearComplete()
        {
            try
            {
                // The base class has already changed the list when this hook runs, so cancelling
                // means undoing the change on InnerList directly, which raises no further events.
                if (_event.Cancel)
                {
                    InnerList.InsertRange(0, _event.Children);
                }
                else
                {
                    foreach (IResource ch in _event.Children)
                    {
                        BaseResource child = (BaseResource)ch;
                        child.SetParent(null);
                    }
                    base.OnClearComplete();
                    OnResourceCollectionChanged(_event);
                }
            }
            finally
            {
                // Always reset, even if a Changed handler throws, so the collection stays usable.
                _event = null;
            }
        }

        protected override void OnInsert(int index, object value)
        {
            CheckNestedModification();
            _event = new ResourcesChangeEventArgs(ResourcesAction.Insert, _resource, index, new IResource[] { value as IResource });
            try
            {
                OnResourceCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        protected override void OnInsertComplete(int index, object value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Cancel undoes the insert; parent and events are untouched.
                    InnerList.RemoveAt(index);
                }
                else
                {
                    (value as BaseResource).SetParent(_resource);
                    base.OnInsertComplete(index, value);
                    OnResourceCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        protected override void OnRemove(int index, object value)
        {
            CheckNestedModification();
            _event = new ResourcesChangeEventArgs(ResourcesAction.Remove, _resource, index, new IResource[] { value as IResource });
            try
            {
                OnResourceCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        protected override void OnRemoveComplete(int index, object value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Cancel puts the resource back at its old index.
                    InnerList.Insert(index, value);
                }
                else
                {
                    (value as BaseResource).SetParent(null);
                    base.OnRemoveComplete(index, value);
                    OnResourceCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        protected override void OnInsertRange(int index, ICollection value)
        {
            CheckNestedModification();
            IResource[] resources = new IResource[value.Count];
            value.CopyTo(resources, 0);
            _event = new ResourcesChangeEventArgs(ResourcesAction.Add, _resource, index, resources);
            try
            {
                OnResourceCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        protected override void OnInsertRangeComplete(int index, ICollection value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Cancel removes exactly the inserted range again.
                    InnerList.RemoveRange(index, value.Count);
                }
                else
                {
                    foreach (BaseResource child in value)
                    {
                        child.SetParent(_resource);
                    }
                    base.OnInsertRangeComplete(index, value);
                    OnResourceCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        protected override void OnRemoveRange(int index, ICollection value)
        {
            CheckNestedModification();
            IResource[] resources = new IResource[value.Count];
            value.CopyTo(resources, 0);
            _event = new ResourcesChangeEventArgs(ResourcesAction.Delete, _resource, index, resources);
            try
            {
                OnResourceCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        protected override void OnRemoveRangeComplete(int index, ICollection value)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Cancel reinserts the removed resources at their original index.
                    InnerList.InsertRange(index, value);
                }
                else
                {
                    foreach (BaseResource child in value)
                    {
                        child.SetParent(null);
                    }
                    base.OnRemoveRangeComplete(index, value);
                    OnResourceCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        protected override void OnMove(int oldIndex, int newIndex)
        {
            CheckNestedModification();
            // Built before the move, so this[oldIndex] is still the resource being moved; owner is
            // the same on both sides.
            _event = new ResourcesChangeEventArgs(this[oldIndex], _resource, oldIndex, _resource, newIndex);
            try
            {
                OnResourceCollectionChanging(_event);
            }
            catch (Exception)
            {
                _event = null;
                throw;
            }
        }

        protected override void OnMoveComplete(int oldIndex, int newIndex)
        {
            try
            {
                if (_event.Cancel)
                {
                    // Cancel moves the item back from newIndex to oldIndex.
                    object tmp = InnerList[newIndex];
                    InnerList.RemoveAt(newIndex);
                    InnerList.Insert(oldIndex, tmp);
                }
                else
                {
                    base.OnMoveComplete(oldIndex, newIndex);
                    OnResourceCollectionChanged(_event);
                }
            }
            finally
            {
                _event = null;
            }
        }

        /// <summary>
        /// Raises the <code>IGanttModel.ResourcesChanging</code> event. 
        /// </summary>
        ///
        /// <remarks>
        /// <para>
        /// This event is fired before the resource is inserted or removed of
        /// the collection, when <code><code>ResourcesChangeArgs.Cancel</code></code>
        /// is <code>False</code>.
        /// </para>
        /// <para>
        /// If the event is cancelled, the change does not occur.
        /// </para>
        /// </remarks>
        ///
        /// <param name="e">
        /// Event parameters used for a change event concerning the resources.
        /// </param>
        protected virtual void OnResourceCollectionChanging(ResourcesChangeEventArgs e)
        {
            // A root collection (no owning resource) always notifies the model; a child collection
            // only once its resource is in the model.
            if (_resource == null || _resource.IsInModel)
            {
                _model.OnResourcesChanging(e);
            }
        }

        /// <summary>
        ///   Raises the <code>IGanttModel.ResourcesChanged</code> event. 
        /// </summary>
        /// 
        /// <remarks>
        /// <para>
        /// This event is fired after the resource has been inserted or removed of
        /// the collection.
        /// </para>
        /// </remarks>
        /// 
        /// <param name="e">
        /// Event parameters used for a change event concerning the resources.
        /// </param>
        protected virtual void OnResourceCollectionChanged(ResourcesChangeEventArgs e)
        {
            if (_resource == null || _resource.IsInModel)
            {
                _model.OnResourcesChanged(e);
            }
        }


        #region IResourceCollection Members

        /// <summary>
        /// a is passed on as the start index and b as the count, as base.RemoveRange takes them.
        /// </summary>
        void IResourceCollection.RemoveRange(int a, int b)
        {
            base.RemoveRange(a, b);
        }

        #endregion
    }
}
