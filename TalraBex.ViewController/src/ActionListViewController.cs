/*
 * Runs the action list view, which lists project events in a paginated grid. Grid data is produced
 * by filtering and sorting the project's events and is cached by control type. Changes to the data
 * model and the grid's control state lead to a full repagination or to an in-place refresh of one
 * object, depending on what changed and on the current column sort. UDSO values on events are
 * written through update commands run by the command manager. Data-model and control-state
 * subscriptions go through a nested weak-reference container, which forwards each event to the
 * controller while it is alive and otherwise stops forwarding.
 */
namespace TalraBex.ViewController
{
	using System;
	using System.Collections;
	using System.Collections.Specialized;
	using System.Reflection;
	using TalraBex.Commands;
	using TalraBex.Common;
	using TalraBex.Common.Exceptions;
	using Common = TalraBex.Common;
	using TalraBex.ConfigLibrary;
	using TalraBex.ControlLib.Events;
	using TalraBex.ControlLib.Grid;
	using TalraBex.ControlLib.Header;
	using TalraBex.DataModel;
	using TalraBex.DataModel.Collections;
	using TalraBex.DataModel.Collections.ReadOnly;
	using TalraBex.DataModel.Comparers;
	using TalraBex.DataModel.Filters;
	using TalraBex.DataModel.Objects;
	using TalraBex.DataModel.Objects.ReadOnly;
	using TalraBex.DataModel.UIState;
	using TalraBex.Dialogues.ControlFormat;
	using TalraBex.Language;
	using TalraBex.PageControlLib;
	using TalraBex.Pagination;
	using static TalraBex.Pagination.ControlItemAssignment;
	using TalraBex.Utils.Trace;
	using UIState = TalraBex.DataModel.UIState;

	/// <summary>
	/// ViewController for the actions over time view.
	/// </summary>
	public class ActionListViewController : ViewControllerBase
	{
		#region Internal and Private Methods

		/// <summary>
		/// Target for the static event and for the data-model and control-state subscriptions. It
		/// is created in RegisterDataModelHandlers and holds the controller only weakly, so those
		/// publishers do not keep the controller alive.
		/// </summary>
		private WeakActionListViewControllerContainer mWeakContainer;

		public ActionListViewController() : base(UIState.eViewType.ActionList)
		{
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::ActionListViewController");

			// The grid state is handed to the editor grid only when the base constructor produced
			// a view state; the cast gives null if the grid state is not a GridControlState.
			if (this.mState != null)
			{
				ActionListOverTimeEditorGrid.State = this.mState.GetControlState(UIState.eControlType.Grid) as GridControlState;
			}
			// This is a static event, so the subscription goes through the weak container.
			DataModel.Objects.Event.OnObjectCreated += new DataModel.DataObjectBase.ObjectCreatedEventHandler(this.mWeakContainer.OnEventCreated);
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::ActionListViewController End");
		}

		/// <summary>
		/// Reached only through the weak container. It acts only while the view is active. Every
		/// page is cast to ActionListPageControl, which relies on CreatePageControl being the
		/// source of every page.
		/// </summary>
		private void OnEventCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
		{
			if (this.Active)
			{
				foreach (PageControlBase page in this.Pages)
				{
					ActionListPageControl actionListPage = (ActionListPageControl)page;
					actionListPage.ClearFocus();
				}
			}
		}

		public override string GetHelpString()
		{
			return ""; //Help strings are dealt with by the pagecontrol
		}

		/// <summary>
		/// Returns an instance of the page control that can be used in GridPages
		/// </summary>
		/// <returns>Object that implements IPage, and extends UserControl</returns>
		protected override PageControlBase CreatePageControl(int xiPage)
		{
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::GetPageObject");
			// The page number is not used: every page is built from the same shared view state
			// object.
			ActionListPageControl retVal = new ActionListPageControl(this.mState);

			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::GetPageObject End");
			return retVal;
		}

		/// <summary>
		/// The foreach's typed loop variable casts each page, so this also relies on every page
		/// being an ActionListPageControl.
		/// </summary>
		private void PageControlDragEnter(object sender, EventArgs e)
		{
			foreach (ActionListPageControl pc in this.Pages)
			{
				pc.ClearFocus();
			}
		}

