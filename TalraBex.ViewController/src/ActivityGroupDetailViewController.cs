/*
 * Runs the activity group detail view. It builds and caches the grid, timeline and bullet data for
 * one activity group, and it keeps one pagination helper per control state. For each data model
 * change it decides whether the pages need a full repagination, a forced rebind, or only a refresh
 * of single rows. Data model and control state events reach the controller through a nested
 * weak-reference container, and that container's handlers can drop their subscriptions once the
 * controller has been collected. User-defined sort order (UDSO) positions move between Event
 * properties through UpdateCommand and CommandGroup objects run by CommandManager: they are copied
 * from the action list view when the view is shown, imported on request, applied to the model, or
 * saved.
 */
using System;
using System.Collections.Specialized;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.UIState;
using TalraBex.Pagination;
using TalraBex.PageControlLib;
using TalraBex.ControlLib.Header;
using TalraBex.Controller;
using TalraBex.Commands;
using TalraBex.Language;
using TalraBex.DataModel.Filters;
using TalraBex.Dialogues.ControlFormat;
using TalraBex.Utils.Trace;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using static TalraBex.Pagination.ControlItemAssignment;
using UIState = TalraBex.DataModel.UIState;

namespace TalraBex.ViewController
{
    /// <summary>
    /// Specialises ViewControllerBase for the ACTIVITYGROUPDETAIL view type. RetrieveData,
    /// GetPaginationHelper and ViewRepaginationRequired handle the ACTIVITYGROUPDETAILGRID control,
    /// or Event updates, themselves and hand every other control type or cause to the base class.
    /// </summary>
    public class ActivityGroupDetailViewController : ViewControllerBase
    {
        // Keys of the data sets cached for the activity group detail control.
        private const string DATA_IDENIFIER_GRID_DATA = "GridData";
        /// <summary>
        /// RetrieveData stores each of these three keys in the ListDictionary it caches for the
        /// grid control type.
        /// </summary>
        private const string DATA_IDENTIFIER_TIMELINE_DATA = "TimelineData";
        private const string DATA_IDENIFIER_BULLETS = "Bullets";

        #region Private nested class

        /// <summary>
        /// Nest a weak reference container to ActivityGroupDetailViewController within ActivityGroupDetailViewController
        /// </summary>
        private class WeakActivityGroupDetailViewControllerContainer : WeakReference
        {
            /// <summary>
            /// The controller is passed to WeakReference, so the event sources that hold this
            /// container's handlers do not keep the controller from being collected.
            /// </summary>
            public WeakActivityGroupDetailViewControllerContainer(ViewControllerBase xiTarget)
                :base(xiTarget)
            {
            }

            /// <summary>
            /// Forwards the static Event.OnObjectCreated notification while the controller is
            /// alive. Once Target is null, the container removes itself from the static event, so a
            /// dead container is detached at the first Event created after the controller is
            /// collected.
            /// </summary>
            public void OnEventCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
            {
                // Target is read once into a local, which holds a strong reference for the rest of
                // the call, so the controller cannot be collected between the null check and the
                // forwarded call.
                ActivityGroupDetailViewController agdvc = Target as ActivityGroupDetailViewController;
                if (agdvc != null)
                {
                    agdvc.OnEventCreated(xiSender, xiArgs);
                }
                else
                {
                    Event.OnObjectCreated -= OnEventCreated;
                }
            }

            /// <summary>
            /// Handles the ControlStateUpdatedInDataModelHandler event from the UIState
            /// </summary>
            /// <param name="sender">The object which has generated the event</param>
            /// <param name="e">The event arguments</param>
            public void ActivityGroupDetailControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
            {
                Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.ActivityGroupDetailControlStateChanged()");

                // Read into a local for the same reason as in OnEventCreated: the null check and
                // the forwarded call then see the same live controller.
                ActivityGroupDetailViewController agdvc = Target as ActivityGroupDetailViewController;
                if (agdvc != null)
                {
                    agdvc.ActivityGroupDetailControlStateChanged(sender, e);
                }
                else
                {
                    // Only the ControlState that raised this event is unsubscribed. Each of the
                    // control states registered in RegisterDataModelHandlers detaches itself on
                    // its own next event after the controller is gone.
                    ControlState cs = sender as ControlState;
                    if(cs != null)
                    {
                        cs.ValueChanged -= ActivityGroupDetailControlStateChanged;
                        Trace.Write(eTraceLevel.INFO, "ActivityGroupDetailViewController.ActivityGroupDetailControlStateChanged() - Controller is dead, removing callback");
                    }
                }

                Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.ActivityGroupDetailControlStateChanged()");
            }

            /// <summary>
            /// Handles the value changed event from the parent activity group
            /// </summary>
            /// <param name="sender">The call sender object</param>
            /// <param name="xiArgs">The call arguments</param>
            public void SubActivityGroupValueChanged(object sender, DataObjectUpdatedEventArgs xiArgs)
            {
                Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.SubActivityGroupValueChanged()");

                // Reacts only to ParentContact or ResponsibleContact changes on an Event. Other
                // objects and other properties arriving from the project's OnValueChanged are
                // ignored here, because Project_Changed handles them.
                if (xiArgs.OriginatingObject is Event)
                {
                    if (xiArgs.PropertyName == "ParentContact" ||
                        xiArgs.PropertyName == "ResponsibleContact")
                    {
                        ActivityGroupDetailViewController agdvc = Target as ActivityGroupDetailViewController;
                        // Skipped while the controller's mRepaginationRequired flag is set, so a
                        // controller already marked for repagination is not repaginated again from
                        // this handler.
                        if (agdvc != null && !agdvc.mRepaginationRequired)
                        {
                            agdvc.Repaginate(false, false);
                        }
                    }
                }

                Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.SubActivityGroupValueChanged()");
            }
        }

        #endregion

        /// <summary>
        /// Assigned in RegisterDataModelHandlers. The data model and the control states hold this
        /// container's methods, not delegates bound directly to this controller.
        /// </summary>
        private WeakActivityGroupDetailViewControllerContainer mWeakContainer;

        #region Construction and destruction

        /// <summary>
        /// Constructor
        /// </summary>
        public ActivityGroupDetailViewController()
            : base(UIState.eViewType.ACTIVITYGROUPDETAIL)
        {
            // The constructor fixes the view type to ACTIVITYGROUPDETAIL through the base
            // constructor.
            Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.ActivityGroupDetailViewController()");

            // Subscribes to a static event on Event, so every controller instance is notified of
            // every new Event; the weak container keeps the event from holding the controller.
            Event.OnObjectCreated += mWeakContainer.OnEventCreated;

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.ActivityGroupDetailViewController()");
        }

