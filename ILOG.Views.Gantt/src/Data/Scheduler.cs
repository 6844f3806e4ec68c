/*
 * Computes a critical-path schedule for a project model and levels work-resource overloads by
 * delaying activities. Both date passes recurse through the activity tree and through predecessor
 * or successor links, with hashtables keyed by activity marking what is done in the current pass.
 * Link lists merge each activity's own links with its ancestors' links and stay cached until Init
 * or End clears them. Leveling moves a date cursor forward over leaf activities booked on work
 * resources, adds a delay to one overloading activity at a time, recomputes early dates downstream
 * in a partial mode, and ends by rerunning the whole critical path.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ILOG.Views.Gantt.Data
{
    /// <summary>
    ///
    /// The Scheduler class is an implementation of the Critical Path Method (CPM) Scheduling
    /// for a ProjectSchedulingModel.
    ///
    /// FORWARD Path:
    /// ComputeEarlyStart() computes the early start/finish of each activity.
    /// A cyclic constraint path raises a BadConstraintPathException.
    ///
    /// BACKWARD Path:
    /// ComputeLateFinish() is called after ComputeEarlyStart(). It computes the
    /// late start/finish for each activity.
    ///
    /// SCHEDULING Path:
    /// Schedule() is the last method to call. It recurses into all activities
    /// to set their start/end time, their total and free slack and their critical state.
    ///
    /// LevelResources() delays activities so that work resources are not used
    /// beyond their maximum units.
    /// </summary>
    internal sealed class Scheduler
    {
        /// <summary>
        /// Orders activities by the raw _startTime field only. Activities with equal start times
        /// compare equal, and ArrayList.Sort is not stable, so their relative order after a sort is
        /// not fixed. The leveling sweep depends on this sort: its demand scans stop at the first
        /// activity that starts after the cursor.
        /// </summary>
        private class StartTimeComparer : IComparer
        {
            #region IComparer Members

            public int Compare(object a,
                               object b)
            {
                return DateTime.Compare(((SchedulingActivity)a)._startTime, ((SchedulingActivity)b)._startTime);
            }

            #endregion

        }

        /// <summary>
        /// Sorts the activities that overload one resource at the cursor date. It reads the
        /// scheduler's depth-first ids, which exist only after InitLeveling. The resource field
        /// must be set before each sort because the demand tie-break reads it. LevelResources sets
        /// it once per resource in its outer loop.
        /// </summary>
        private class LevelingComparer : IComparer
        {
            private Scheduler scheduler;
            internal SchedulingResource resource;
            public LevelingComparer(Scheduler scheduler)
            {
                this.scheduler = scheduler;
            }
            #region IComparer Members

            public int Compare(object x,
                               object y)
            {
                SchedulingActivity a = (SchedulingActivity)x;
                SchedulingActivity b = (SchedulingActivity)y;
                // The same instance returns zero at once, which keeps the comparer consistent with
                // itself and skips the demand and id lookups.
                if (a == b)
                {
                    return 0;
                }
                // Earlier current start comes first. Ties then fall back to the late start from
                // the last backward pass, earlier first. For example, two activities that both
                // start on day 2 with late starts on days 4 and 6 are ordered with the day-4 one
                // first.
                if (a.StartTime != b.StartTime)
                {
                    return a.StartTime.CompareTo(b.StartTime);
                }
                if (a.LateStart != b.LateStart)
                {
                    return a.LateStart.CompareTo(b.LateStart);
                }
                // Smaller total slack sorts first, then shorter duration, then smaller demand on
                // the current resource. Slack and late dates come from the most recent critical
                // path run, not from the partial recomputation done during leveling.
                TimeSpan aSlak = a.TotalSlack;
                TimeSpan bSlak = b.TotalSlack;
                if (aSlak != bSlak)
                {
                    return aSlak.CompareTo(bSlak);
                }
                if (a.Duration != b.Duration)
                {
                    return a.Duration.CompareTo(b.Duration);
                }
                // Demand is summed over all of the activity's reservations on the resource being
                // leveled, so an activity with two bookings on the same resource is compared by
                // their total.
                float aDemand = Scheduler.GetDemand(a, resource);
                float bDemand = Scheduler.GetDemand(b, resource);
                if (aDemand != bDemand)
                {
                    return aDemand.CompareTo(bDemand);
                }
                if (a.Priority != b.Priority)
                {
                    // higher priority first
                    return -a.Priority.CompareTo(b.Priority);
                }
                // The final tie-break uses the depth-first id, so no two distinct activities
                // compare equal.
                return ((int)scheduler._IDS[a]).CompareTo((int)scheduler._IDS[b]);
            }

            #endregion



        }



        /// <summary>
        /// Source of the activity tree, resources, calendar, start date and options, and the target
        /// of progress callbacks. It is fixed for the scheduler's lifetime.
        /// </summary>
        private ProjectSchedulingModel _model;

        /// <summary>
        /// Latest early finish seen in the current forward pass, seeded with the model start date.
        /// The backward pass uses it as the default late finish, and Schedule writes it to the
        /// model as its end date.
        /// </summary>
        public DateTime _projectEnd;

        /// <summary>
        /// Set of activities whose early dates are final in the current forward pass or partial
        /// recomputation. Each key maps to itself. It is cleared before and after every pass, so
        /// marks never carry over.
        /// </summary>
        private readonly Hashtable _earlyStartComputed = new Hashtable();

        /// <summary>
        /// Set of activities whose late dates are final in the current backward pass, cleared
        /// before and after the pass.
        /// </summary>
        private readonly Hashtable _lateFinishComputed = new Hashtable();

        /// <summary>
        /// Activities currently on the recursion stack of a full forward pass. Reaching one of them
        /// again through a link means the links form a cycle.
        /// </summary>
        private readonly Hashtable _computed = new Hashtable();

        /// <summary>
        /// Cache of effective predecessor-side arrays, keyed by activity: the links where the
        /// activity is the FromActivity. Entries stay until Init or End, so link edits made after a
        /// run need one of those calls before they are seen.
        /// </summary>
        private readonly Hashtable _fromConstraints = new Hashtable();

        /// <summary>
        /// Cache of effective link arrays where the activity is the ToActivity, filled and cleared
        /// like the other cache.
        /// </summary>
        private readonly Hashtable _toConstraints = new Hashtable();

        /// <summary>
        /// Depth-first number of every activity, stored as a boxed int. It is filled by
        /// InitLeveling and emptied by EndLeveling, and the leveling comparer casts its entries
        /// directly.
        /// </summary>
        private readonly Hashtable _IDS = new Hashtable();

        /// <summary>
        /// Activities whose early dates are stale after a leveling delay. Entries are added for the
        /// delayed activity, its ancestors, its transitive successors and their ancestors. An entry
        /// is removed once a partial recomputation processes that activity.
        /// </summary>
        private readonly Hashtable _invalidatedActivities = new Hashtable();

        /// <summary>
        /// Transitive predecessors per activity, as a SchedulingActivity array, built during
        /// InitLeveling.
        /// </summary>
        private readonly Hashtable _cumululatedPredecessors = new Hashtable();

        /// <summary>
        /// Transitive successors per activity, as a SchedulingActivity array, built during
        /// InitLeveling.
        /// </summary>
        private readonly Hashtable _cumululatedSucessors = new Hashtable();

        /// <summary>
        /// When true, ComputeEarlyStart recomputes only invalidated activities, writes their dates
        /// to StartTime and EndTime at once, and skips cycle detection. It is set and reset around
        /// each recomputation block.
        /// </summary>
        private bool _partialEarlyStartComputation;

        /// <summary>
        /// Only stores the model. No tables are filled until a critical path run or leveling
        /// starts.
        /// </summary>
        public Scheduler(ProjectSchedulingModel model)
        {
            _model = model;
        }


        /// <summary>
        /// The model calendar, used to measure slack in working time rather than elapsed time.
        /// </summary>
        private WorkCalendar Calendar
        {
            get
            {
                return _model.Calendar;
            }
        }

        /// <summary>
        /// Drops cached link arrays and pending invalidations so the next run reads the links as
        /// they are now. End performs the same clearing.
        /// </summary>
        internal void Init()
        {
            _fromConstraints.Clear();
            _toConstraints.Clear();
            _invalidatedActivities.Clear();
        }

        internal void End()
        {
            _fromConstraints.Clear();
            _toConstraints.Clear();
            _invalidatedActivities.Clear();
        }


        /// <summary>
        /// Runs forward pass, backward pass, then scheduling. The forward pass is repeated in
        /// as-late mode only when some activity is as-late-as-possible, since its successors then
        /// depend on the late dates from the backward pass.
        /// </summary>
        public void ComputeCriticalPath(bool doAsLate)
        {
            bool dueToLeveling = ComputeEarlyStart(false);
            ComputeLateFinish();
            if (dueToLeveling)
            {
                if (doAsLate)
                {
                    ComputeEarlyStart(true);
                }
            }
            Schedule();
        }

        /// <summary>
        /// Pushes an activity onto the recursion-stack set of a full forward pass, or pops it off.
        /// </summary>
        private void SetComputing(IActivity a,
                                  bool val)
        {
            if (val)
            {
                _computed[a] = a;
            }
            else
            {
                _computed.Remove(a);
            }
        }

        /// <summary>
        /// Compares the stored value by reference. A missing key gives null, so activities not on
        /// the stack return false.
        /// </summary>
        private bool IsComputing(IActivity a)
        {
            return (_computed[a] == a);
        }


        private bool EarlyStartComputed(IActivity a)
        {
            return _earlyStartComputed[a] != null;
        }

        private void SetEarlyStartComputed(IActivity a)
        {
            _earlyStartComputed[a] = a;
        }



        private bool LateFinishComputed(IActivity a)
        {
            return _lateFinishComputed[a] != null;
        }

        private void SetLateFinishComputed(IActivity a)
        {
            _lateFinishComputed[a] = a;
        }



        /// <summary>
        /// Effective predecessor links: the activity's own first, then those inherited from its
        /// ancestors, cached per activity until Init/End clears the table. Parents are resolved
        /// recursively, so each level is built once.
        /// </summary>
        private SchedulingConstraint[] GetFromConstraints(IActivity a)
        {
            // An empty array is not null, so an activity with no links is also served from the
            // cache after its first lookup.
            SchedulingConstraint[] result = (SchedulingConstraint[])_fromConstraints[a];
            if (result != null)
            {
                return result;
            }

            ICollection current = a.FromConstraints;
            ICollection fromCollection;
            // A top-level activity has no inherited links, so its own collection is used as is.
            if (a.Parent == null)
            {
                fromCollection = current;
            }
            else
            {
                // The parent's effective array is built or fetched first, so each ancestor level
                // is merged only once and then shared by all its descendants.
                SchedulingConstraint[] parents = GetFromConstraints(a.Parent);
                if (parents.Length != 0)
                {
                    if (current.Count != 0)
                    {
                        // For example, two own links and one effective parent link give a
                        // three-slot array: the own links at indexes 0 and 1, the inherited one at
                        // index 2.
                        SchedulingConstraint[] tmp = new SchedulingConstraint[current.Count + parents.Length];
                        current.CopyTo(tmp, 0);
                        parents.CopyTo(tmp, current.Count);
                        fromCollection = tmp;
                    }
                    else
                    {
                        fromCollection = parents;
                    }
                }
                else
                {
                    fromCollection = current;
                }
            }
            // put them in constraints table
            result = new SchedulingConstraint[fromCollection.Count];
            // A new array is always built, even when only the parent's array is used, so each
            // activity's cache entry is its own array.
            fromCollection.CopyTo(result, 0);
            _fromConstraints[a] = result;
            return result;
        }




        /// <summary>
        /// Effective successor links, built the same way as GetFromConstraints: own links first,
        /// then ancestor links, cached.
        /// </summary>
        private SchedulingConstraint[] GetToConstraints(IActivity a)
        {
            // Same caching and merging as the predecessor side, over the links where the activity
            // is the target.
            SchedulingConstraint[] result = (SchedulingConstraint[])_toConstraints[a];
            if (result != null)
            {
                return result;
            }

            ICollection current = a.ToConstraints;
            ICollection toCollection;
            if (a.Parent == null)
            {
                toCollection = current;
            }
            else
            {
                SchedulingConstraint[] parents = GetToConstraints(a.Parent);
                if (parents.Length != 0)
                {
                    if (current.Count != 0)
                    {
                        IConstraint[] tmp = new SchedulingConstraint[current.Count + parents.Length];
                        current.CopyTo(tmp, 0);
                        parents.CopyTo(tmp, current.Count);
                        toCollection = tmp;
                    }
                    else
                    {
                        toCollection = parents;
                    }
                }
                else
                {
                    toCollection = current;
                }
            }
            // put them in constraints table
            result = new SchedulingConstraint[toCollection.Count];
            toCollection.CopyTo(result, 0);
            _toConstraints[a] = result;
            return result;
        }




        // First pass: As soon as possible scheduling.
        private bool ComputeEarlyStart(bool secondPass)
        {
            // Collects the flag returned by each top-level activity. The recursive call is written
            // first in the OR below, so every top-level activity is computed even after the flag
            // becomes true.
            var dueToLeveling = false;
            // Both tables start empty so that no marks from an earlier pass, whether finished or
            // aborted, affect this one.
            _computed.Clear();

            _earlyStartComputed.Clear();
            try
            {
                // Resetting the project end to the model start lets each activity raise it with
                // its early finish.
                _projectEnd = _model.StartDate;
                IActivityCollection children = _model.Activities;
                int n = children.Count;
                for (int i = 0; i < n; i++)
                {
                    // Activities already reached through another activity's links return at once,
                    // so each activity is computed once per pass, whatever the order of the
                    // top-level list.
                    dueToLeveling = ComputeEarlyStart((SchedulingActivity)children[i], secondPass) || dueToLeveling;
                }
                return dueToLeveling;
            }
            finally
            {
                // Cleared in finally so that a cycle exception leaves no stale stack or done marks
                // behind.
                _computed.Clear();
                _earlyStartComputed.Clear();
            }
        }


        /// <summary>
        /// Marks an activity and all its ancestors, because summaries derive their dates from their
        /// children.
        /// </summary>
        private void InvalidateEarlyStartRec(SchedulingActivity a)
        {
            // Climbs the parent chain up to a top-level activity, whose Parent is null.
            for (; a != null; a = (SchedulingActivity)a.Parent)
            {
                _invalidatedActivities[a] = a;
            }
        }

        /// <summary>
        /// Marks the delayed activity's chain and the chain of every transitive successor. These
        /// are the activities whose early dates can move when its delay changes.
        /// </summary>
        private void InvalidateEarlyStart(SchedulingActivity a)
        {
            if (a == null)
            {
                return;
            }
            InvalidateEarlyStartRec(a);
            // Needs the successor closure from InitLeveling; it throws if called outside leveling.
            var sucessors = (SchedulingActivity[])_cumululatedSucessors[a];
            int n = sucessors.Length;
            for (int i = 0; i < n; i++)
            {
                InvalidateEarlyStartRec(sucessors[i]);
            }
        }



        /// <summary>
        /// Recomputes early dates only for invalidated activities that start no later than t. Later
        /// ones are left for the sweep to reach when it moves forward.
        /// </summary>
        private void ReComputeEarlyStart(SchedulingActivity a,
                                  DateTime t)
        {
            try
            {
                // The partial flag switches ComputeEarlyStart to recompute only invalidated
                // activities and to write StartTime and EndTime right away. Clearing the done
                // marks lets every invalidated activity be reached again.
                _partialEarlyStartComputation = true;
                _earlyStartComputed.Clear();
                InvalidateEarlyStart(a);
                // The keys are copied because each ComputeEarlyStart call in partial mode removes
                // its activity from the invalidated table during the loop.
                ArrayList activities = new ArrayList(_invalidatedActivities.Keys);
                int n = activities.Count;
                for (int i = 0; i < n; i++)
                {
                    var activity = (SchedulingActivity)activities[i];
                    // Summaries are not started from this loop. They are recomputed only if
                    // another activity reaches them through a link; otherwise they stay in the
                    // invalidated set.
                    if (activity.IsSummary)
                    {
                        continue;
                    }
                    // The comparison uses each activity's current scheduled start, so an activity
                    // already pushed past t waits in the invalidated set until the sweep's advance
                    // step reaches it.
                    if (activity.StartTime <= t)
                    {
                        ComputeEarlyStart(activity, false);
                    }
                }
            }
            finally
            {
                _earlyStartComputed.Clear();
                _partialEarlyStartComputation = false;
            }
        }



        /// <summary>
        /// Computes and stores early start and finish. The returned flag is true only when a direct
        /// child or a direct predecessor met in this call is as-late-as-possible; the recursive
        /// calls' results are not folded in. An already computed activity returns false.
        /// </summary>
        private bool ComputeEarlyStart(SchedulingActivity a,
                                       bool asLateAsPossible)
        {
            var useLeveling = false;

            // Once marked done in this pass, an activity keeps its dates, whatever path reaches it
            // again.
            if (EarlyStartComputed(a))
            {
                return useLeveling;
            }

            // During partial recomputation only invalidated activities are recomputed; all others
            // keep their dates and are marked as done. Cycle detection is skipped in that mode
            // because activities are reached out of order.
            if (_partialEarlyStartComputation)
            {
                if (_invalidatedActivities[a] == null)
                {
                    SetEarlyStartComputed(a);
                    return useLeveling;
                }
            }
            else
            {
                // An activity that is re-entered while still being computed means a cycle in the
                // constraint graph.
                if (IsComputing(a))
                {
                    throw new BadConstraintPathException("Cyclic constraint path detected.");
                }
                SetComputing(a, true);
            }


            // The seeds make the first child's dates win the min and max below, so a summary spans
            // from its earliest child start to its latest child end.
            DateTime startDate = System.DateTime.MaxValue;
            DateTime endDate = System.DateTime.MinValue;
            if (a.IsSummary)
            {
                IActivityCollection children = a.ChildActivities;
                int n = children.Count;
                for (int i = 0; i < n; i++)
                {
                    var child = (SchedulingActivity)children[i];
                    ComputeEarlyStart(child, asLateAsPossible);
                    useLeveling = child.Constraint == ActivityConstraintType.AsLateAsPossible || useLeveling;
                    // On the second pass, as-late children count with the late dates they will be
                    // placed at. Other children count with their leveled early start, so a delayed
                    // child also shifts its summary.
                    if (asLateAsPossible && child.Constraint == ActivityConstraintType.AsLateAsPossible)
                    {
                        DateTime t = child.LateStart;
                        if (t < startDate)
                        {
                            startDate = t;
                        }

                        t = child.LateFinish;
                        if (t > endDate)
                        {
                            endDate = t;
                        }
                    }
                    else
                    {
                        DateTime t = child.LeveledEarlyStart;
                        if (t < startDate)
                        {
                            startDate = t;
                        }

                        t = child.EarlyFinish;
                        if (t > endDate)
                        {
                            endDate = t;
                        }
                    }
                }
            }
            else
            {
                // Milestones are never moved to the next working time, so they can sit exactly on
                // a predecessor's finish.
                bool isMilestone = a.Duration.Ticks == 0;
                SchedulingConstraint[] constraints = GetToConstraints(a);
                int cn = constraints.Length;
                switch (a.Constraint)
                {
                    case (ActivityConstraintType.AsSoonAsPossible):
                    case (ActivityConstraintType.AsLateAsPossible):
                        // With no predecessors, the activity starts at the model start, moved to
                        // the next working time unless it is a milestone. The end adds the work
                        // duration on the activity's calendar.
                        if (cn == 0)
                        {
                            startDate = isMilestone ? _model.StartDate : a.NextWorkingTime(_model.StartDate);
                            endDate = a.AddWorkDuration(startDate, a.Duration);
                        }
                        else
                        {
                            // MinValue lets the constraint loop below raise the start; with no
                            // predecessors, ApplyConstraintStart/End must supply the dates.
                            startDate = DateTime.MinValue;
                            endDate = DateTime.MinValue;
                        }
                        break;
                    // Date-bound types start from MinValue. Only predecessor links and the
                    // constraint application after the loop can raise them.
                    case (ActivityConstraintType.FinishNoEarlierThan):
                    case (ActivityConstraintType.StartNoEarlierThan):
                    case (ActivityConstraintType.FinishOn):
                    case (ActivityConstraintType.StartOn):
                        startDate = DateTime.MinValue;
                        endDate = DateTime.MinValue;
                        break;
                    // No-later-than types begin at the project start like unconstrained ones.
                    // Predecessors may then push them later, and the constraint application
                    // decides the limit.
                    case (ActivityConstraintType.FinishNoLaterThan):
                    case (ActivityConstraintType.StartNoLaterThan):
                        startDate = isMilestone ? _model.StartDate : a.NextWorkingTime(_model.StartDate);
                        endDate = a.AddWorkDuration(startDate, a.Duration);
                        break;
                }
                // Each link can only raise the start or the end through the max rule, so the
                // activity ends up satisfying its most restrictive predecessor.
                for (int c = 0; c < cn; c++)
                {
                    SchedulingConstraint ic = constraints[c];
                    var activity = (SchedulingActivity)ic.FromActivity;
                    ConstraintType ct = ic.Type;
                    // The predecessor is computed first, so its dates are final before they are
                    // read. This recursive call is also where a cycle reaches an activity that is
                    // still computing.
                    ComputeEarlyStart(activity, asLateAsPossible);
                    bool asLate = activity.Constraint == ActivityConstraintType.AsLateAsPossible;
                    useLeveling = useLeveling ? true : asLate;
                    DateTime t;
                    // On the second pass, predecessors scheduled as late as possible constrain
                    // this activity by their late dates rather than their early ones.
                    if (asLateAsPossible && asLate)
                    {
                        switch (ct)
                        {
                            // Finish-to-start: this activity may start at the predecessor's late
                            // finish plus lag, moved to working time. With a zero lag, AddLag is
                            // skipped and the finish is used directly.
                            case ConstraintType.EndToStart:
                                if (ic.Lag != 0)
                                {
                                    t = ic.AddLag(activity.LateFinish);
                                }
                                else
                                {
                                    t = activity.LateFinish;
                                }
                                t = isMilestone ? t : a.NextWorkingTime(t);
                                if (t > startDate)
                                {
                                    startDate = t;
                                }
                                t = a.AddWorkDuration(t, a.Duration);
                                if (t > endDate)
                                {
                                    endDate = t;
                                }
                                break;
                            case ConstraintType.StartToStart:
                                t = ic.AddLag(activity.LateStart);
                                t = isMilestone ? t : a.NextWorkingTime(t);
                                if (t > startDate)
                                {
                                    startDate = t;
                                }
                                t = a.AddWorkDuration(t, a.Duration);
                                if (t > endDate)
                                {
                                    endDate = t;
                                }
                                break;
                            // Finish-to-finish and start-to-finish bound this activity's end, and
                            // the start is derived by removing the work duration from that end. No
                            // working-time shift is applied to the end here.
                            case ConstraintType.EndToEnd:
                                t = ic.AddLag(activity.LateFinish);
                                endDate = TimeUtil.Max(endDate, t);
                                startDate = TimeUtil.Max(startDate, a.RemoveWorkDuration(t, a.Duration));
                                break;
                            case ConstraintType.StartToEnd:
                                t = ic.AddLag(activity.LateStart);
                                endDate = TimeUtil.Max(endDate, t);
                                startDate = TimeUtil.Max(startDate, a.RemoveWorkDuration(t, a.Duration));
                                break;
                        }
                    }
                    else
                    {
                        // First-pass links use the predecessor's leveled early start for
                        // start-based types and its early finish for end-based types. Both include
                        // any leveling delay, so delays carry through to successors.
                        switch (ct)
                        {
                            case ConstraintType.EndToStart:
                                if (ic.Lag != 0)
                                {
                                    t = ic.AddLag(activity.EarlyFinish);
                                }
                                else
                                {
                                    t = activity.EarlyFinish;
                                }
                                t = isMilestone ? t : a.NextWorkingTime(t);
                                if (t > startDate)
                                {
                                    startDate = t;
                                }
                                t = a.AddWorkDuration(t, a.Duration);
                                if (t > endDate)
                                {
                                    endDate = t;
                                }
                                break;
                            case ConstraintType.StartToStart:
                                t = ic.AddLag(activity.LeveledEarlyStart);
                                t = isMilestone ? t : a.NextWorkingTime(t);
                                startDate = TimeUtil.Max(startDate, t);
                                endDate = TimeUtil.Max(endDate, a.AddWorkDuration(t, a.Duration));
                                break;
                            case ConstraintType.EndToEnd:
                                t = ic.AddLag(activity.EarlyFinish);
                                endDate = TimeUtil.Max(endDate, t);
                                startDate = TimeUtil.Max(startDate, a.RemoveWorkDuration(t, a.Duration));
                                break;
                            case ConstraintType.StartToEnd:
                                t = ic.AddLag(activity.LeveledEarlyStart);
                                endDate = TimeUtil.Max(endDate, t);
                                startDate = TimeUtil.Max(startDate, a.RemoveWorkDuration(t, a.Duration));
                                break;
                        }
                    }
                }
                // An activity that has started is anchored at its actual start whatever its
                // predecessors say.
                if (a.IsStarted)
                {
                    // The started case replaces every link result. The constraint application
                    // below can still change it.
                    startDate = a.ActualStartTime;
                    endDate = a.AddWorkDuration(startDate, a.Duration);
                }
                // Constraint dates are applied after every link, to both ends independently.
                startDate = a.ApplyConstraintStart(startDate);
                endDate = a.ApplyConstraintEnd(endDate);
                if (_partialEarlyStartComputation)
                {
                    // When recomputation pushes the early start later, that shift is taken out of
                    // the leveling delay so it is not counted twice. The delay is floored at zero.
                    // For example, with a delay of 3 days and a start moved 2 days later, the
                    // delay becomes 1 day.
                    if (startDate > a.EarlyStart)
                    {
                        if (a.LevelingDelay != TimeSpan.Zero)
                        {
                            TimeSpan t = a.LevelingDelay - (startDate - a.EarlyStart);
                            if (t.Ticks >= 0)
                            {
                                a.LevelingDelay = t;
                            }
                            else
                            {
                                a.LevelingDelay = TimeSpan.Zero;
                            }
                        }
                    }
                }
                // The leveled end includes the leveling delay: the work runs from start + delay.
                endDate = TimeUtil.Max(endDate, a.AddWorkDuration(startDate + a.LevelingDelay, a.Duration));
                // The constraint end is applied again because adding the leveling delay may have
                // moved the end past the limit set earlier.
                endDate = a.ApplyConstraintEnd(endDate);
            }
            // Summaries also store their early dates here, taken from the span of their children.
            a.SetEarlyStart(startDate);
            a.SetEarlyFinish(endDate);
            if (_partialEarlyStartComputation)
            {
                // In partial mode the new dates are applied at once, because leveling reads
                // StartTime/EndTime directly. The activity is then removed from the invalidated
                // set.
                ScheduleActivity(a, true);
                _invalidatedActivities.Remove(a);
            }
            // The project end is the maximum early finish over every activity computed, summaries
            // included.
            _projectEnd = TimeUtil.Max(_projectEnd, a.EarlyFinish);
            SetEarlyStartComputed(a);
            // Only full passes pushed this activity onto the recursion stack, so only they pop it.
            if (!_partialEarlyStartComputation)
            {
                SetComputing(a, false);
            }
            return useLeveling;
        }



        // Second pass: As late as possible scheduling.
        private void ComputeLateFinish()
        {
            // Cleared before and after, like the forward pass.
            _lateFinishComputed.Clear();
            try
            {
                IActivityCollection children = _model.Activities;
                int n = children.Count;
                for (int i = 0; i < n; i++)
                {
                    ComputeLateFinish((SchedulingActivity)children[i]);
                }
            }
            finally
            {
                _lateFinishComputed.Clear();
            }
        }

        /// <summary>
        /// Computes late start and finish. Each successor is computed first. Summaries take the
        /// earliest late start and the latest late finish of their children, and leaves start from
        /// the project end and are pulled earlier by each successor link.
        /// </summary>
        private void ComputeLateFinish(SchedulingActivity a)
        {
            if (LateFinishComputed(a))
            {
                return;
            }


            DateTime endTime = DateTime.MinValue;
            DateTime startTime = DateTime.MaxValue;
            if (a.IsSummary)
            {
                endTime = DateTime.MinValue;
                startTime = DateTime.MaxValue;
                IActivityCollection children = a.ChildActivities;
                int n = children.Count;
                for (int i = 0; i < n; i++)
                {
                    var child = (SchedulingActivity)children[i];
                    ComputeLateFinish(child);
                    endTime = TimeUtil.Max(child.LateFinish, endTime);
                    startTime = TimeUtil.Min(child.LateStart, startTime);
                }
            }
            else
            {
                // These are the links in which this activity is the source, so their ToActivity is
                // a successor.
                SchedulingConstraint[] constraints = GetFromConstraints(a);
                int cn = constraints.Length;
                bool isMilestone = a.Duration == TimeSpan.Zero;
                // With multiple critical paths, an activity without successors ends late at its
                // own early finish instead of the project end, so each chain gets its own critical
                // path.
                DateTime remainingDate = (_model.MultipleCriticalPath && (cn == 0))
                                             ? a.EarlyFinish
                                             : _projectEnd;
                // The default window ends at remainingDate and starts one work duration earlier. A
                // milestone collapses to the single date.
                startTime = isMilestone ? remainingDate : a.RemoveWorkDuration(remainingDate, a.Duration);
                endTime = remainingDate;
                // Each link can only lower the dates through the min rule. For example, with the
                // project end on day 10 and a finish-to-start successor whose pre-level late start
                // is day 7 with no lag, the late finish drops to the working time before day 7.
                for (int c = 0; c < cn; c++)
                {
                    SchedulingConstraint ic = constraints[c];
                    var activity = (SchedulingActivity)ic.ToActivity;
                    ConstraintType ct = ic.Type;
                    ComputeLateFinish(activity);
                    switch (ct)
                    {
                        case ConstraintType.EndToStart:
                            // Late dates are derived from successors' pre-level late dates, so
                            // leveling delays do not shrink predecessors' slack.
                            DateTime t = ic.RemoveLag(activity.PreLevelLateStart);
                            // Non-milestones end at the previous working time. The
                            // finish-to-finish case below applies no such shift.
                            t = isMilestone ? t : a.PreviousWorkingTime(t);
                            endTime = TimeUtil.Min(endTime, t);
                            startTime = TimeUtil.Min(startTime, a.RemoveWorkDuration(t, a.Duration));
                            break;
                        case ConstraintType.StartToStart:
                            t = ic.RemoveLag(activity.PreLevelLateStart);
                            t = isMilestone ? t : a.PreviousWorkingTime(t);
                            startTime = TimeUtil.Min(startTime, t);
                            endTime = TimeUtil.Min(endTime, a.AddWorkDuration(t, a.Duration));
                            break;
                        case ConstraintType.EndToEnd:
                            t = ic.RemoveLag(activity.PreLevelLateFinish);
                            endTime = TimeUtil.Min(endTime, t);
                            startTime = TimeUtil.Min(startTime, a.RemoveWorkDuration(t, a.Duration));
                            break;
                        case ConstraintType.StartToEnd:
                            t = ic.RemoveLag(activity.PreLevelLateFinish);
                            t = isMilestone ? t : a.PreviousWorkingTime(t);
                            startTime = TimeUtil.Min(startTime, t);
                            endTime = TimeUtil.Min(endTime, a.AddWorkDuration(t, a.Duration));
                            break;
                    }
                }

                // Only the late start is pinned to the actual start; the late finish stays as
                // derived from successors.
                if (a.IsStarted)
                {
                    startTime = a.ActualStartTime;
                }
                startTime = a.ApplyConstraintStart(startTime);
                endTime = a.ApplyConstraintEnd(endTime);
            }
            // Both late dates are stored and the activity is marked done, so later successors'
            // predecessors read final values.
            a.SetLateFinish(endTime);
            a.SetLateStart(startTime);

            SetLateFinishComputed(a);
        }


        /// <summary>
        /// The model's end date is set to the forward pass's project end before activities are
        /// placed. If Schedule is reached, every activity is placed; a cycle exception in the
        /// forward pass prevents it.
        /// </summary>
        private void Schedule()
        {
            _model.SetEndDate(_projectEnd);
            IActivityCollection children = _model.Activities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                Schedule((SchedulingActivity)children[i]);
            }
        }

        /// <summary>
        /// Children are placed and their slack computed before their parent. As-late-as-possible
        /// activities take their late dates, and all others take their leveled early start and
        /// early finish.
        /// </summary>
        private void Schedule(
            SchedulingActivity activity)
        {
            IActivityCollection children = activity.ChildActivities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                Schedule((SchedulingActivity)children[i]);
            }
            ScheduleActivity(activity, activity.Constraint != ActivityConstraintType.AsLateAsPossible);
            ComputeSlack(activity);
        }

        /// <summary>
        /// Sets Adjusting while writing the dates and restores the previous value in finally, even
        /// on an exception, so a nested call leaves the outer setting unchanged.
        /// </summary>
        private static void ScheduleActivity(
            SchedulingActivity activity,
            bool asSoon)
        {
            bool adjusting = activity.Adjusting;
            activity.Adjusting = true;
            try
            {
                if (asSoon)
                {
                    activity.StartTime = activity.LeveledEarlyStart;
                    activity.EndTime = activity.EarlyFinish;
                }
                else
                {
                    activity.StartTime = activity.LateStart;
                    activity.EndTime = activity.LateFinish;
                }
            }
            finally
            {
                activity.Adjusting = adjusting;
            }
        }

        private void ComputeSlack(SchedulingActivity a)
        {
            TimeSpan startSlack, endSlack;
            // As-late-as-possible activities are placed at their late dates, so their total slack
            // is zero by definition.
            if (a.Constraint == ActivityConstraintType.AsLateAsPossible)
            {
                a.SetTotalSlack(TimeSpan.Zero);
            }
            else
            {
                // Start slack uses the leveled early start, so a leveling delay uses up slack. For
                // example, with every day a working day, early dates on days 2 to 4 and late dates
                // on days 5 to 6 give start slack 3, end slack 2 and total slack 2.
                startSlack = Calendar.WorkBetween(a.LeveledEarlyStart, a.LateStart);
                endSlack = Calendar.WorkBetween(a.EarlyFinish, a.LateFinish);
                // Once started, only finish slack is meaningful because the start is fixed.
                if (a.IsStarted)
                {
                    a.SetTotalSlack(endSlack);
                }
                else
                {
                    a.SetTotalSlack(TimeUtil.Min(startSlack, endSlack));
                }
            }
            // A fully completed activity is never critical, whatever its slack.
            if (a.WorkComplete == 1.0f)
            {
                a.SetCritical(false);
            }
            else
            {
                // For example, with a threshold of zero only activities with no remaining slack
                // become critical.
                a.SetCritical(a.TotalSlack <= _model.CriticalSlackThreshold);
            }

            // Free slack is capped by total slack and by the work time to each successor's
            // dependent date, after lag.
            TimeSpan freeSlack = a.TotalSlack;
            // These links include those inherited from ancestors, so a child's free slack is also
            // limited by its summary's successors.
            SchedulingConstraint[] constraints = GetFromConstraints(a);
            int n = constraints.Length;
            for (int i = 0; i < n; i++)
            {
                SchedulingConstraint constraint = constraints[i];
                var successor = (SchedulingActivity)constraint.ToActivity;
                ConstraintType ct = constraint.Type;
                switch (ct)
                {
                    case ConstraintType.EndToStart:
                        // Finish-to-start free slack is the work time from this finish plus lag to
                        // the successor's leveled start. For example, a total slack of 4 days with
                        // the finish plus lag on day 5 and the successor starting on day 7 gives 2
                        // days.
                        freeSlack = TimeUtil.Min(freeSlack,
                                                 Calendar.WorkBetween(constraint.AddLag(a.EarlyFinish),
                                                                     successor.LeveledEarlyStart));
                        break;
                    // Start-to-start measures from the unleveled early start, while
                    // start-to-finish below measures from the leveled one.
                    case ConstraintType.StartToStart:
                        freeSlack = TimeUtil.Min(freeSlack,
                                                 Calendar.WorkBetween(constraint.AddLag(a.EarlyStart),
                                                                     successor.LeveledEarlyStart));
                        break;
                    case ConstraintType.EndToEnd:
                        freeSlack = TimeUtil.Min(freeSlack,
                                                 Calendar.WorkBetween(constraint.AddLag(a.EarlyFinish),
                                                                     successor.EarlyFinish));
                        break;
                    case ConstraintType.StartToEnd:
                        freeSlack = TimeUtil.Min(freeSlack,
                                                 Calendar.WorkBetween(constraint.AddLag(a.LeveledEarlyStart),
                                                                     successor.EarlyFinish));
                        break;
                }
            }
            a.SetFreeSlack(freeSlack);
        }


        /////////////////////////////////////////////////
        // FROM HERE : Leveling methods
        /////////////////////////////////////////////////

        private void InitLeveling()
        {
            _model._leveling = true;
            _IDS.Clear();
            int id = 0;
            IActivityCollection children = _model.Activities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                InitLeveling((SchedulingActivity)children[i], ref id);
            }
            ComputeSucessors();
            ComputePredecessors();
        }

        /// <summary>
        /// Numbers activities depth-first; these ids are the final tie-breaker in LevelingComparer.
        /// Dates from before leveling are recorded.
        /// </summary>
        private void InitLeveling(
            SchedulingActivity activity, ref int id)
        {
            _IDS[activity] = id++;
            // With this option each run starts from zero delays. Without it, delays from earlier
            // runs remain and are added to.
            if (_model.ClearDelaysBeforeLeveling)
            {
                activity.LevelingDelay = TimeSpan.Zero;
            }
            // Pre-level dates are the current StartTime and EndTime, so they reflect whatever the
            // last schedule placed.
            activity.PreleveledStart = activity.StartTime;
            activity.PreleveledEnd = activity.EndTime;
            IActivityCollection children = activity.ChildActivities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                InitLeveling((SchedulingActivity)children[i], ref id);
            }
        }

        /// <summary>
        /// After this call the closure lookups return null, so IsPredecessor, HasNonLeveledPred and
        /// InvalidateEarlyStart must not run until InitLeveling is called again.
        /// </summary>
        private void EndLeveling()
        {
            _IDS.Clear();
            _cumululatedSucessors.Clear();
            _cumululatedPredecessors.Clear();
            _invalidatedActivities.Clear();
            _model._leveling = false;
        }

        /// <summary>
        /// Resets every delay in the tree to zero. No dates are recomputed here; a critical path
        /// run is needed for the change to show.
        /// </summary>
        public void ClearLeveling()
        {
            IActivityCollection children = _model.Activities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                ClearLeveling(children[i]);
            }
        }

        private static void ClearLeveling(IActivity activity)
        {
            ((SchedulingActivity)activity).LevelingDelay = TimeSpan.Zero;
            IActivityCollection children = activity.ChildActivities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                ClearLeveling(children[i]);
            }
        }

        /// <summary>
        /// Returns true as soon as any reservation is on a resource of type Work.
        /// </summary>
        private static bool UseWorkResource(IActivity a)
        {
            foreach (IReservation reservation in a.Reservations)
            {
                if (((SchedulingResource)reservation.Resource).Type == ResourceType.Work)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Only leaf, non-milestone activities booked on a work resource take part in leveling.
        /// </summary>
        private static void GetAllLevelingActivities(IActivity a,
                                                     Hashtable result)
        {
            // Summaries and milestones are excluded, but their children are still visited. The
            // hashtable serves as a set, so no activity is added twice.
            if (!a.IsSummary && !a.Milestone)
            {
                if (UseWorkResource(a))
                {
                    result[a] = a;
                }
            }
            IActivityCollection children = a.ChildActivities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                GetAllLevelingActivities(children[i], result);
            }
        }

        /// <summary>
        /// Collects leveling candidates from the whole tree into a set whose keys become the
        /// sweep's list.
        /// </summary>
        private Hashtable GetAllLevelingActivities()
        {
            Hashtable result = new Hashtable();
            IActivityCollection children = _model.Activities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                GetAllLevelingActivities(children[i], result);
            }
            return result;
        }

        /// <summary>
        /// Sums units over all of the activity's reservations on this resource and returns zero
        /// when there are none. For example, two bookings of 0.5 and 0.75 give 1.25.
        /// </summary>
        private static float GetDemand(SchedulingActivity a,
                                       SchedulingResource resource)
        {
            float units = 0;
            foreach (IReservation reservation in a.Reservations)
            {
                if (reservation.Resource == resource)
                {
                    units += reservation.Units;
                }
            }
            return units;
        }

        /// <summary>
        /// Tests reservations by resource reference only and ignores their units.
        /// </summary>
        private static bool UseResource(IActivity a,
                                        IResource res)
        {
            foreach (IReservation r in a.Reservations)
            {
                if (r.Resource == res)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True if a predecessor starting after t is still among the activities being leveled.
        /// </summary>
        private bool HasNonLeveledPred(SchedulingActivity a,
                                      DateTime t, Hashtable levelingActivities)
        {
            // Reads the transitive predecessor closure, which exists only during leveling, and
            // compares the raw _startTime field.
            var predecessors = (SchedulingActivity[])_cumululatedPredecessors[a];
            int n = predecessors.Length;
            for (int i = 0; i < n; i++)
            {
                SchedulingActivity activity = predecessors[i];
                if (activity._startTime > t)
                {
                    if ((levelingActivities[activity] != null))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The comparison is strict: for example, a demand of 1.0 against a maximum of 1.0 is not
        /// over the limit.
        /// </summary>
        public static bool UseMoreThanMax(SchedulingActivity a,
                                         SchedulingResource resource)
        {
            return GetDemand(a, resource) > resource.MaxUnits;
        }

        /// <summary>
        /// Returns true if the activity alone exceeds the maximum of any resource it reserves, work
        /// or not.
        /// </summary>
        public static bool UseMoreThanMax(SchedulingActivity a)
        {
            foreach (SchedulingReservation reservation in a.Reservations)
            {
                if (UseMoreThanMax(a, reservation.Resource as SchedulingResource))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A delay at t is allowed only if a no-later-than constraint date still lies after t. For
        /// finish constraints, the latest start is derived from that date.
        /// </summary>
        private static bool CanLevel(SchedulingActivity a,
                                     DateTime t)
        {
            if (!a.CanDelay())
            {
                return false;
            }

            switch (a.Constraint)
            {
                case ActivityConstraintType.FinishNoLaterThan:
                    {
                        // The latest allowed start is the constraint date minus the work duration,
                        // or the date itself for milestones. For example, a finish no later than
                        // day 10 with 3 working days of work gives day 7, so a delay at day 8 is
                        // refused.
                        DateTime endDate = a.Duration.Ticks == 0 ? a.ConstraintDate : a.RemoveWorkDuration(a.ConstraintDate, a.Duration);
                        return endDate > t;
                    }
                case ActivityConstraintType.StartNoLaterThan:
                    return a.ConstraintDate > t;
                default:
                    return true;
            }
        }

        /// <summary>
        /// Flattens the resource tree into an array of work resources that have at least one
        /// reservation.
        /// </summary>
        private SchedulingResource[] GetWorkResources()
        {
            var result = new ArrayList();
            foreach (SchedulingResource r in _model.Resources)
            {
                GetWorkResources(r, result);
            }
            return (SchedulingResource[])result.ToArray(typeof(SchedulingResource));
        }

        /// <summary>
        /// Collects work resources recursively through child resources, skipping those without
        /// reservations.
        /// </summary>
        private static void GetWorkResources(SchedulingResource resource,
                                    ArrayList list)
        {
            // A resource that fails the test is still descended into, so qualifying child
            // resources are kept.
            if (resource.Type == ResourceType.Work && resource.Reservations.Count != 0)
            {
                list.Add(resource);
            }
            foreach (SchedulingResource child in resource.ChildResources)
            {
                GetWorkResources(child, list);
            }
        }

        /// <summary>
        /// Sweeps a date cursor t from the earliest start among candidates. At each t, and for each
        /// work resource, it repeatedly delays one overloading activity until demand fits or
        /// leveling stops. It then recomputes stale activities, advances t to the next start date,
        /// and drops finished activities. A final critical path run publishes the result.
        /// </summary>
        public void LevelResources()
        {
            var dueToLeveling = false;

            // Old invalidations are dropped before the closures are built so that the first
            // partial recomputation starts clean.
            _invalidatedActivities.Clear();

            InitLeveling();

            SchedulingResource[] resources = GetWorkResources();
            Hashtable tmp = GetAllLevelingActivities();
            var activities = new ArrayList(tmp.Keys);

            int n = activities.Count;
            int rn = resources.Length;
            int actn = n;
            // With no candidate or no work resource, the leveling tables are released and no
            // critical path run happens, so the schedule stays as it was.
            if (actn == 0 || rn == 0)
            {
                EndLeveling();
                return;
            }
            IComparer startTimeComparer = new StartTimeComparer();
            var levelingComparer = new LevelingComparer(this);

            var tmpA = new ArrayList();
            var tmpB = new ArrayList();
            var invalidatedA = new ArrayList();

            // futureInvalidatedActivitity says whether a later cursor date was found.
            // resetLeveling stops work at the current date. invalidatedDate records the date
            // reported to the model when an overload cannot be removed.
            bool futureInvalidatedActivitity = false;
            bool resetLeveling = false;
            DateTime invalidatedDate = ProjectSchedulingModel.DateUnknown;

            activities.Sort(startTimeComparer);
            // The cursor starts at the earliest current start among the candidates, after sorting.
            DateTime t = ((IActivity)activities[0]).StartTime;
            do
            {
                bool loop = true;

                for (int r = 0; r < rn; r++)
                {
                    SchedulingResource resource = resources[r];
                    levelingComparer.resource = resource;
                    // The inner loop repeats while the last scan found an overload. Each round
                    // delays one activity and rescans at the same t.
                    float max = resource.MaxUnits;
                    loop = true;
                    // Each bucket grows at its own insertion point: started activities stay at the
                    // front, activities that cannot be delayed follow them, and delayable ones
                    // come last. The last entry is therefore the first candidate to delay.
                    while (loop && !resetLeveling)
                    {
                        loop = false;
                        tmpA.Clear();
                        float units = 0;
                        // Activities running at t satisfy start <= t < end. For example, at t =
                        // day 3 an activity from day 1 to day 3 is not counted, but one from day 3
                        // to day 5 is.
                        for (int i = 0; i < n; i++)
                        {
                            var activity = (SchedulingActivity)activities[i];
                            DateTime startTime = activity.StartTime;
                            // The list is sorted by start, so the first activity that starts after
                            // t ends the scan.
                            if (startTime > t)
                            {
                                break;
                            }
                            if ((t >= startTime) && (t < activity.EndTime))
                            {
                                float d = GetDemand(activity, resource);
                                // Activities with zero demand on this resource neither count
                                // toward the load nor become candidates.
                                if (d != 0)
                                {
                                    tmpA.Add(activity);
                                    units += d;
                                }
                            }
                        }

                        if (units > max)
                        {
                            loop = true;
                            // Sorted by start, late start, total slack, duration, demand,
                            // descending priority, then id, so the order among overloading
                            // activities is deterministic.
                            tmpA.Sort(levelingComparer);
                            // tmpB reorders the sorted overload set so that predecessors come
                            // first. For example, from [B, A] where A precedes B, B is placed at
                            // index 0 and then A is inserted before it, giving [A, B].
                            tmpB.Clear();
                            int bl = 0;
                            int nn = tmpA.Count;
                            for (int i = 0; i < nn; i++)
                            {
                                var activity = (SchedulingActivity)tmpA[i];
                                int index = bl;
                                // Walking back from the end leaves index at the earliest entry
                                // that has this activity as a predecessor, so a predecessor is
                                // always placed before its successors.
                                for (int j = bl - 1; j >= 0; j--)
                                {
                                    var tmp1 = (SchedulingActivity)tmpB[j];
                                    if (IsPredecessor(activity, tmp1))
                                    {
                                        index = j;
                                    }
                                }
                                tmpB.Insert(index, activity);
                                bl++;
                            }

                            tmpA.Clear();
                            // The three counters are insertion points: necessary counts started
                            // entries, notStarted marks the end of the non-delayable block, and
                            // moreNecessary marks the end of the delayable block. For example,
                            // started A, non-delayable B and delayable C give [A, B, C].
                            int moreNecessary = 0;
                            int notStarted = 0;
                            int necessary = 0;
                            nn = tmpB.Count;
                            for (int i = 0; i < nn; i++)
                            {
                                var activity = (SchedulingActivity)tmpB[i];
                                if (activity.IsStarted)
                                {
                                    tmpA.Insert(necessary++, activity);
                                    notStarted++;
                                    moreNecessary++;
                                }
                                else
                                {
                                    if (!CanLevel(activity, t))
                                    {
                                        moreNecessary++;
                                        tmpA.Insert(notStarted++, activity);
                                    }
                                    else
                                    {
                                        // tmp still holds every original leveling candidate,
                                        // including activities already dropped from the sweep
                                        // list.
                                        var hasNonLeveledPred = HasNonLeveledPred(activity, t, tmp);
                                        if (hasNonLeveledPred)
                                        {
                                            // An activity with a later-starting predecessor that
                                            // is still being leveled is added at the end as well
                                            // as inserted below, so it may appear twice and is the
                                            // preferred one to delay.
                                            tmpA.Add(activity);
                                        }
                                        tmpA.Insert(moreNecessary++, activity);
                                    }
                                }
                            }
                            int L = 0;
                            units = 0;
                            // Demand is accumulated in priority order; L becomes the index of the
                            // first activity that pushes the total past the maximum.
                            for (int i = 0; i < tmpA.Count; i++)
                            {
                                var activity = (SchedulingActivity)tmpA[i];
                                float u = GetDemand(activity, resource);
                                float total = units + u;
                                if (total > max)
                                {
                                    if (!activity.IsStarted)
                                    {
                                        // An overload that cannot be removed by delaying stops the
                                        // sweep: the activity is pinned by a constraint or alone
                                        // needs more than the resource offers. The model is told
                                        // the progress fraction and the date at which it happened.
                                        if (!CanLevel(activity, t) || UseMoreThanMax(activity, resource))
                                        {
                                            // OnLeveling's return decides what happens next. True
                                            // lets the advance step below run, clear resetLeveling
                                            // and continue at the next date. False ends the do
                                            // loop and keeps the delays assigned so far.
                                            resetLeveling = true;
                                            invalidatedDate = t;
                                            dueToLeveling = _model.OnLeveling((float)(actn - n) / actn, resetLeveling, invalidatedDate, resource);
                                        }
                                    }
                                    L = i;
                                    break;
                                }
                                units += u;
                            }
                            if (!resetLeveling)
                            {
                                var ac = (SchedulingActivity)tmpA[tmpA.Count - 1];
                                // If even the least important candidate has already started, no
                                // delay is possible at t, so leveling is reset.
                                if (ac.IsStarted)
                                {
                                    // Setting both flags ends work at this date for every
                                    // resource. Because dueToLeveling is true, the advance step
                                    // still runs and clears resetLeveling, so the sweep continues
                                    // at the next date.
                                    resetLeveling = true;
                                    dueToLeveling = true;
                                }
                            }
                            if (!resetLeveling)
                            {
                                var ac = (SchedulingActivity)tmpA[tmpA.Count - 1];
                                // The target starts at MaxValue and drops to the earliest end
                                // among the fitting entries that are not skipped. Entries that are
                                // the candidate itself, including its duplicate, are ignored by
                                // reference.
                                DateTime d = DateTime.MaxValue;
                                // The delay target is the earliest end among the activities that
                                // fit under the maximum. Predecessors of the delayed activity that
                                // can themselves be delayed are skipped. For example, if fitting
                                // activities end on day 5 and day 8, the candidate is moved to the
                                // next working time after day 5.
                                for (int i = 0; i < L; i++)
                                {
                                    var act = (SchedulingActivity)tmpA[i];
                                    if (act != ac)
                                    {
                                        if (!(IsPredecessor(ac, act) && CanLevel(act, t)))
                                        {
                                            DateTime date = act.EndTime;
                                            if (date < d)
                                            {
                                                d = date;
                                            }
                                        }
                                    }
                                }

                                // The next working time comes from the resource's own calendar
                                // when it has one, and from the model calendar otherwise.
                                if (resource.Calendar != null)
                                {
                                    d = resource.Calendar.NextWorkingTime(d);
                                }
                                else
                                {
                                    d = _model.Calendar.NextWorkingTime(d);
                                }
                                // The delay is added to any existing delay, so repeated passes
                                // accumulate. Start times are then recomputed for the delayed
                                // activity, its ancestors and successors, and the list is sorted
                                // again so the start-ordered break in the demand scan stays valid.
                                TimeSpan span = d - ac.StartTime;
                                ac.LevelingDelay += span;
                                ReComputeEarlyStart(ac, t);
                                activities.Sort(startTimeComparer);
                            }
                        }
                    }
                }

                // Advances t to the earliest start after t among activities that were not
                // invalidated. Invalidated ones are first recomputed, and their new starts can
                // pull the next date earlier.
                if (!resetLeveling || dueToLeveling)
                {
                    futureInvalidatedActivitity = false;
                    DateTime newInvalidatedDate = DateTime.MaxValue;
                    // This first scan only bounds which invalidated activities get recomputed. It
                    // finds the earliest start after t among activities not waiting for
                    // recomputation, and the sorted order makes the break valid.
                    for (int i = 0; i < n; i++)
                    {
                        var activity = (SchedulingActivity)activities[i];
                        DateTime activityStart = activity.StartTime;
                        if (_invalidatedActivities[activity] == null)
                        {
                            if (activityStart >= newInvalidatedDate)
                            {
                                break;
                            }
                            if ((activityStart > t) && (activityStart < newInvalidatedDate))
                            {
                                futureInvalidatedActivitity = true;
                                newInvalidatedDate = activityStart;
                            }
                        }
                    }
                    // Invalidated leaf activities starting no later than that bound are recomputed
                    // in partial mode. A recomputed start that lands between t and the bound
                    // lowers the bound for the rest of the loop.
                    _partialEarlyStartComputation = true;
                    _earlyStartComputed.Clear();
                    invalidatedA.Clear();
                    invalidatedA.AddRange(_invalidatedActivities.Keys);

                    foreach (SchedulingActivity activity in invalidatedA)
                    {
                        if (!activity.IsSummary && (activity.StartTime <= newInvalidatedDate))
                        {
                            ComputeEarlyStart(activity, false);
                            DateTime activityStart = activity.StartTime;
                            if ((activityStart > t) && (activityStart < newInvalidatedDate))
                            {
                                futureInvalidatedActivitity = true;
                                newInvalidatedDate = activityStart;
                            }
                        }
                    }

                    _earlyStartComputed.Clear();
                    _partialEarlyStartComputation = false;

                    // Recomputation can change starts, so the list is sorted again and the next
                    // date is searched again from scratch.
                    activities.Sort(startTimeComparer);
                    futureInvalidatedActivitity = false;
                    newInvalidatedDate = DateTime.MaxValue;
                    for (int i = 0; i < n; i++)
                    {
                        var activity = (SchedulingActivity)activities[i];
                        DateTime activityStart = activity.StartTime;
                        if (_invalidatedActivities[activity] == null)
                        {
                            if (activityStart >= newInvalidatedDate)
                            {
                                break;
                            }
                            if ((activityStart > t) && (activityStart < newInvalidatedDate))
                            {
                                futureInvalidatedActivitity = true;
                                newInvalidatedDate = activityStart;
                            }
                        }
                    }
                    // When nothing starts after t, t becomes MaxValue and the do loop ends because
                    // no later date was found.
                    t = newInvalidatedDate;
                    if (futureInvalidatedActivitity)
                    {
                        // The list is cloned because activities are removed while iterating.
                        // Activities finished by the next date, with no pending later predecessor,
                        // are dropped from further passes, and that drop feeds the progress
                        // fraction (actn - n) / actn.
                        var activitiesList = (ArrayList)activities.Clone();
                        foreach (SchedulingActivity activity in activitiesList)
                        {
                            if (activity.StartTime > newInvalidatedDate)
                            {
                                break;
                            }
                            // An activity that ends by the next date cannot overload anything
                            // later, unless a candidate predecessor starting after that date may
                            // still move it.
                            if (activity.EndTime <= newInvalidatedDate)
                            {
                                if (!HasNonLeveledPred(activity, newInvalidatedDate, tmp))
                                {
                                    activities.Remove(activity);
                                }
                            }
                        }
                        // The shortened count bounds every later scan. The do loop also needs at
                        // least two activities to continue.
                        n = activities.Count;
                    }
                    // When dueToLeveling is set, a stop raised at this date is cancelled so the
                    // sweep can go on.
                    if (dueToLeveling)
                    {
                        resetLeveling = false;
                    }
                    // Progress is the dropped fraction of the original candidates. For example, 10
                    // candidates with 6 left report 0.4.
                    _model.OnLeveling((float)(actn - n) / actn);
                }
            }
            while (!resetLeveling && futureInvalidatedActivitity && (n > 1));
            // This point is reached when no later date remains, when one activity or none is left,
            // or when OnLeveling returned false after an unresolvable overload. In every case the
            // delays assigned so far are kept.
            _model._leveling = false;
            // The leveling flag is cleared before the final critical path run so the model
            // schedules normally. The run is passed true so as-late-as-possible activities are
            // placed after leveling.
            ComputeCriticalPath(true);
            // Full progress is reported before the closures, ids and invalidations are released.
            _model.OnLeveling(1.0f);
            EndLeveling();
        }


        /// <summary>
        /// Transitive successors: children and their successors, plus constraint successors and
        /// theirs, memoized. Cycles are not guarded against here.
        /// </summary>
        private void ComputeSucessors(IActivity a)
        {
            if (_cumululatedSucessors[a] == null)
            {
                var tmp = new ArrayList();
                // Children count as successors of their parent, so delaying a summary also
                // invalidates every descendant. ArrayList.Contains is a linear search, so building
                // a closure grows with the square of its size.
                foreach (IActivity child in a.ChildActivities)
                {
                    ComputeSucessors(child);
                    if (!tmp.Contains(child))
                    {
                        tmp.Add(child);
                    }
                    var sucessors = (SchedulingActivity[])_cumululatedSucessors[child];
                    int sn = sucessors.Length;
                    for (int j = 0; j < sn; j++)
                    {
                        IActivity o = sucessors[j];
                        if (!tmp.Contains(o))
                        {
                            tmp.Add(o);
                        }
                    }
                }
                // The inherited links are included, so an activity's closure also holds the
                // successors linked to its ancestors.
                SchedulingConstraint[] constraints = GetFromConstraints(a);
                int cn = constraints.Length;
                for (int i = 0; i < cn; i++)
                {
                    var sa = (SchedulingActivity)constraints[i].ToActivity;
                    ComputeSucessors(sa);
                    if (!tmp.Contains(sa))
                    {
                        tmp.Add(sa);
                    }
                    var sucessors = (SchedulingActivity[])_cumululatedSucessors[sa];
                    int sn = sucessors.Length;
                    for (int j = 0; j < sn; j++)
                    {
                        IActivity o = sucessors[j];
                        if (!tmp.Contains(o))
                        {
                            tmp.Add(o);
                        }
                    }
                }
                // The array is stored only after the recursion returns, so memoization covers only
                // activities that are fully built.
                _cumululatedSucessors[a] = tmp.ToArray(typeof(SchedulingActivity));
            }
        }

        /// <summary>
        /// Only top-level activities are started here; the rest are reached through children and
        /// links.
        /// </summary>
        private void ComputeSucessors()
        {
            _cumululatedSucessors.Clear();
            IActivityCollection children = _model.Activities;
            int n = children.Count;
            for (int i = 0; i < n; i++)
            {
                ComputeSucessors(children[i]);
            }
        }

        /// <summary>
        /// Transitive predecessors, mirrored from ComputeSucessors: children count as predecessors
        /// of their summary.
        /// </summary>
        private void ComputePredecessors(IActivity a)
        {
            if (_cumululatedPredecessors[a] == null)
            {
                ArrayList predecessors = new ArrayList();
                foreach (IActivity child in a.ChildActivities)
                {
                    ComputePredecessors(child);
                    if (!predecessors.Contains(child))
                    {
                        predecessors.Add(child);
                    }
                    var childPredecessors = (SchedulingActivity[])_cumululatedPredecessors[child];

                    foreach (IActivity o in childPredecessors)
                    {
                        if (!predecessors.Contains(o))
                        {
                            predecessors.Add(o);
                        }
                    }
                }
                // The links where this activity is the target give its direct predecessors,
                // including those inherited from ancestors.
                SchedulingConstraint[] toConstraints = GetToConstraints(a);
                int n = toConstraints.Length;
                for (int i = 0; i < n; i++)
                {
                    var toPredecessor = (SchedulingActivity)toConstraints[i].FromActivity;
                    ComputePredecessors(toPredecessor);
                    if (!predecessors.Contains(toPredecessor))
                    {
                        predecessors.Add(toPredecessor);
                    }
                    var toPredecessors = (SchedulingActivity[])_cumululatedPredecessors[toPredecessor];

                    foreach (IActivity o in toPredecessors)
                    {
                        if (!predecessors.Contains(o))
                        {
                            predecessors.Add(o);
                        }
                    }
                }
                _cumululatedPredecessors[a] = predecessors.ToArray(typeof(SchedulingActivity));
            }
        }

        /// <summary>
        /// Built after the successor closures. It reuses the same cached link arrays.
        /// </summary>
        private void ComputePredecessors()
        {
            _cumululatedPredecessors.Clear();
            foreach (IActivity child in _model.Activities)
            {
                ComputePredecessors(child);
            }
        }

        /// <summary>
        /// Asks whether a is in b's transitive predecessor closure; this is valid only between
        /// InitLeveling and EndLeveling.
        /// </summary>
        public bool IsPredecessor(IActivity a,
                                  IActivity b)
        {
            // A linear scan of b's closure. An activity with no entry in the table makes the
            // Length access throw.
            var predecessors = (SchedulingActivity[])_cumululatedPredecessors[b];
            int n = predecessors.Length;
            for (int i = 0; i < n; i++)
            {
                if (predecessors[i] == a)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