		/// <summary>
		/// A control-state change such as a new sort or filter can alter the layout while the
		/// underlying data stays equal. Each page is therefore marked dirty and told to rebind even
		/// on equal data before the single repagination.
		/// </summary>
		private void ActionListControlStateChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
		{
			foreach (PageControlWrapper wrapper in this.mPages)
			{
				wrapper.IsDirty = true;
				if (wrapper.Page != null)
				{
					wrapper.Page.RebindIfDataEqual = true;
				}
			}
			this.Repaginate(false);
		}
		/// <summary>
		/// For the grid, the project's events are filtered by the control's filter, and then each
		/// comparer in SortOrder is applied in array order to the previous result. The last
		/// comparer therefore sorts last. Other control types are handled by the base class.
		/// </summary>
		protected override void RetrieveData(ControlState xiControl)
		{
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::RetrieveData");
			switch (xiControl.ControlType)
			{
				case UIState.eControlType.Grid:
					IEventCollectionRO data = TalraBex.DataModel.Interface.Instance.CurrentProject.Events.Filter(xiControl.Filter);
					if (xiControl.SortOrder != null)
					{
						foreach (TalraBexCollectionComparer comparer in xiControl.SortOrder)
						{
							data = data.Sort(comparer);
						}
					}
					// The existing entry is replaced or a new one is added, so the cache keeps
					// only the latest result for each control type.
					if (this.mDataCache.ContainsKey(xiControl.ControlType))
					{
						this.mDataCache[xiControl.ControlType] = (object)data;
					}
					else
					{
						this.mDataCache.Add(xiControl.ControlType, (object)data);
					}
					break;
				default:
					base.RetrieveData(xiControl);
					break;
			}
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ViewControllerBase::RetrieveData End");
		}

		/// <summary>
		/// Builds a filter that matches IEventRO objects whose ActionListHidden property equals
		/// true. The method reports whether the project has at least one such event.
		/// </summary>
		public override bool HasHiddenItems()
		{
			GenericPropertyFilter bodyFilter = new GenericPropertyFilter("ActionListHidden", typeof(TalraBex.DataModel.Objects.ReadOnly.IEventRO), true, GenericPropertyFilter.eFilterType.Equals);
			TalraBexCollectionFilter actionListBodyFilter = new TalraBexCollectionFilter(bodyFilter);

			if (TalraBex.DataModel.Interface.Instance.CurrentProject.Events.Filter(actionListBodyFilter, true).Count > 0)
			{
				return true;
			}

			return false;
		}

		protected override HelperBase GetPaginationHelper(ControlState xiControlState, UIState.eViewType xiView)
		{
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::GetPaginationHelper");

			HelperBase retVal = null;
			// Helpers are cached by control state, so each grid state gets one GridHelper and one
			// subscription. Helpers for other control types come from the base class and are not
			// added to this cache.
			if (this.mHelperCache.ContainsKey(xiControlState))
			{
				retVal = (this.mHelperCache[xiControlState] as HelperBase);
			}
			else
			{
				switch (xiControlState.ControlType)
				{
					case UIState.eControlType.Grid:
						retVal = new GridHelper(xiControlState, xiView);
						// Routes the helper's repagination requests to the
						// ViewRepaginationRequired override below, which chooses between full
						// repagination and a local refresh.
						retVal.RepaginationRequiredHandler += new ControlItemAssignment.RepaginationRequired(this.ViewRepaginationRequired);
						this.mHelperCache.Add(xiControlState, retVal);
						break;
					default:
						retVal = base.GetPaginationHelper(xiControlState, xiView);
						break;
				}
			}
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::GetPaginationHelper End");
			return retVal;
		}

		/// <summary>
		/// Returns the Control State for the body of this view
		/// </summary>
		public override ControlState GetBodyControlState()
		{
			return this.mState.GetControlState(UIState.eControlType.Grid);
		}