        /// <summary>
        /// Clears the grid selection on every page whenever a new Event is created anywhere in the
        /// project, but only while this view is Active. Each page is treated as an
        /// ActivityGroupDetailPageControl.
        /// </summary>
        private void OnEventCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
        {
            if (Active)
            {
                foreach (PageControlBase lPage in Pages)
                {
                    ActivityGroupDetailPageControl lAGDPC = ((ActivityGroupDetailPageControl)lPage);
                    lAGDPC.ClearGridSelection();
                }
            }
        }
        #endregion

        /// <summary>
        /// Gets the help string key appropriate for this view controller
        /// </summary>
        /// <returns>the help string</returns>
        public override string GetHelpString()
        {
            // Returns a string key, not the help text itself; the caller resolves the key.
            return "LAB_HLP_USR_WH_DETAIL_AG";
        }

        /// <summary>
        /// Create a new Page Control
        /// </summary>
        /// <param name="xiPage">The number of the page this control will represent. Default is zero indicating no specific page</param>
        /// <returns>A stock page control</returns>
        protected override PageControlBase CreatePageControl(int xiPage)
        {
            Trace.Write(eTraceLevel.DETAIL,"ActivityGroupDetailViewController.CreatePageControl()");

            // The page is built around the shared view state mState. Its ChildDragEnter event is
            // wired to GridChildEntryHandler, so a drag entering one page clears the selection on
            // all of them.
            PageControlBase lPage = new ActivityGroupDetailPageControl(mState); ;

            ((ActivityGroupDetailPageControl)lPage).ChildDragEnter += new EventHandler(GridChildEntryHandler);

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.CreatePageControl()");

            return lPage;
        }

        /// <summary>
        /// Handles the drag enter event
        /// </summary>
        /// <param name="sender">The calling object</param>
        /// <param name="e">The arguments</param>
        private void GridChildEntryHandler(object sender, EventArgs e)
        {
            // Clears the grid selection on every wrapped page, including the page that raised the
            // drag event, so no stale selection stays on any page while a drag is in progress.
            foreach (PageControlWrapper lWrapper in mPages)
            {
                ((ActivityGroupDetailPageControl)lWrapper.Page).ClearGridSelection();
            }
        }

        /// <summary>
        /// Handles the control state updated event in the data model
        /// </summary>
        /// <param name="xiSender">The calling object</param>
        /// <param name="xiArgs">The calling arguments</param>
        private void ActivityGroupDetailControlStateChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
        {
            // Every page that exists is marked dirty and set to rebind even when its data compares
            // equal. Without this, Repaginate could leave a page unchanged whenever its item set
            // stayed the same but the state that drives its display changed.
            foreach (PageControlWrapper lWrapper in mPages)
            {
                if (lWrapper.Page != null)
                {
                    lWrapper.IsDirty = true;
                    lWrapper.Page.RebindIfDataEqual = true;
                }
            }

            // The repagination runs for every control state change from the grid, timeline or
            // header state, whichever property changed.
            Repaginate(false);

            // Only an "AGDirty" change recomputes whether the group has hidden items and pushes
            // that flag to ApplicationStateManager.
            if (xiArgs.UpdatedProperty == "AGDirty")
            {
                ApplicationStateManager.Instance.HiddenItems = HasHiddenItems();
            }
        }

        /// <summary>
        /// Retrieves data for the sorted grid.
        /// </summary>
        /// <param name="xiControl">The control (must be a GridControlState control)</param>
        protected override void RetrieveData(ControlState xiControl)
        {
            Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.RetrieveData() - Init.");

            // Only the ACTIVITYGROUPDETAILGRID control is built here; every other control type is
            // retrieved by the base class.
            switch (xiControl.ControlType)
            {
                case UIState.eControlType.ACTIVITYGROUPDETAILGRID:
                    {
                        ListDictionary lDataContainer = new ListDictionary();
                        ActivityGroupDetailControlState lAGDControlState = (ActivityGroupDetailControlState)xiControl;
                        // Events are filtered with the grid control state's AGFilter, while
                        // timeline rows use the separate AGFilter of the nested timeline control
                        // state, so the two filters can differ.
                        IEventCollectionRO lActionLists = ((IEventCollectionRO)Interface.Instance.CurrentProject.Events).Filter(lAGDControlState.AGFilter);
                        ITimelineRowCollectionRO lTimelineRows = ((ITimelineRowCollectionRO)
                                                                    Interface.Instance.CurrentProject.
                                                                        TimelineRows).Filter(lAGDControlState.TimelineControlState.AGFilter);
                        IBulletCollectionRO lBullets = null;
                        // When no activity group is set, an empty BulletCollection is cached
                        // instead of null, so consumers of the "Bullets" entry always get a
                        // collection.
                        if (((ActivityGroupDetailControlState)xiControl).ActivityGroup != null)
                        {
                            lBullets = ((ActivityGroup)lAGDControlState.ActivityGroup).Bullets;
                        }
                        else
                        {
                            lBullets = new BulletCollection();
                        }

                        // The comparers in SortOrder are applied one after another, each sorting
                        // the result of the previous one. When SortOrder is null, the filtered
                        // order is kept.
                        if (xiControl.SortOrder != null)
                        {
                            foreach (TalraBexCollectionComparer comparer in xiControl.SortOrder)
                            {
                                lActionLists = lActionLists.Sort(comparer);
                            }
                        }

                        lDataContainer.Add(DATA_IDENIFIER_GRID_DATA, lActionLists);
                        lDataContainer.Add(DATA_IDENTIFIER_TIMELINE_DATA, lTimelineRows);
                        lDataContainer.Add(DATA_IDENIFIER_BULLETS, lBullets);

                        // An existing cache entry for this control type is replaced rather than
                        // added again, since Add on a present key would throw.
                        if (mDataCache.ContainsKey(xiControl.ControlType))
                        {
                            mDataCache[xiControl.ControlType] = lDataContainer;
                        }
                        else
                        {
                            mDataCache.Add(xiControl.ControlType, lDataContainer);
                        }
                    }
                    break;
                default:
                    {
                        base.RetrieveData(xiControl);
                    }
                    break;
            }

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.RetrieveData()");
        }

