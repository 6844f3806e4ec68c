using System;
using System.Collections;



namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    /// Provides access to a collection of base calendars of a <see cref="ProjectSchedulingModel" />.
    /// </summary>
    /// <remarks>
    /// This class has no public constructor. Use the
    /// <see cref="ProjectSchedulingModel.BaseCalendars" /> property
    /// to retrieve a calendar collection.
    /// <para>
    /// The <see cref="CalendarCollection" /> contains only base calendars.
    /// If you try to add a nonbase calendar to the collection,
    /// an exception is thrown. A calendar that is the project calendar or that is used by an activity
    /// or a resource cannot be removed or replaced.
    /// </para>
    /// </remarks>
    /// <seealso cref="ILOG.Views.Gantt.Data.ProjectSchedulingModel.BaseCalendars" />
    public class CalendarCollection : CollectionBase
    {

        private System.EventHandler IlvCollectionChangedEvent;

        /// <summary>
        /// Raised when the content of the collection is changed.
        /// This event does nothing at the moment.
        /// </summary>
        public event System.EventHandler CollectionChanged
        {
            add
            {
                lock (this)
                    IlvCollectionChangedEvent += value;
            }
            remove
            {
                lock (this)
                    IlvCollectionChangedEvent -= value;
            }
        }

        private ProjectSchedulingModel _model;

        internal CalendarCollection(ProjectSchedulingModel model)
        {
            _model = model;
        }

        private void CheckBase(WorkCalendar value)
        {
            if (!value.IsBaseCalendar)
            {
                throw new System.ArgumentException("calendar must be a base calendar");
            }
        }

        private void CheckBase(WorkCalendar[] value)
        {
            for (int i = 0; i < value.Length; ++i)
            {
                CheckBase(value[i]);
            }
        }

        /// <summary>
        /// Gets or sets the base calendar in this collection at the
        /// specified <paramref name="index" />.
        /// </summary>
        /// <param name="index">
        /// The index of the element. A zero-based index of element to get or set.
        /// The <paramref name="index" /> is of the collection's base calendars, not those of the model.
        /// </param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="index" /> is less than zero.-or-<paramref name="index" /> is equal
        /// to or greater than <see cref="CollectionBase.Count" />.
        /// </exception>
        /// <exception cref="ArgumentException">Setting a nonbase calendar.</exception>
        /// <returns>A <see cref="WorkCalendar" />.</returns>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public WorkCalendar this[int index]
        {
            get
            {
                return (WorkCalendar)List[index];
            }
            set
            {
                // The new value is checked first, so a nonbase value is rejected even when the old
                // calendar could be removed.
                CheckBase(value);
                // A calendar that is in use cannot be replaced any more than removed, so the
                // slot's current occupant is checked before the new value is stored.
                CheckRemove((WorkCalendar)List[index]);
                List[index] = value;
            }
        }

        /// <summary>
        /// Walks the activity tree depth first and stops at the first match, so one use anywhere in
        /// the hierarchy blocks the removal.
        /// </summary>
        private bool CheckActivity(SchedulingActivity a,
                                   WorkCalendar cal)
        {
            if (a.Calendar == cal)
                return true;
            foreach (SchedulingActivity child in a.ChildActivities)
            {
                if (CheckActivity(child, cal))
                    return true;
            }
            return false;
        }

        private bool CheckActivity(SchedulingActivity a,
                                   WorkCalendar[] cals)
        {
            if (ContainsCal(cals, a.Calendar))
                return true;
            foreach (SchedulingActivity child in a.ChildActivities)
            {
                if (CheckActivity(child, cals))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Resources are compared through their calendar's BaseCalendar rather than the calendar
        /// itself, because a resource calendar is derived from a base calendar kept in this
        /// collection.
        /// </summary>
        private bool CheckResource(SchedulingResource a,
                                   WorkCalendar cal)
        {
            // Throws if a resource has no calendar, since its BaseCalendar is read without a null
            // test.
            if (a.Calendar.BaseCalendar == cal)
                return true;
            foreach (SchedulingResource child in a.ChildResources)
            {
                if (CheckResource(child, cal))
                    return true;
            }
            return false;
        }

        private bool CheckResource(SchedulingResource a,
                                   WorkCalendar[] cals)
        {
            if (ContainsCal(cals, a.Calendar.BaseCalendar))
                return true;
            foreach (SchedulingResource child in a.ChildResources)
            {
                if (CheckResource(child, cals))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compares by reference, so a distinct calendar with the same name is not treated as a
        /// match.
        /// </summary>
        private bool ContainsCal(WorkCalendar[] cals,
                                 WorkCalendar cal)
        {
            for (int i = 0; i < cals.Length; ++i)
            {
                if (cals[i] == cal)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Checks a whole batch before anything is removed: if any one calendar is in use, the
        /// range is left untouched.
        /// </summary>
        private void CheckRemove(WorkCalendar[] cals)
        {
            if (ContainsCal(cals, _model.Calendar))
                throw new ArgumentException("Cannot remove project calendar from collection");
            // Resources are checked before activities here but after them in the single-calendar
            // check, so a calendar used by both reports a different message depending on which
            // overload ran.
            foreach (SchedulingResource r in _model.Resources)
            {
                if (CheckResource(r, cals))
                {
                    throw new ArgumentException("calendar is used by a resource");
                }
            }
            foreach (SchedulingActivity a in _model.Activities)
            {
                if (CheckActivity(a, cals))
                {
                    throw new ArgumentException("calendar is used by an activity");
                }
            }
        }

        /// <summary>
        /// Rejects the project calendar and any calendar still referenced by an activity or by a
        /// resource's base calendar; only the first use found is reported.
        /// </summary>
        private void CheckRemove(WorkCalendar cal)
        {
            if (cal == _model.Calendar)
                throw new ArgumentException("Cannot remove project calendar from collection");
            foreach (SchedulingActivity a in _model.Activities)
            {
                if (CheckActivity(a, cal))
                {
                    throw new ArgumentException("calendar is used by an activity");
                }
            }
            foreach (SchedulingResource r in _model.Resources)
            {
                if (CheckResource(r, cal))
                {
                    throw new ArgumentException("calendar is used by a resource");
                }
            }
        }

        /// <summary>
        /// Raises the <see cref="CollectionChanged" /> event.
        /// </summary>
        /// <param name="e">Parameters for the event.</param>
        protected virtual void OnCollectionChanged(System.EventArgs e)
        {
            // The handler list is read without taking the lock used by add and remove, so a
            // handler removed concurrently may still be called once.
            if (IlvCollectionChangedEvent != null)
                IlvCollectionChangedEvent(this, e);
        }

        /// <summary>
        /// Adds a base calendar to the end of the collection.
        /// </summary>
        /// <param name="value">Calendar to add.</param>
        /// <returns>
        /// The index at which the value has been added to the collection.
        /// This parameter can better be ignored.
        /// </returns>
        /// <exception cref="System.ArgumentException">
        /// <paramref name="value" /> does not satisfy a constraint.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public int Add(WorkCalendar value)
        {
            // Nothing is added if the check fails, so the collection never holds a nonbase
            // calendar through this path.
            CheckBase(value);
            return List.Add(value);
        }

        /// <summary>Adds a range of calendars to the end of the collection.</summary>
        /// <param name="value">An array containing calendars.</param>
        /// <exception cref="ArgumentException">
        /// There is a problem with an element of <paramref name="value" />.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public void AddRange(WorkCalendar[] value)
        {
            // Appending is an insert at Count, so the same base check applies to every element.
            InsertRange(Count, value);
        }

        /// <overload>Adds a range of calendars to the end of the collection.</overload>
        /// <summary>Adds a range of calendars to the end of the collection.</summary>
        /// <param name="value">Another collection.</param>
        /// <exception cref="ArgumentException">
        /// There is a problem with an element of <paramref name="value" />.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public void AddRange(CalendarCollection value)
        {
            // Copying into an array first means adding a collection to itself works: the source's
            // count is fixed before the insert grows it.
            WorkCalendar[] array = new WorkCalendar[value.Count];
            value.CopyTo(array, 0);
            InsertRange(Count, array);
        }

        /// <summary>
        /// Determines whether or not a base calendar is in the collection.
        /// </summary>
        /// <param name="value">Calendar to check.</param>
        /// <returns>
        /// <c>true</c> if the value is found in the collection;
        /// otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public bool Contains(WorkCalendar value)
        {
            return List.Contains(value);
        }

        /// <summary>
        /// Copies all the elements in this collection to an array of type
        /// <c>Object</c> (the ultimate base type in .NET), starting at the specified destination array
        /// index (0 for very first element).
        /// </summary>
        /// <param name="array">The destination array.</param>
        /// <param name="index">The starting index.</param>
        /// <exception cref="RankException">
        /// <paramref name="array" /> is multidimensional.
        /// </exception>
        /// <exception cref="ArgumentNullException"><paramref name="array" /> is a null reference.</exception>
        /// <exception cref="ArgumentOutOfRangeException"><paramref name="index" /> is less than zero.</exception>
        /// <exception cref="ArgumentException">
        /// The collection is longer than the destination <paramref name="array" />
        /// from the specified starting <paramref name="index" />.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public void CopyTo(object[] array,
                           int index)
        {
            ((ICollection)List).CopyTo(array, index);
        }

        /// <summary>
        /// Determines the index of a specific item within the array.
        /// </summary>
        /// <param name="value">The object to locate.</param>
        /// <returns>
        /// The index of the value in the collection,
        /// or -1 if the value is not in the collection.
        /// </returns>
        public int IndexOf(WorkCalendar value)
        {
            return List.IndexOf(value);
        }

        /// <overload>Inserts a calendar in the collection at the specified index.</overload>
        /// <summary>
        /// Inserts a calendar in the collection at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index at which to insert
        /// <paramref name="value" />.
        /// </param>
        /// <param name="value">The new calendar to insert.</param>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="index" /> is less than zero.-or-<paramref name="index" /> is
        /// greater than <see cref="CollectionBase.Count" />.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public void Insert(int index,
                           WorkCalendar value)
        {
            // Unlike the indexer setter, insertion displaces nothing, so only the base check is
            // needed.
            CheckBase(value);
            List.Insert(index, value);
        }

        /// <summary>
        /// Removes the first occurrence of a calendar from the collection.
        /// </summary>
        /// <param name="value">
        /// The <see cref="WorkCalendar" /> value to remove from the collection.
        /// </param>
        /// <exception cref="ArgumentException">
        /// The calendar to remove is used by an activity or a resource.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public void Remove(WorkCalendar value)
        {
            // Fails even if the calendar is not in the collection, provided it is the project
            // calendar or is in use.
            CheckRemove(value);
            // Removes only the first occurrence; duplicates added earlier stay.
            List.Remove(value);
        }

        /// <summary>
        /// Removes a range of calendars starting at the given <c>index</c> position,
        /// including <c>count</c> elements.
        /// </summary>
        /// <param name="index">
        /// Where to take the first element to remove.
        /// </param>
        /// <param name="count">
        /// The number of elements to remove starting at <c>index</c>.
        /// </param>
        /// <exception cref="ArgumentException">
        /// The calendar to remove is used by an activity or a resource.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// <paramref name="index" /> or <paramref name="count" /> is out of range.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public void RemoveRange(int index,
                                int count)
        {
            // The calendars are copied out before removal so they can all be checked while still
            // in place; a bad index or count throws from CopyTo before any check or removal.
            WorkCalendar[] array = new WorkCalendar[count];
            InnerList.CopyTo(index, array, 0, count);
            CheckRemove(array);
            // InnerList bypasses the CollectionBase On* hooks, so this removal and InsertRange do
            // not run per-item validation hooks.
            InnerList.RemoveRange(index, count);
        }

        /// <summary>
        /// Inserts the given array into the collection, at <c>index</c> position.
        /// </summary>
        /// <param name="index">The position where to insert this range.</param>
        /// <param name="value">An array containing new elements to insert.</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="value"/> does not satisfy a constraint.
        /// </exception>
        /// <remarks>See also <see cref="ProjectSchedulingModel.BaseCalendars" />.</remarks>
        public void InsertRange(int index,
                                WorkCalendar[] value)
        {
            // Every element is checked before the first one is inserted, so a single nonbase
            // calendar leaves the collection unchanged; a null element throws during the check.
            CheckBase(value);
            InnerList.InsertRange(index, value);
        }

    }
}