		/// <summary>
		/// Called on before display - handles information that needs to be cleaned up when the view controller is about to become active
		/// </summary>
		public override void BeforeDisplay()
		{
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::BeforeDisplay");

			// Ensure the udso isn't reset before applying the udsos
			GridControlState udsoState = this.GetBodyControlState() as GridControlState;
			if (udsoState != null)
			{
				// Commands are built from a snapshot of the events and run only afterwards. The
				// events collection is therefore not being enumerated while the commands change
				// events.
				ArrayList events = new ArrayList(DataModel.Interface.Instance.CurrentProject.Events);

				ArrayList updatecommands = new ArrayList();
				foreach (Event item in events)
				{
					ListDictionary dict = new ListDictionary();
					// For each event, copies the value of ActionListCurrentUDSONoUpdate into
					// ActionListCurrentUDSONoEventsOrUpdate through an update command, using
					// UndoOnPrevious.
					dict.Add(typeof(Event).GetProperty("ActionListCurrentUDSONoEventsOrUpdate"), item.ActionListCurrentUDSONoUpdate);
					updatecommands.Add(new UpdateCommand(item, dict, eUndoBehaviour.UndoOnPrevious));
				}
				foreach (UpdateCommand command in updatecommands)
				{
					CommandManager.Instance.ExecuteCommand(command);
				}
			}

			// The grid state's current UDSO is reset only after every update command above has
			// run.
			if (udsoState != null)
			{
				udsoState.ResetCurrentUserDefinedSortOrder();
			}
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::BeforeDisplay End");
		}

		protected override void RegisterDataModelHandlers()
		{
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::RegisterDataModelHandlers");

			// The base handlers are registered first. The constructor's subscription uses
			// mWeakContainer, so it depends on this assignment having already run by then.
			base.RegisterDataModelHandlers();
			this.mWeakContainer = new WeakActionListViewControllerContainer(this);
			ControlState controlState = this.mState.GetControlState(UIState.eControlType.Grid);
			if (controlState != null)
			{
				controlState.ValueChanged += new ControlStateBase.ValueChangedEventHandler(this.mWeakContainer.ActionListControlStateChanged);
			}
			IProjectRO project = DataModel.Interface.Instance.CurrentProject;
			// Delegate.Combine appends the weak container's handler to the project's existing
			// invocation list instead of replacing the handlers already there.
			project.OnValueChanged = (DataObjectBase.ValueChangedEventHandler)Delegate.Combine(project.OnValueChanged, new DataObjectBase.ValueChangedEventHandler(this.mWeakContainer.SubActivityGroupValueChanged));

			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::RegisterDataModelHandlers End");
		}

		[Serializable()]
		public delegate void ApplyUDSODelegate();
		public override void ApplyUDSO()
		{
			// Slot 0 holds the grid-state update and slots 1 to N hold one update per event, so
			// the array has one more slot than there are events.
			UpdateCommand[] array = new UpdateCommand[DataModel.Interface.Instance.CurrentProject.Events.Count + 1];
			Hashtable hashtable = new Hashtable();

			PropertyInfo propertyInfo = typeof(GridControlState).GetProperty("ColumnSortOrder");
			GridControlState.ColumnSort[] array2 = new GridControlState.ColumnSort[1];
			GridControlState.ColumnSort columnSort;
			columnSort = new GridControlState.ColumnSort(GridControlState.eColumnName.Title, GridControlState.eSortOrder.Ascending);

			array2[0] = columnSort;
			hashtable.Add(propertyInfo, array2);
			GridControlState gridState = this.mState.GetControlState(UIState.eControlType.Grid) as GridControlState;
			if (gridState != null)
			{
				// The grid's sort order is switched to ActionListAutoUDSO for events, and the
				// returned comparers are stored as the new SortOrder in the same grid-state update
				// as the Title-ascending column sort.
				TalraBexCollectionComparer[] currentSortOrder = gridState.ChangeControlSortOrder(UIState.eControlType.Grid, typeof(Event), new PropertyInfo[] { typeof(Event).GetProperty("ActionListAutoUDSO") }, true);
				hashtable.Add(typeof(GridControlState).GetProperty("SortOrder"), currentSortOrder);

				array.SetValue(new UpdateCommand(gridState, hashtable), 0);
				GenericPropertyComparer comparer = new GenericPropertyComparer(typeof(Event), new PropertyInfo[] { typeof(Event).GetProperty("ActionListCurrentUDSO"), typeof(Event).GetProperty("ActionListAutoUDSO") }, true, true);
				// Ranks the events with a comparer built from the ActionListCurrentUDSO and
				// ActionListAutoUDSO properties. Each event's position then becomes its new UDSO
				// value.
				IEventCollectionRO data = DataModel.Interface.Instance.CurrentProject.Events.Sort(new TalraBexCollectionComparer(DataModel.eRelationship.Parent, comparer, null));
				int i = 0;
				foreach (IEventRO newEvent in data)
				{
					Hashtable propertyChange = new Hashtable();
					propertyChange.Add(typeof(Event).GetProperty("ActionListCurrentUDSONoEventsOrUpdate"), i);
					// The value is taken before the pre-increment. With three events, the ranks 0,
					// 1 and 2 go into slots 1, 2 and 3, leaving slot 0 for the grid-state command.
					array.SetValue(this.GetChangeCommand((DataObjectBase)newEvent, propertyChange), ++i);
				}

				// The grid-state change and every event change run together as one command group.
				// If there is no grid state, nothing is executed.
				CommandGroup command = new CommandGroup(array);
				CommandManager.Instance.ExecuteCommand(command);
			}
		}