        /// <summary>
        /// Determines if the activity group has any currently hidden items
        /// </summary>
        /// <returns>True if there are some hidden items in the grid for this AG, false otherwise</returns>
        public override bool HasHiddenItems()
        {
            // Matches events whose ActivityGroupDetailHidden property equals true.
            GenericPropertyFilter lFilter = new GenericPropertyFilter("ActivityGroupDetailHidden", typeof(IEventRO), true, GenericPropertyFilter.eFilterType.Equals);
            TalraBexCollectionFilter lCollFilter = new TalraBexCollectionFilter(lFilter);

            // Returns false when there is no view state, no activity group, or no event
            // collection, as well as when no event of the group matches the hidden filter.
            if (mState != null)
            {
                IActivityGroupRO lAG = ((ActivityGroupDetailViewState)mState).ActivityGroup;

                if (lAG != null && lAG.Events != null && lAG.Events.Filter(lCollFilter, true).Count > 0)
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets a pagination helper for the Action List
        /// </summary>
        /// <param name="xiControlState">The control state for which the pagination helpers are required</param>
        /// <param name="xiView">The view type for the pagination helper</param>
        /// <returns>An Action List Pagination Helper</returns>
        protected override HelperBase GetPaginationHelper(ControlState xiControlState, UIState.eViewType xiView)
        {
            Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.GetPaginationHelper()");

            HelperBase lHelper = null;

            // Helpers are cached per control state object. A cache hit reuses the existing helper,
            // so its handler subscriptions are made only once, when it is created.
            if (mHelperCache.ContainsKey(xiControlState))
            {
                lHelper = mHelperCache[xiControlState] as HelperBase;

                if (xiControlState.ControlType == UIState.eControlType.ACTIVITYGROUPDETAILGRID)
                {
                    //Wrong page label height causes overpagination. Update
                    foreach (PageControlWrapper lContainer in mPages)
                    {
                        // On a cache hit, the label height is refreshed from the first wrapper
                        // that actually has a page, because the page's label height can differ
                        // from the value the helper was created with.
                        if (lContainer.Page != null)
                        {
                            ((ActivityGroupDetailHelper)lHelper).PageLabelHeight = lContainer.Page.PageLabelHeight;
                            break;
                        }
                    }
                }
            }
            else
            {
                // A cache miss creates a helper only for ACTIVITYGROUPDETAILGRID; other control
                // types get the base helper, and that helper is not added to this cache here.
                switch (xiControlState.ControlType)
                {
                    case UIState.eControlType.ACTIVITYGROUPDETAILGRID:
                        {
                            ActivityGroupDetailControlState lControlState = (ActivityGroupDetailControlState)xiControlState;
                            // A control state with no activity group defaults to the project's
                            // PPActivityGroup. The control state itself is changed, so later
                            // readers see the same group.
                            if (lControlState.ActivityGroup == null)
                            {
                                lControlState.ActivityGroup = Interface.Instance.CurrentProject.PPActivityGroup;
                            }

                            // The helper is given the grid, timeline and header control states
                            // together. Its RepaginationRequiredHandler is routed to
                            // ViewRepaginationRequired in this class.
                            lHelper = new ActivityGroupDetailHelper(lControlState, lControlState.TimelineControlState,
                                                                    lControlState.HeaderControlState, xiView);
                            //Ensure that changes to the paginations are transmitted to the controller
                            lHelper.RepaginationRequiredHandler += ViewRepaginationRequired;

                            //Set the page label height needed for controlling pagination correctly
                            foreach (PageControlWrapper lContainer in mPages)
                            {
                                ((ActivityGroupDetailHelper)lHelper).PageLabelHeight = lContainer.Page.PageLabelHeight;
                                // Only the first wrapper in mPages supplies the page label height.
                                break;
                            }

                            // Refresh requests from the helper go through
                            // ControlRefreshRequiredDelayed rather than being handled immediately.
                            lHelper.ControlRefreshRequiredHandler += ControlRefreshRequiredDelayed;

                            //Cache the helpers
                            mHelperCache.Add(xiControlState, lHelper);
                        }
                        break;
                    default:
                        {
                            lHelper = base.GetPaginationHelper(xiControlState, xiView);
                        }
                        break;
                }
            }
        

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.GetPaginationHelper()");

            return lHelper;
        }

        /// <summary>
        /// Gets the control state for this view.
        /// </summary>
        /// <returns>The body control state</returns>
        public override ControlState GetBodyControlState()
        {
            // The grid control state is the body of this view; BeforeDisplay, ApplyAGDUDSOs and
            // ViewTitleSortBy look it up by the same control type.
            return mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID);
        }

        /// <summary>
        /// Prepares the view prior to displaying it
        /// </summary>
        public override void BeforeDisplay()
        {
            Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.BeforeDisplay()");

            // Everything below runs only when the body control state is a GridControlState.
            GridControlState lControlState = GetBodyControlState() as GridControlState;

            if (lControlState != null)
            {
                //Set all items to the same position in the UDSO as on the event list
                IList lItems = new ArrayList(Interface.Instance.CurrentProject.Events);
                // The project events are copied into a new ArrayList, and all commands are built
                // before any is executed, so executing them cannot change the collection being
                // enumerated. Each command copies the event's action list position into its
                // activity group detail position, with eUndoBehaviour.NONE.
                ArrayList lActionListUpdates = new ArrayList();

                foreach (Event lEvent in lItems)
                {
                    ListDictionary lChanges = new ListDictionary();
                    lChanges.Add(typeof(Event).GetProperty("ActivityGroupDetailCurrentUDSONoEventsOrUpdate"), lEvent.ActionListCurrentUDSONoUpdate);
                    lActionListUpdates.Add(new UpdateCommand(lEvent, lChanges, eUndoBehaviour.NONE));
                }

                foreach (UpdateCommand lCommand in lActionListUpdates)
                {
                    CommandManager.Instance.ExecuteCommand(lCommand);
                }
            }

            // The grid's current user-defined sort order is reset only after every event has
            // received its copied position.
            if (lControlState != null)
            {
                lControlState.ResetCurrentUserDefinedSortOrder();
            }

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.BeforeDisplay()");
        }

        /// <summary>
        /// Registers handlers on a change to the project which are required by this page controller.
        /// </summary>
        protected override void RegisterDataModelHandlers()
        {
            // The base handlers are registered first. A new weak container is then created on each
            // call, and the handlers below subscribe through it.
            Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.RegisterDataModelHandlers()");

            base.RegisterDataModelHandlers();

            mWeakContainer = new WeakActivityGroupDetailViewControllerContainer(this);

            // The control state is fetched by the GANTTANDGRIDSPLIT type and cast to
            // ActivityGroupDetailControlState. Its own ValueChanged, its timeline state and its
            // header state all feed the same handler, which marks pages dirty and repaginates.
            ControlState lControlState = mState.GetControlState(UIState.eControlType.GANTTANDGRIDSPLIT);
            if (lControlState != null)
            {
                ActivityGroupDetailControlState lAGDControlState = (ActivityGroupDetailControlState)lControlState;

                lControlState.ValueChanged += mWeakContainer.ActivityGroupDetailControlStateChanged;
                lAGDControlState.TimelineControlState.ValueChanged += mWeakContainer.ActivityGroupDetailControlStateChanged;
                lAGDControlState.HeaderControlState.ValueChanged += mWeakContainer.ActivityGroupDetailControlStateChanged;
            }

            //Register for further changes.
            IProjectRO lProject = Interface.Instance.CurrentProject;
            // Project-wide value changes are also routed to SubActivityGroupValueChanged, which
            // acts only on contact changes of events.
            lProject.OnValueChanged += mWeakContainer.SubActivityGroupValueChanged;

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.RegisterDataModelHandlers()");
        }

        /// <summary>
        /// Matches the signature of ApplyAGDUDSOs.
        /// </summary>
        public delegate void ApplyUDSODelegate(bool xiGlobal);

        /// <summary>
        /// Applies the current visible user defined sort order to the underlying project model.
        /// </summary>
        public override void ApplyUDSO()
        {
            // Applies the sort order only to the displayed activity group, never globally.
            ApplyAGDUDSOs(false);
        }

        /// <summary>
        /// Applies the current visible user defined sort order to the underlying project model.
        /// </summary>
        /// <param name="xiGlobal">True if this application action is being applied globally (ie from when action lists are sorted 
        /// from the navigator, false otherwise</param>
        public void ApplyAGDUDSOs(bool xiGlobal)
        {
            // Sets the grid's column sort to UDSO ascending and renumbers events by their current
            // order, all in one CommandGroup. Slot 0 holds the control state update and slots 1..N
            // hold one event update each. Example: sorted events A, B, C receive positions 0, 1, 2
            // in slots 1, 2, 3.
            Trace.Write(eTraceLevel.DETAIL, "ActionListViewController.ApplyAGDUDSOs() - Init.");

            ActivityGroupDetailControlState lAGDControlState = mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID) as ActivityGroupDetailControlState;
            if (lAGDControlState != null)
            {
                IActivityGroupRO lActivityGroup = lAGDControlState.ActivityGroup;

                if (lActivityGroup != null)
                {
                    CommandBase[] lCommands;

                    if (xiGlobal)
                    {
                        // The array is one longer than the event count to make room for the
                        // control state command in slot 0. The global case counts all project
                        // events and the local case counts only the group's events, matching the
                        // collection sorted further down.
                        lCommands = new CommandBase[Interface.Instance.CurrentProject.Events.Count + 1];
                    }
                    else
                    {
                        lCommands = new CommandBase[lActivityGroup.Events.Count + 1];
                    }

                    Hashtable lAGDControlStateChanges = new Hashtable();
                    PropertyInfo lPropertyInfo = null;

                    if (xiGlobal)
                    {
                        // Global application writes the control state's global sort order
                        // properties, while local application writes the ordinary column and
                        // control sort order properties of GridControlState.
                        lPropertyInfo = typeof(ActivityGroupDetailControlState).GetProperty(ActivityGroupDetailControlState.cGlobalGridSortOrderProperty);
                    }
                    else
                    {
                        lPropertyInfo = typeof(GridControlState).GetProperty(GridControlState.cColumnSortOrderProperty);
                    }

                    // The new column sort order has a single entry: the UDSO column, ascending.
                    GridControlState.ColumnSort lColumnSort =
                        new GridControlState.ColumnSort(GridControlState.eColumnName.UDSO, GridControlState.eSortOrder.Ascending);

                    lAGDControlStateChanges.Add(lPropertyInfo, new GridControlState.ColumnSort[] { lColumnSort });

                    if (xiGlobal)
                    {
                        lPropertyInfo = typeof(ActivityGroupDetailControlState).GetProperty(ActivityGroupDetailControlState.cGlobalGridControlSortOrderProperty);
                    }
                    else
                    {
                        lPropertyInfo = typeof(GridControlState).GetProperty(GridControlState.cControlSortOrderProperty);
                    }

                    lAGDControlState = mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID) as ActivityGroupDetailControlState;

                    if (lAGDControlState != null)
                    {
                        // The control sort order is rebuilt by ChangeControlSortOrder from the
                        // activity group data member of Event.
                        lAGDControlStateChanges.Add
                            (lPropertyInfo, lAGDControlState.ChangeControlSortOrder(lAGDControlState.ControlType, typeof(Event),
                            new PropertyInfo[] { typeof(Event).GetProperty(Event.OBJ_ACTIVITY_GROUP_DATA_MEMBER) }, true));

                        // The control state update takes slot 0 of the command array.
                        lCommands.SetValue(new UpdateCommand(mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID), lAGDControlStateChanges), 0);

                        // Events are ordered by their saved activity group detail UDSO first and
                        // by the activity group data member second.
                        TalraBexCollectionComparer lColumnSortPriority =
                            new TalraBexCollectionComparer(eRelationship.NONE,
                                new GenericPropertyComparer(typeof(Event),
                                    new PropertyInfo[]
                                    {
                                        typeof(Event).GetProperty(Event.ActivityGroupDetailUDSOProperty),
                                        typeof(Event).GetProperty(Event.OBJ_ACTIVITY_GROUP_DATA_MEMBER),
                                    }, true, true), null);

                        //Apply to all item of the control state and not the filtered collection
                        IEventCollectionRO lSortedActionLists = null;

                        if (xiGlobal == false)
                        {
                            lSortedActionLists = lActivityGroup.Events.Sort(lColumnSortPriority); ;
                        }
                        else
                        {
                            lSortedActionLists =
                                Interface.Instance.CurrentProject.Events.Sort(lColumnSortPriority);
                        }

                        // lIndex is written as the position before it is incremented and used as
                        // the slot. The first event therefore gets position 0 in slot 1, leaving
                        // slot 0 for the control state command.
                        int lIndex = 0;
                        foreach (IEventRO lActionList in lSortedActionLists)
                        {
                            Hashtable lChanges = new Hashtable();
                            lChanges.Add(typeof(Event).GetProperty("ActivityGroupDetailCurrentUDSONoEventsOrUpdate"), lIndex);

                            lCommands.SetValue(GetChangeCommand((DataObjectBase)lActionList, lChanges), ++lIndex);
                        }

                        // All updates run as one CommandGroup through CommandManager, rather than
                        // as separate commands.
                        CommandGroup lGroup = new CommandGroup(lCommands);
                        CommandManager.Instance.ExecuteCommand(lGroup);
                    }
                }
            }

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActionListViewController.ApplyAGDUDSOs()");
        }

        /// <summary>
        /// Updates the user defined sort order within the data set after the user has applied one to the UI
        /// </summary>
        public override void SaveUDSO()
        {
            // Copies each event's current activity group detail position into its
            // ActivityGroupDetailUDSO property, then hides the UDSO controls on every page.
            Trace.Write(eTraceLevel.DETAIL, "ActivityGroupDetailViewController.SaveUDSO() - Init.");

            int lCommandCount = 0;

            ActivityGroupDetailControlState lAGDControlState = mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID) as ActivityGroupDetailControlState;

            if (lAGDControlState != null)
            {
                IActivityGroupRO lActivityGroup = lAGDControlState.ActivityGroup;

                if (lActivityGroup != null)
                {
                    // Sized exactly to the group's event count, and lCommandCount fills slots
                    // 0..N-1. Unlike ApplyAGDUDSOs, no control state command is included.
                    CommandBase[] lCommands = new CommandBase[lActivityGroup.Events.Count];

                    foreach (IEventRO lActionList in lActivityGroup.Events)
                    {
                        Hashtable lChanges = new Hashtable();
                        lChanges.Add(typeof(Event).GetProperty(Event.ActivityGroupDetailUDSOProperty), lActionList.ActivityGroupDetailCurrentUDSO);
                        lCommands.SetValue(GetChangeCommand((DataObjectBase)lActionList, lChanges), lCommandCount++);
                    }

                    CommandGroup lGroup = new CommandGroup(lCommands);
                    CommandManager.Instance.ExecuteCommand(lGroup);
                }
            }

            // Runs even when no activity group or control state was found, so the UDSO controls
            // are hidden whether or not anything was saved.
            foreach (PageControlBase lPageControl in Pages)
            {
                ActivityGroupDetailPageControl lPage = (ActivityGroupDetailPageControl)lPageControl;
                lPage.HideUDSOControls();
            }

            Trace.Write(eTraceLevel.DETAIL, "EXIT ActivityGroupDetailViewController.SaveUDSO()");
        }

        /// <summary>
        /// Gets the next item in either the UDSO order or the followup order.
        /// </summary>
        /// <param name="xiStartItem">The start</param>
        /// <param name="xiSearchUp">True if the order is to be search upwards, false if downwards.</param>
        /// <returns>The next item if it exists, null otherwise.</returns>
        public override IProjectDataObjectBaseRO GetNextItem(IProjectDataObjectBaseRO xiStartItem, bool xiSearchUp)
        {
            IProjectDataObjectBaseRO lReturn = null;

            // For a Bullet, the item moves only when the active control of the active page is a
            // header. Otherwise the same bullet is returned, so navigation stays put.
            if (xiStartItem is Bullet)
            {
                PageControlBase lPage = ActivePage();
                if (lPage != null && lPage.ActiveControl is HeaderBase)
                {
                    lReturn = base.GetNextItem(xiStartItem, xiSearchUp);
                }
                else
                {
                    lReturn = xiStartItem;
                }
            }
            else if (xiStartItem is Event)
            {
                lReturn = base.GetNextItem(xiStartItem, xiSearchUp);
            }
            else
            {
                // Any other type throws. A null xiStartItem fails both type checks and then raises
                // NullReferenceException at GetType before the exception is built.
                throw new InvalidParameterException(eExceptionSeverity.HIGH, "Attempt to get next item from an unsupported Action List type " + xiStartItem.GetType().Name + ". Supported type is Action List");
            }

            return lReturn;
        }

        /// <summary>
        /// Imports user defined sort orders which have been applied to other views
        /// </summary>
        /// <param name="xiSender">The calling object</param>
        /// <param name="xiArgs">The calling arguments</param>
        public override void ImportUDSOEventHandler(object xiSender, UDSOImportRequestArgs xiArgs)
        {
            // Acts only on requests aimed at this view that carry an activity group. It imports
            // that group's events locally, not globally.
            if (xiArgs.TargetView == UIState.eViewType.ACTIVITYGROUPDETAIL)
            {
                if (xiArgs.ActivityGroup != null)
                {
                    ImportUDSO(xiArgs.ActivityGroup.Events, xiArgs.SourceView, false);
                }
            }
        }

        /// <summary>
        /// Matches the signature of ImportUDSO.
        /// </summary>
        public delegate void ImportUDSODelegate(IEventCollectionRO xiEventsToProcess, UIState.eViewType xiSourceView, bool xiGlobal);

        /// <summary>
        /// Imports user defined sort orders which have been applied to the action list grid
        /// </summary>
        /// <param name="xiEventsToProcess">The events whose update positions are to be set</param>
        /// <param name="xiSourceView">The view from which the command is being issued</param>
        /// <param name="xiGlobal">True if this should be applied globally, false otherwise</param>
        public void ImportUDSO(IEventCollectionRO xiEventsToProcess, UIState.eViewType xiSourceView, bool xiGlobal)
        {
            // A null or empty event collection does nothing, and only requests whose source view
            // is ACTIONLISTS are acted on.
            if (xiEventsToProcess != null && xiEventsToProcess.Count > 0)
            {
                if (xiSourceView == UIState.eViewType.ACTIONLISTS)
                {
                    ActionListViewController lALVC = ViewControllerManager.Instance.GetViewController(UIState.eViewType.ACTIONLISTS) as ActionListViewController;
                    if (lALVC != null)
                    {
                        GridControlState lGCS = lALVC.GetBodyControlState() as GridControlState;

                        if (lGCS != null && lGCS.ColumnSortOrder != null && lGCS.ColumnSortOrder.Length > 0)
                        {
                            // When the action list grid's primary sort is UDSO or PPSStatus,
                            // positions are copied event by event. For any other primary column,
                            // that grid's sort settings are mirrored instead.
                            if (lGCS.ColumnSortOrder[0].Name == GridControlState.eColumnName.UDSO ||
                                lGCS.ColumnSortOrder[0].Name == GridControlState.eColumnName.PPSStatus)
                            {
                                foreach (Event lEvent in xiEventsToProcess)
                                {
                                    if (lEvent.ActivityGroupDetailHidden)
                                    {
                                        //Also set the current udso to max int so that it appears at the bottom of the AG Detail view
                                        //Should ensure the items remain bottomed in the case of future changes, though
                                        lEvent.ActivityGroupDetailCurrentUDSONoEventsOrUpdate = int.MaxValue;
                                    }
                                    else
                                    {
                                        // A visible event takes its action list position
                                        // unchanged.
                                        lEvent.ActivityGroupDetailCurrentUDSONoEventsOrUpdate = lEvent.ActionListCurrentUDSONoUpdate;
                                    }
                                }

                                // The events are sorted by the activity group data member before
                                // being handed to ResetUDSOs.
                                TalraBex.DataModel.Comparers.GenericPropertyComparer lSortComparer =
                                    new TalraBex.DataModel.Comparers.GenericPropertyComparer(typeof(Event),
                                        new PropertyInfo[]
                                        {
                                                    typeof(Event).GetProperty(Event.OBJ_ACTIVITY_GROUP_DATA_MEMBER),
                                        }, true);

                                // The private field is located by reflection with both NonPublic
                                // and Public instance flags, and passed with the property name so
                                // ResetUDSOs can work on the positions just assigned.
                                ProjectDataObjectBase.ResetUDSOs((ITalraBexCollectionBaseRO)xiEventsToProcess.Sort(lSortComparer), typeof(Event).GetField("mActivityGroupDetailCurrentUDSO", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public), Event.OBJ_ACTIVITY_GROUP_DATA_MEMBER);

                                Hashtable lChanges = new Hashtable();
                                PropertyInfo lPropertyInfo = null;

                                // As in ApplyAGDUDSOs, the global flag decides whether the global
                                // or the ordinary sort order properties of the control state are
                                // written.
                                if (xiGlobal)
                                {
                                    lPropertyInfo = typeof(ActivityGroupDetailControlState).GetProperty(ActivityGroupDetailControlState.cGlobalGridSortOrderProperty);
                                }
                                else
                                {
                                    lPropertyInfo = typeof(GridControlState).GetProperty(GridControlState.cColumnSortOrderProperty);
                                }

                                GridControlState.ColumnSort lColumnSort =
                                    new GridControlState.ColumnSort(GridControlState.eColumnName.UDSO, GridControlState.eSortOrder.Ascending);

                                lChanges.Add(lPropertyInfo, new GridControlState.ColumnSort[] { lColumnSort });

                                if (xiGlobal)
                                {
                                    lPropertyInfo = typeof(ActivityGroupDetailControlState).GetProperty(ActivityGroupDetailControlState.cGlobalGridControlSortOrderProperty);
                                }
                                else
                                {
                                    lPropertyInfo = typeof(GridControlState).GetProperty(GridControlState.cControlSortOrderProperty);
                                }

                                ActivityGroupDetailControlState lAGDControlState = mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID) as ActivityGroupDetailControlState;

                                if (lAGDControlState != null)
                                {
                                    lChanges.Add
                                        (lPropertyInfo, lAGDControlState.ChangeControlSortOrder(lAGDControlState.ControlType, typeof(Event),
                                        new PropertyInfo[] { typeof(Event).GetProperty(Event.OBJ_ACTIVITY_GROUP_DATA_MEMBER) }, true));

                                    // Both sort order properties change in one UpdateCommand; the
                                    // return ends the method as soon as it has run.
                                    UpdateCommand lCommand =
                                        new UpdateCommand(lAGDControlState, lChanges);

                                    CommandManager.Instance.ExecuteCommand(lCommand);

                                    return;
                                }
                            }
                            else
                            {
                                // Copies the action list grid's column sort order and control sort
                                // order unchanged into this view's grid control state, so both
                                // grids sort the same way.
                                Hashtable lGridControlChanges = new Hashtable();

                                lGridControlChanges.Add(typeof(GridControlState).GetProperty(GridControlState.cColumnSortOrderProperty),
                                    lGCS.ColumnSortOrder);

                                lGridControlChanges.Add(typeof(GridControlState).GetProperty(GridControlState.cControlSortOrderProperty),
                                    lGCS.SortOrder);

                                UpdateCommand lGridControlStateUpdate =
                                        new UpdateCommand(mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID), lGridControlChanges);

                                CommandManager.Instance.ExecuteCommand(lGridControlStateUpdate);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets the value which should be used for a paste operation in this view. 
        /// </summary>
        /// <param name="xiFirstObjectToPaste">The object about to be pasted</param>
        /// <param name="xiObjectType">The type of object about to be pasted</param>
        /// <param name="xiContext">The context in which the paste operation will occur</param>
        /// <returns>The object to be used for a paste operation in that context,</returns>
        public override object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
        {
            // Supplies default values for a paste based on the event selected on the active page.
            // When no page or no event is selected, it falls back to group-level values or to
            // int.MaxValue.
            IEventRO lCurrentItem = null;

            PageControlBase lPage = ActivePage();

            switch (xiContext)
            {
                case ePasteContext.ResponsibleContact:
                    if (lPage != null)
                    {
                        lCurrentItem = lPage.GetPasteContextItem() as IEventRO;
                    }

                    if(lCurrentItem == null)
                    {
                        // With no selected event, the responsible contact comes from the project's
                        // PPActivityGroup.
                        return Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
                    }

                    return lCurrentItem.ResponsibleContact;
                // A pasted item takes the selected event's current position. With no selection it
                // takes int.MaxValue, which orders it after every event that holds a normal
                // position under an ascending sort.
                case ePasteContext.AGDUDSO:
                    if(lPage != null)
                    {
                        lCurrentItem = lPage.GetPasteContextItem() as IEventRO;
                    }

                    if (lCurrentItem == null)
                    {
                        return int.MaxValue;
                    }

                    return lCurrentItem.ActivityGroupDetailCurrentUDSO;
                // A paste into this view never starts out hidden.
                case ePasteContext.Hidden:
                    return false;
                // Positions for the other views' sort orders are all set to int.MaxValue.
                case ePasteContext.AGSUDSO:
                case ePasteContext.ALOTUDSO:
                case ePasteContext.ActionListUDSO:
                case ePasteContext.ContactListUDSO:
                case ePasteContext.IssueLogUDSO:
                    return int.MaxValue;
                // An Event is parented to the selected event's sub activity group or, with no
                // selection, to the first sub activity group of the displayed group. A Bullet is
                // parented to the displayed group itself.
                case ePasteContext.Parent:
                    if (xiObjectType == typeof(Event))
                    {
                        if (lPage != null)
                        {
                            lCurrentItem = lPage.GetPasteContextItem() as IEventRO;
                        }

                        if (lCurrentItem == null)
                        {
                            return ((ActivityGroupDetailControlState)mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID)).ActivityGroup.SubActivityGroups[0];
                        }

                        return lCurrentItem.SubActivityGroup;
                    }
                    else if (xiObjectType == typeof(Bullet))
                    {
                        return ((ActivityGroupDetailControlState)mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID)).ActivityGroup;
                    }
                    // Other object types in the Parent context fall through to the base
                    // implementation.
                    break;
            }

            return base.PasteContextCallback (xiContext, xiObjectType, xiFirstObjectToPaste);
        }

        /// <summary>
        /// Decides how much work an Event update needs. Properties shown in sorted or filtered
        /// columns trigger a full base repagination, while contact and ID changes only refresh the
        /// affected row on each page. Causes other than Update, non-Event objects, and a missing
        /// grid state all go to the base class.
        /// </summary>
        protected override void ViewRepaginationRequired(object sender, RepaginationRequiredEventArgs e)
        {
            switch (e.Cause)
            {
                case RepaginationRequiredEventArgs.eRepaginationCause.Update:
                    if (e.AffectedObject is Event)
                    {
                        GridControlState lGridCS = mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID) as GridControlState;

                        if (lGridCS != null)
                        {
                            GridControlState.eColumnName lColName = GridControlState.eColumnName.None;
                            bool lUpdateRequired = false;
                            bool lUpdateIndividual = false;

                            // Maps the updated property to its grid column and chooses either a
                            // full update or a row refresh. An unlisted property leaves the column
                            // as None and both flags false.
                            switch (e.UpdatedProperty)
                            {
                                case "ActivityGroupDetailCurrentUDSONoEventsOrUpdate":
                                    lUpdateRequired = true;
                                    lColName = GridControlState.eColumnName.AGDUDSO;
                                    break;
                                case "ActionListDescription":
                                    lColName = GridControlState.eColumnName.Description;
                                    lUpdateRequired = true;
                                    break;
                                case "StatusReason":
                                    lColName = GridControlState.eColumnName.StatusReason;
                                    lUpdateRequired = true;
                                    break;
                                case "PPScheduleStatusReason":
                                    lColName = GridControlState.eColumnName.PPSStatusReason;
                                    lUpdateRequired = true;
                                    break;
                                case "PPScheduleStatus":
                                    lColName = GridControlState.eColumnName.PPSStatus;
                                    lUpdateRequired = true;
                                    break;
                                case "Status":
                                    lUpdateRequired = true;
                                    lColName = GridControlState.eColumnName.Status;
                                    break;
                                case "ParentContact":
                                    lUpdateIndividual = true;
                                    lColName = GridControlState.eColumnName.ParentContact;
                                    break;
                                // ResponsibleContact and ID both map to the ID column.
                                case "ResponsibleContact":
                                case "ID":
                                    lUpdateIndividual = true;
                                    lColName = GridControlState.eColumnName.ID;
                                    break;
                                case "UserDefinedLabel":
                                    lUpdateRequired = true;
                                    lColName = GridControlState.eColumnName.UDSO;
                                    break;
                                default:
                                    break;
                            }

                            // A column the grid is sorted by always forces a full update. For
                            // example, a ParentContact change normally refreshes only its row, but
                            // when the grid is sorted by ParentContact this loop sets
                            // lUpdateRequired and clears lUpdateIndividual.
                            foreach (GridControlState.ColumnSort lCSort in lGridCS.ColumnSortOrder)
                            {
                                if (lCSort.Name == lColName)
                                {
                                    lUpdateRequired = true;
                                    lUpdateIndividual = false;
                                    break;
                                }
                            }

                            // A column that is only filtered on also forces a full update, since
                            // the change can move the event into or out of the visible set.
                            if (!lUpdateRequired)
                            {
                                //May also be filtered in
                                if (lGridCS.ColumnFilters != null)
                                {
                                    foreach (GridControlState.GridBaseFilter lFilter in lGridCS.ColumnFilters)
                                    {
                                        if (lFilter.ColumnName == lColName)
                                        {
                                            lUpdateRequired = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // A full update hands off to the base repagination and returns, so the
                            // per-row refresh below never runs.
                            if (lUpdateRequired)
                            {
                                base.ViewRepaginationRequired(sender, e);
                                return;
                            }
                            else if (lUpdateIndividual && mPages != null)
                            {
                                // Each page refreshes only the affected event in its grid, without
                                // repaginating.
                                foreach (PageControlWrapper lWrapper in mPages)
                                {
                                    if (lWrapper.Page != null)
                                    {
                                        lWrapper.Page.RefreshControlFromData(UIState.eControlType.ACTIVITYGROUPDETAILGRID,
                                            e.AffectedObject);
                                    }
                                }
                            }
                        }
                        else
                        {
                            base.ViewRepaginationRequired(sender, e);
                            return;
                        }
                    }
                    else
                    {
                        base.ViewRepaginationRequired(sender, e);
                        return;
                    }
                    // Reached when neither flag is set, in which case the update is ignored.
                    break;
                default:
                    base.ViewRepaginationRequired(sender, e);
                    break;
            }
        }

        /// <summary>
        /// Handles a change to properties in the underlying data model
        /// </summary>
        /// <param name="sender">The calling object</param>
        /// <param name="e">The arguments</param>
        protected override void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
        {
            // The base handling always runs first; the checks below only add repagination for
            // changes that affect the displayed group.
            base.Project_Changed(sender, e);

            if (mState != null)
            {
                ActivityGroupDetailControlState lState = mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID) as ActivityGroupDetailControlState;

                if (lState != null)
                {
                    IActivityGroupRO lAG = lState.ActivityGroup;
                    bool lRepaginate = false;
                    bool lNeedRedatabind = false;

                    if (e.OriginatingObject is Event)
                    {
                        // Any change to an event of the displayed group repaginates.
                        // Status-related properties also force a rebind of every page.
                        if (((IEventRO)e.OriginatingObject).SubActivityGroup != null && ((IEventRO)e.OriginatingObject).SubActivityGroup.ActivityGroup == lAG)
                        {
                            lRepaginate = true;

                            if (e.PropertyName == "StatusReason" ||
                                e.PropertyName == "PPScheduleStatusReason" ||
                                e.PropertyName == "Status" ||
                                e.PropertyName == "PPScheduleStatus" ||
                                e.PropertyName == "StatusDatabind")
                            {
                                //Update ALL parts of the UI
                                lNeedRedatabind = true;
                            }
                        }
                    }
                    else if (e.OriginatingObject is Bullet &&
                        (e.PropertyName == "Importance" ||
                         e.PropertyName == "ResolveDate" ||
                         e.PropertyName == "Resolved"))
                    {
                        // A bullet change to Importance, ResolveDate or Resolved counts only when
                        // the bullet's parent is an Event in the first sub activity group of the
                        // displayed group.
                        IEventRO lEvent = ((IBulletRO)e.OriginatingObject).Parent as IEventRO;
                        if ((lEvent is Event) && lEvent.SubActivityGroup != null && lAG != null && lEvent.SubActivityGroup == lAG.SubActivityGroups[0])
                        {
                            lRepaginate = true;
                            lNeedRedatabind = true;
                        }
                    }
                    else if (e.PropertyName == "Filtered")
                    {
                        // Reached only when the originating object is neither an Event nor a
                        // Bullet with one of the listed properties.
                        lRepaginate = true;
                    }
                    else if (e.OriginatingObject is ActivityGroup)
                    {
                        // A change to the displayed group itself repaginates and rebinds, except
                        // for the listed properties.
                        if (((IActivityGroupRO)e.OriginatingObject) == lAG)
                        {
                            if (e.PropertyName != "DelimitedProjectPlanLabelList" &&
                                e.PropertyName != "ProjectPlanLabels" &&
                                e.PropertyName != "SubActivityGroups" &&
                                e.PropertyName != "Description" &&
                                e.PropertyName != "ResponsibleContact" &&
                                e.PropertyName != "ParentContact" &&
                                e.PropertyName != "Title" &&
                                e.PropertyName != "Owner" &&
                                e.PropertyName != "UserDefinedLabel" &&
                                e.PropertyName != "PlannedEffortString" &&
                                e.PropertyName != "PlannedDurationString" &&
                                e.PropertyName != "TotalEffortString" &&
                                e.PropertyName != "EffortVarianceString" &&
                                e.PropertyName != "DurationVarianceString" &&
                                e.PropertyName != "Complete")
                            {
                                lRepaginate = true;
                                lNeedRedatabind = true;
                            }
                        }
                    }
                    else if (e.OriginatingObject is IContactRO)
                    {
                        // A renamed contact that is responsible for at least one event repaginates
                        // at once, separately from the lRepaginate flag below.
                        if (e.PropertyName == "Name" && ((IContactRO)e.OriginatingObject).ResponsibleEvents != null && ((IContactRO)e.OriginatingObject).ResponsibleEvents.Count > 0)
                        {
                            //Cheat, we use this as it will do the pagination check, but need to ensure that the
                            //datbinding is performed.
                            Repaginate(false, false);
                        }
                    }

                    if (lRepaginate)
                    {
                        // Pages are marked dirty and forced to rebind before Repaginate, so they
                        // redraw even when pagination produces the same items.
                        if (lNeedRedatabind)
                        {
                            foreach (PageControlWrapper lWrapper in mPages)
                            {
                                if (lWrapper.Page != null)
                                {
                                    lWrapper.IsDirty = true;
                                    lWrapper.Page.RebindIfDataEqual = true;
                                }
                            }
                        }

                        Repaginate(false, false);
                    }
                }
            }
        }

        #region Dialogue routines

        protected override void GenerateStatusDialogueInternal()
        {
            // Constructs the timeline format dialogue; nothing is kept from the constructed
            // object.
            new ActivityGroupDetailTimelineFormatDialogue();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets a format string which can be used by constructing a string via string.format. Item 0 is the main title, item 1 is the 
        /// sort order information (or empty string) and item 2 is the page number information if relevant
        /// </summary>
        public override string ViewTitleFormat
        {
            get
            {
                // The format string comes from StringCache under the key "ACTVWREPORTTITLE".
                return StringCache.Instance.GetString("ACTVWREPORTTITLE");
            }
        }

        /// <summary>
        /// The title for the body part of this view
        /// </summary>
        public override string ViewTitle
        {
            get
            {
                // Empty when there is no view state of the expected type or no activity group. A
                // longer title is cut to 50 characters and "..." is appended, so a 60-character
                // title becomes 53 characters.
                string lReturn = "";
                ActivityGroupDetailViewState lAGDViewState = mState as ActivityGroupDetailViewState;
                if(lAGDViewState != null && lAGDViewState.ActivityGroup != null)
                {
                    lReturn = ((ActivityGroupDetailViewState)mState).ActivityGroup.Title;
                }

                //Truncate to 50 chars
                if (lReturn.Length > 50)
                {
                    lReturn = lReturn.Substring(0, 50);
                    lReturn += "...";
                }

                return lReturn;
            }
        }

        /// <summary>
        /// The sort string for informational purposes
        /// </summary>
        public override string ViewTitleSortBy
        {
            get
            {
                // Describes the grid's primary sort column. The UDSO column is named on its own,
                // while any other column is prefixed with the cached "ACTVIEWSORT" string. With no
                // grid state or no sort columns the result is empty.
                GridControlState lGCS = mState.GetControlState(UIState.eControlType.ACTIVITYGROUPDETAILGRID) as GridControlState;
                string lReturn = "";

                if (lGCS != null && lGCS.ColumnSortOrder.Length > 0)
                {
                    if (lGCS.ColumnSortOrder[0].Name == GridControlState.eColumnName.UDSO)
                    {
                        lReturn = GridControlState.ColumnTitle(lGCS.ColumnSortOrder[0].Name);
                    }
                    else
                    {
                        lReturn = StringCache.Instance["ACTVIEWSORT"] + GridControlState.ColumnTitle(lGCS.ColumnSortOrder[0].Name);
                    }
                }

                return lReturn;
            }
        }
        #endregion
    }
}