		public override void SaveUDSO()
		{
			// The array is sized to the event count, so the enumeration below fills one slot for
			// each event.
			UpdateCommand[] array = new UpdateCommand[DataModel.Interface.Instance.CurrentProject.Events.Count]; 
			int i = 0;
			foreach (IEventRO item in DataModel.Interface.Instance.CurrentProject.Events)
			{
				Hashtable propertyChange = new Hashtable();
				// Each event gets a change command that sets ActionListCurrentUDSO to the value it
				// currently reads, and all of these commands run as one group.
				propertyChange.Add(typeof(Event).GetProperty("ActionListCurrentUDSO"), item.ActionListCurrentUDSO);
				array.SetValue(this.GetChangeCommand((DataObjectBase)item, propertyChange), i++);
			}
			CommandGroup command = new CommandGroup(array);
			CommandManager.Instance.ExecuteCommand(command);

			// After the group has run, the UDSO controls are hidden on every page.
			foreach (ActionListPageControl page in this.Pages)
			{
				page.HideUDSOControls();
			}
		}

		public override IProjectDataObjectBaseRO GetNextItem(IProjectDataObjectBaseRO xiStartItem, bool xiSearchUp)
		{		
			// A bullet moves only when the active page's focused control is a header. In every
			// other case the start item is returned unchanged, so navigation stays where it is.
			if (xiStartItem is Bullet)
			{
				PageControlBase activePage = this.ActivePage();
				if (activePage != null && activePage.ActiveControl is HeaderBase)
				{
					return base.GetNextItem(xiStartItem, xiSearchUp);
				}
				else
				{
					return xiStartItem;
				}
			}
			else if (xiStartItem is Event)
			{
				return base.GetNextItem(xiStartItem, xiSearchUp);			
			}
			else
			{
				// Any start item that is neither a Bullet nor an Event is rejected with an
				// assertion-severity exception.
				throw new InvalidParameterException(eExceptionSeverity.Assertion, "Unexpected object passed to ActionListViewController::GetNextItem, got a " + xiStartItem.GetType().Name + ", expected an Event or Bullet");
			}		
		}

		public override void ImportUDSOEventHandler(object xiSender, UDSOImportRequestArgs xiArgs)
		{
			// Only requests targeting the action list are handled, and they always apply to all of
			// the project's events.
			if (xiArgs.TargetView == UIState.eViewType.ActionList)
			{
				this.ImportUDSO(DataModel.Interface.Instance.CurrentProject.Events, xiArgs.SourceView);
			}
		}

		[Serializable()]
		public delegate void ImportUDSODelegate(IEventCollectionRO xiEventsToProcess, UIState.eViewType xiSourceView);
		protected void ImportUDSO(IEventCollectionRO xiEventsToProcess, UIState.eViewType xiSourceView)
		{
			// Import runs only for a non-empty event set coming from the SubActivityDetail view.
			// Any other source view, or an empty or null set, does nothing.
			if (xiEventsToProcess != null && xiEventsToProcess.Count > 0 && xiSourceView == UIState.eViewType.SubActivityDetail)
			{
				ActivityGroupDetailViewController sadViewController = ViewControllerManager.Instance.GetViewController(UIState.eViewType.SubActivityDetail) as ActivityGroupDetailViewController;
				if (sadViewController != null)
				{
					ActivityGroupDetailControlState state = sadViewController.GetBodyControlState() as ActivityGroupDetailControlState;
					if (state != null)
					{

						int counter = 0;

						// Numbers the events group by group, using the detail view's sort order
						// for each group. Visible events get consecutive values and hidden ones
						// get int.MaxValue.
						foreach (IActivityGroupRO subActivityGroup in DataModel.Interface.Instance.CurrentProject.ActivityGroups)
						{

							TalraBexCollectionComparer[] sortOrder = state.GetSortOrder(subActivityGroup);
							IEventCollectionRO events = subActivityGroup.Events;
							if (sortOrder != null)
							{
								foreach (TalraBexCollectionComparer comparer in sortOrder)
								{
									events = events.Sort(comparer);
								}
							}
							// The typed loop variable casts each IEventRO to Event so that the
							// setter can be called directly.
							foreach (Event item in events)
							{
								if (item.ActivityGroupDetailHidden)
								{
									item.ActionListCurrentUDSONoEventsOrUpdate = int.MaxValue;
								}
								else
								{
									item.ActionListCurrentUDSONoEventsOrUpdate = counter++;
								}
							}
							// Adds a gap of one after each group. For example, group A with
							// visible e1 and e2 and hidden e3 gives 0, 1 and MaxValue, and the
							// first visible event of the next group then gets 3.
							counter++;
						}

						PropertyInfo[] path = new PropertyInfo[] { typeof(Event).GetProperty("ActionListAutoUDSO") };
						GenericPropertyComparer comp2 = new GenericPropertyComparer(typeof(Event), path, true);
						// The events are passed in ActionListAutoUDSO order, together with the
						// mActionListAutoUDSO field found by reflection across public and
						// non-public instance members and the matching property name.
						ProjectDataObjectBase.ResetUDSOs(xiEventsToProcess.Sort(comp2), typeof(Event).GetField("mActionListAutoUDSO", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public), "ActionListAutoUDSO");

						// Need to ensure the sort order is restted after a change.
						GridControlState eventState = this.mState.GetControlState(UIState.eControlType.Grid) as GridControlState;
						if (eventState != null)
						{
							Hashtable hashtable = new Hashtable();

							PropertyInfo propertyInfo = typeof(GridControlState).GetProperty("ColumnSortOrder");
							GridControlState.ColumnSort[] array2 = new GridControlState.ColumnSort[1];
							GridControlState.ColumnSort columnSort;
							columnSort = new GridControlState.ColumnSort(GridControlState.eColumnName.Title, GridControlState.eSortOrder.Ascending);

							array2[0] = columnSort;
							hashtable.Add(propertyInfo, array2);
							// As in ApplyUDSO, the grid is reset to a Title-ascending column sort
							// with ActionListAutoUDSO as its sort order, applied through one
							// update command.
							TalraBexCollectionComparer[] currentSortOrder = eventState.ChangeControlSortOrder(UIState.eControlType.Grid, typeof(Event), new PropertyInfo[] { typeof(Event).GetProperty("ActionListAutoUDSO") }, true);

							hashtable.Add(typeof(GridControlState).GetProperty("SortOrder"), currentSortOrder);

							UpdateCommand command = new UpdateCommand(eventState, hashtable);
							CommandManager.Instance.ExecuteCommand(command);
						}
					}
				}
			}
		}

		public override object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
		{
			PageControlBase currentPage = this.ActivePage();
			switch (xiContext)
			{
				// UDSO paste contexts for other views always give int.MaxValue.
				case ePasteContext.AGSUDSO:
				case ePasteContext.ALOTUDSO:
				case ePasteContext.AGDUDSO:
				case ePasteContext.ContactListUDSO:
				case ePasteContext.IssueLogUDSO:
					return int.MaxValue;
				// Pasting into the action list takes the focused event's ActionListCurrentUDSO.
				// Without a focused event it falls back to int.MaxValue.
				case ePasteContext.ActionListUDSO:
					IEventRO subsequentContainingObject = null;
					if (currentPage != null)
					{
						subsequentContainingObject = currentPage.GetPasteContextItem() as IEventRO;
					}

					if (subsequentContainingObject == null)
					{
						return int.MaxValue;
					}

					return subsequentContainingObject.ActionListCurrentUDSO;
				case ePasteContext.Hidden:
					return false;
				case ePasteContext.Parent:
					// For an event paste, the parent is the focused event's SubActivityGroup, or
					// otherwise the first sub-activity group of PPActivityGroup. Other object
					// types fall through to the base class.
					if (xiObjectType == typeof(Event))
					{
						IEventRO containingObject = null;
						if (currentPage != null)
						{
							containingObject = currentPage.GetPasteContextItem() as IEventRO;
						}

						if (containingObject == null)
						{
							return DataModel.Interface.Instance.CurrentProject.PPActivityGroup.SubActivityGroups[0];
						}

						return containingObject.SubActivityGroup;
					}
					break;
				case ePasteContext.ResponsibleContact:
					// Uses the focused event's responsible contact, or otherwise the responsible
					// contact of PPActivityGroup.
					IEventRO childContainingObject = null;
					if (currentPage != null)
					{
						childContainingObject = currentPage.GetPasteContextItem() as IEventRO;
					}

					if (childContainingObject == null)
					{
						return DataModel.Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
					}

					return childContainingObject.ResponsibleContact;
				default:
					break;
			}

			return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
		}

		protected override void ViewRepaginationRequired(object sender, RepaginationRequiredEventArgs e)
		{
			if (e.Cause == RepaginationRequiredEventArgs.eRepaginationCause.Update)
			{
				if (e.AffectedObject is Event && this.mState != null)
				{
					GridControlState state = this.mState.GetControlState(UIState.eControlType.Grid) as GridControlState;
					if (state != null)
					{
						// Maps the updated property to the grid column it feeds. columnSortSwitch
						// asks for a full repagination, and localUpdate asks for an in-place
						// refresh of only the affected object on each page.
						GridControlState.eColumnName columnToRepaginate = GridControlState.eColumnName.CurrentStatus;
						bool columnSortSwitch = false;
						bool localUpdate = false;
						#region ViewRepaginationRequired switch case

						switch (e.UpdatedProperty)
						{
							case "OwningContactDescription":
								localUpdate = true;
								columnToRepaginate = GridControlState.eColumnName.OwningContactDescription;
								break;
							case "ProjectedDuration":
								columnToRepaginate = GridControlState.eColumnName.ProjectedDuration;
								columnSortSwitch = true;
								break;
							case "HighestAchievedTimeBasedRAGStatus":
								columnToRepaginate = GridControlState.eColumnName.ProjectedDurationRAGStatus;
								columnSortSwitch = true;
								break;
							case "HighestAchievedTimeBasedSimpleRAGStatus":
								columnToRepaginate = GridControlState.eColumnName.ProjectedDurationSimpleRAGStatus;
								columnSortSwitch = true;
								break;
							case "HighestAchievedTimeBasedPercentageEngagement":
								columnToRepaginate = GridControlState.eColumnName.ProjectedDurationPercentageEngagement;
								columnSortSwitch = true;
								break;
							case "CompletionPercentage":
								localUpdate = true;
								columnToRepaginate = GridControlState.eColumnName.CompletionPercentage;
								break;
							case "WorkPercentageBasedRAGStatus":
								columnToRepaginate = GridControlState.eColumnName.CompletionPercentageRAGStatus;
								columnSortSwitch = true;
								break;
							case "WorkPercentageBasedPercentageEngagement":
								columnToRepaginate = GridControlState.eColumnName.CompletionPercentagePercentageEngagement;
								columnSortSwitch = true;
								break;
							case "DRLEarliestStartDate":
								localUpdate = true;
								columnToRepaginate = GridControlState.eColumnName.PlannedEarliestStart;
								break;
							case "ActionListAutoUDSO":
								localUpdate = true;
								columnToRepaginate = GridControlState.eColumnName.Title;
								break;
							// Hiding an event changes which rows exist, so it always forces a full
							// repagination even though no column is mapped.
							case "ActionListHidden":
								columnSortSwitch = true;
								break;
							default:
								break;
						}
						#endregion
						// If the mapped column is one of the current sort columns, the rows may
						// move, so a full repagination replaces any local update. An unlisted
						// property keeps the CurrentStatus default, so it repaginates fully when
						// CurrentStatus is a sort column.
						foreach (GridControlState.ColumnSort sort in state.ColumnSortOrder)
						{
							if (sort.Name == columnToRepaginate)
							{
								columnSortSwitch = true;
								localUpdate = false;
								break;
							}
						}

						// For example, a change to CompletionPercentage under a Title-only sort
						// refreshes the event in place. Under a CompletionPercentage sort, it
						// repaginates instead. An unlisted property that matches no sort column
						// does nothing here.
						if (columnSortSwitch)
						{
							base.ViewRepaginationRequired(sender, e);
						}
						else if (localUpdate && this.mPages != null)
						{
							foreach (PageControlWrapper wrapper in this.mPages)
							{
								if (wrapper.Page != null)
								{
									wrapper.Page.RefreshControlFromData(UIState.eControlType.Grid, e.AffectedObject);
								}
							}
						}
					}
					else
					{
						// Without a grid state, or for non-event objects and non-update causes,
						// the base class decides.
						base.ViewRepaginationRequired(sender, e);
					}
				}
				else
				{
					base.ViewRepaginationRequired(sender, e);
				}
			}
			else
			{
				base.ViewRepaginationRequired(sender, e);
			}
		}

		protected override void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
		{
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::Project_Changed");


			// The base class handles the change first, and the cases below only add repaginations
			// specific to this view.
			base.Project_Changed(sender, e);

			if (e.OriginatingObject is Event && e.PropertyName == "ActionListHidden")
			{
				base.Repaginate(false, false);
			}
			else if (e.OriginatingObject is Bullet && (e.PropertyName == "ActionListStatus" || e.PropertyName == "BulletColor"))
			{
				// Bullet status and colour changes matter only for bullets that belong to an
				// event.
				if (((Bullet)e.OriginatingObject).Parent is Event)
				{
					base.Repaginate(false, false);
				}
			}
			else if (e.OriginatingObject is IActivityGroupRO && e.PropertyName == "ActionSummaryDescription")
			{
				// A change to the activity group summary description repaginates only when the new
				// value is null.
				if (e.NewValue == null)
				{
					base.Repaginate(false, false);
				}
			}
			else if (e.OriginatingObject is IActivityGroupRO && e.PropertyName == "StatusExplanation")
			{
				GridControlState state = this.GetBodyControlState() as GridControlState;
				if (state != null)
				{
					if (state.ColumnSortOrder != null && state.ColumnSortOrder.Length > 0)
					{
						// The status explanation matters only when the primary sort column is the
						// owning sub-activity group.
						if (state.ColumnSortOrder[0].Name == GridControlState.eColumnName.OwningSubActivityGroup)
						{
							base.Repaginate(false, false);
						}
					}
				}
			}
			else if (e.OriginatingObject is IContactRO && e.PropertyName == "CardPictureString")
			{
				IContactRO newParent = (IContactRO)e.OriginatingObject;
				// Contact picture changes repaginate only for contacts that have responsible
				// events.
				if (newParent.ResponsibleEvents != null && newParent.ResponsibleEvents.Count > 0)
				{
					base.Repaginate(false, false);
				}//Need to repaginate in case we have + on page
			}
			Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "ActionListViewController::Project_Changed End");
		}

		protected override void GenerateStatusDialogueInternal()
		{
			ActionListOverTimeFormatDialogue dialogue = new ActionListOverTimeFormatDialogue();
		}

		#region WeakViewReferenceContainer
		//The WeakViewReferenceContainer exists to prevent unfinalisable chains.
		private class WeakActionListViewControllerContainer : WeakReference
		{
			/// <summary>
			/// Each handler forwards to the controller while it is still alive, and otherwise
			/// removes itself from the publisher that raised it.
			/// </summary>
			public WeakActionListViewControllerContainer(ViewControllerBase xiTarget)
				: base(xiTarget)
			{
			}

			public void OnEventCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
			{
				ActionListViewController target = this.Target as ActionListViewController;
				if (target != null)
				{
					target.OnEventCreated(xiSender, xiArgs);
				}
				else
				{
					// A new delegate with the same target and method compares equal, so this
					// removes the existing subscription from the static event.
					DataModel.Objects.Event.OnObjectCreated -= new DataModel.DataObjectBase.ObjectCreatedEventHandler(this.OnEventCreated);
				}
			}

			public void ActionListControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
			{
				Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "WeakActionListViewControllerContainer::ActionListControlStateChanged");
				ActionListViewController target = this.Target as ActionListViewController;
				if (target != null)
				{
					target.ActionListControlStateChanged(sender, e);
				}
				else
				{
					// Unhooking needs the sender to be a ControlState; any other sender leaves the
					// subscription in place.
					ControlState state = sender as ControlState;
					if (state != null)
					{
						state.ValueChanged -= new ControlStateBase.ValueChangedEventHandler(this.ActionListControlStateChanged);
						Trace.Write(eTraceLevel.Debug, "Unhooking .TrueProjectedStartDate control state value changed from dead view controller");
					}
				}
				Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "WeakActionListViewControllerContainer::ActionListControlStateChanged End");
			}

			public void SubActivityGroupValueChanged(object sender, DataObjectUpdatedEventArgs xiArgs)
			{
				Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "WeakActionListViewControllerContainer::SubActivityGroupValueChanged");
				// Only an event's OwningActivityGroup or UserDefinedSortOrder changes matter, and
				// the repagination is skipped when one is already pending.
				if (xiArgs.OriginatingObject is Event)
				{
					if (xiArgs.PropertyName == "OwningActivityGroup" || xiArgs.PropertyName == "UserDefinedSortOrder")
					{
						ActionListViewController actionListViewController = this.Target as ActionListViewController;
						if (actionListViewController != null && !actionListViewController.mRepaginationRequired)
						{
							actionListViewController.Repaginate(false, false);
						}
					}
				}
				Trace.Write(eTraceLevel.TraceAllMethodBoundaries, "WeakActionListViewControllerContainer::SubActivityGroupValueChanged End");
			}
		}
		#endregion

		public override string ViewTitleFormat
		{
			get
			{
				return StringCache.Instance.GetString("ACTION_LIST_VIEW_TITLE_FORMAT");
			}
		}

		public override string ViewTitle
		{
			get
			{
				return StringCache.Instance.GetString("ACTION_LIST_VIEW_TITLE");
			}
		}

		public override string ViewTitleSortBy
		{
			get
			{
				GridControlState state = this.mState.GetControlState(UIState.eControlType.Grid) as GridControlState;
				string viewTitleSortBy = "";
				// The title suffix comes from the primary sort column only. It is empty without a
				// grid state or sort columns, is just the column title for Title, and otherwise is
				// prefixed with the sorted-by text.
				if (state != null && state.ColumnSortOrder.Length > 0)
				{
					if (state.ColumnSortOrder[0].Name == GridControlState.eColumnName.Title)
					{
						viewTitleSortBy = GridControlState.ColumnTitle(state.ColumnSortOrder[0].Name);
					}
					else
					{
						viewTitleSortBy = StringCache.Instance["VIEW_TITLE_SORTED_BY"] + GridControlState.ColumnTitle(state.ColumnSortOrder[0].Name); ;
					}
				}
				return viewTitleSortBy;
			}
		}

		#endregion
	}
}
