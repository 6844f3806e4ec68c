using System;
using System.Collections;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.Commands;
using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.DataModel.Filters;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.PageControlLib;
using TalraBex.Pagination;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using static TalraBex.Pagination.ControlItemAssignment;
using TalraBex.ControlLib.Grid;
using TalraBex.Dialogues.ControlFormat;
using TalraBex.Controller;
using TalraBex.ControlLib.Header;
using Trace = TalraBex.Utils.Trace;
using UIState = TalraBex.DataModel.UIState;

namespace TalraBex.ViewController
{
	/// <summary>
	/// View controller for the issue log view.
	/// </summary>
	public class IssueLogViewController : ViewControllerBase
	{
		#region WeakTarget stuff for DataModel events
		/// <summary>
		/// Holds the controller only weakly, so that data model events do not keep a disposed view
		/// controller alive. Every data model handler registered by the controller goes through
		/// an object of this class.
		/// </summary>
		private class WeakIssueLogViewControllerContainer : WeakReference
		{
			#region Event handler
			/// <summary>
			/// Weak event handler. Acts as a proxy for the viewcontroller object.
			/// When a targeted event is received by this object, is decides whether or not
			/// the parent viewcontroller has been disposed of.
			/// If it has not, then it is routed to it.
			/// If it has, then it is unregistered for events.
			/// 
			/// This means that the parent object can be disposed of normally, and the
			/// application will keep working properly.
			/// </summary>
			public void IssueLogControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
			{	
				Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Entering WeakIssueLogViewControllerContainer.IssueLogControlStateChanged");

				// Target becomes null once the controller has been collected, so each event first
				// checks whether there is still anything to route to.
				IssueLogViewController tg = this.Target as IssueLogViewController;
				if (tg != null)
				{
					tg.IssueLogControlStateChanged(sender, e);
				}
				else
				{
					// Only the ControlState subscription is removed here. The project handler in
					// ProjectChanged stays attached and simply does nothing once the target is
					// gone.
					ControlState cs = sender as ControlState;
					
					if (cs != null)
					{
						// this viewcontroller has been disposed of, so remove the events from the ControlState
						cs.ValueChanged -= new ControlStateBase.ValueChangedEventHandler(IssueLogControlStateChanged);
						Trace.Trace.Write(eTraceLevel.ERROR_LOW, "IssueLogControlStateChanged: WeakTarget was no longer alive");
					}
				}

				Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Leaving WeakIssueLogViewControllerContainer.IssueLogControlStateChanged");
			}

			public void ProjectChanged(object sender, DataObjectUpdatedEventArgs xiArgs)
			{	
				Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Entering WeakIssueLogViewControllerContainer.ProjectChanged");

				// When the target is gone the project event is silently dropped, with no
				// unsubscription.
				IssueLogViewController tg = this.Target as IssueLogViewController;
				if (tg != null)
				{
					tg.Project_Changed(sender, xiArgs);
				}
				Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Leaving WeakIssueLogViewControllerContainer.ProjectChanged");
			}

			public void ObjectCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
			{
				IssueLogViewController tg = this.Target as IssueLogViewController;
				if (tg != null)
				{
					tg.ObjectCreated(xiSender, xiArgs);
				}
				else
				{
					Issue.OnObjectCreated -= new DataObjectBase.ObjectCreatedEventHandler(ObjectCreated);
					ActionPoint.OnObjectCreated -= new DataObjectBase.ObjectCreatedEventHandler(ObjectCreated);
				}
			}
			#endregion Event handler
			#region Constructor
			public WeakIssueLogViewControllerContainer(ViewControllerBase xiTarget) : base(xiTarget)
			{
			}
			#endregion
		}
		#endregion
		/// <summary>
		/// Created in RegisterDataModelHandlers and shared by the grid state and project
		/// subscriptions.
		/// </summary>
		private WeakIssueLogViewControllerContainer mWeakContainer = null;		// common wrapper object for grid state and project events
		private WeakIssueLogViewControllerContainer mWeakCreationContainer = null;	// wrapper object for the creation events

		#region IViewController Interface
		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public IssueLogViewController() : base (UIState.eViewType.eIssueLog)
		{
		}

		#endregion
		#region GetHelpString
		/// <summary>
		/// Returns a string for the help system that describes this view
		/// </summary>
		public override string GetHelpString()
		{
			return "IssueLogViewController";
		}
		#endregion
		/// <summary>
		/// The view title string, as seen in the contents pane
		/// </summary>
		public override string ViewTitle
		{
			get
			{
				return StringCache.Instance.GetString("IDS_ISSUELOG_VIEW_TITLE");
			}
		}
		/// <summary>
		/// The "ViewTitle" format string, used in conjunction with "ViewTitle" to show the number of items in the view
		/// </summary>
		public override string ViewTitleFormat
		{
			get
			{
				return StringCache.Instance.GetString("IDS_ISSUELOG_VIEW_TITLE_FORMAT");
			}
		}
		/// <summary>
		/// The sort order string, used in the view title to describe the sort order
		/// </summary>
		public override string ViewTitleSortBy
		{
			get
			{
				GridControlState cs = mState.GetControlState(UIState.eControlType.eIssuesGrid) as GridControlState;
				string retstr = "";
				// Returns an empty string when there is no grid state or no sort column. Only the
				// first sort column is described.
				if (cs != null && cs.ColumnSortOrder.Length > 0)
				{
					// When sorting by issue title, the column title is shown without the "sort by"
					// prefix.
					if (cs.ColumnSortOrder[0].Name == GridControlState.eColumnName.eIssueTitle)
					{
						retstr = GridControlState.ColumnTitle(cs.ColumnSortOrder[0].Name);
					}
					else
					{
						retstr = StringCache.Instance["IDS_SORT_BY"] + GridControlState.ColumnTitle(cs.ColumnSortOrder[0].Name);
					}
				}
				
				return retstr;
			}
		}
		#region CreatePageControl
		/// <summary>
		/// Create a base page control object for use by this viewcontroller
		/// This method is overridden here to hook the issue and action point creation events
		/// </summary>
		/// <returns>A page control object for this viewcontroller</returns>
		protected override PageControlBase CreatePageControl(int xiPage)
		{
			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Entering IssueLogViewController.CreatePageControl");

			// The first page created here subscribes the controller, once, to the static Issue and
			// ActionPoint creation events.
			IssueLogPageControl pc = new IssueLogPageControl(mState);

			// Hook the Issue and Action Point creation events
			if (mWeakCreationContainer == null)
			{
				mWeakCreationContainer = new WeakIssueLogViewControllerContainer(this);
				Issue.OnObjectCreated += new DataObjectBase.ObjectCreatedEventHandler(mWeakCreationContainer.ObjectCreated);
				ActionPoint.OnObjectCreated += new DataObjectBase.ObjectCreatedEventHandler(mWeakCreationContainer.ObjectCreated);
			}

			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Leaving IssueLogViewController.CreatePageControl");
			return pc;
		}
		/// <summary>
		/// Object creation event that clears the focus on all pages
		/// </summary>
		private void ObjectCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
		{
			// Creations are ignored while the view is inactive, so pages of a hidden view keep
			// their focus.
			if (this.Active)
			{
				foreach (PageControlBase page in this.Pages)
				{
					// The cast assumes every page of this controller was built by
					// CreatePageControl.
					IssueLogPageControl iplPage = (IssueLogPageControl)page;
					iplPage.ClearFocus();
				}

			}
		}
		#endregion
		#region IViewController Methods
		#region RetrieveData
		/// <summary>
		/// Called before page control data is bound. This caches the data collections
		/// </summary>
		/// <param name="xiControl"></param>
		protected override void RetrieveData(ControlState xiControl) 
		{
			// first, determine what kind of data needs to be bound based on the current control type

			switch (xiControl.ControlType)
			{
				case eControlType.eIssuesGrid:
					// get generic dataobjectcollection of all the things that should be displayed
					IActionPointCollectionRO poc = Interface.Instance.CurrentProject.ActionPoints.Filter(xiControl.Filter);

					// Get sort order, if one is needed
					if (xiControl.SortOrder != null)
					{
						// Comparers are applied one after another in SortOrder order, each
						// producing a new sorted collection.
						foreach (TalraBexCollectionComparer comp in xiControl.SortOrder)
						{
							poc = poc.Sort(comp);
						}
					}

					// store it in the datacache so repeated lookups of the same data are not needed
					if (mDataCache.ContainsKey(xiControl.ControlType))
					{
						mDataCache[xiControl.ControlType] = poc;
					}
					else
					{
						mDataCache.Add(xiControl.ControlType, poc);
					}

					break;
				default:
					// otherwise, perform the default data retrieval pattern in the base class
					base.RetrieveData (xiControl);
					break;
			}
		}
		#endregion RetrieveData
		#region HasHiddenItems
		/// <summary>
		/// Indicate whether there are hidden items in the project - ie, out of the current filter
		/// When this method returns true, then the boilerplate HiddenItemDisplayControl is added underneath the body page display
		/// </summary>
		/// <returns></returns>
		public override bool HasHiddenItems()
		{
			// A property filter on Issue.Shadow with the "is not equal to" test against true.
			GenericPropertyFilter propertyFilter = new GenericPropertyFilter("Shadow", typeof(Issue), true, GenericPropertyFilter.eFilterType.eIsNotEqualTo);
			TalraBexCollectionFilter poCollectionFilter = new TalraBexCollectionFilter(propertyFilter);

			// Returns true as soon as the filtered issue set is non-empty; an empty project gives
			// false.
			if (Interface.Instance.CurrentProject.Issues.Filter(poCollectionFilter, true).Count > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		#endregion
		#region GetPaginationHelper
		/// <summary>
		/// Gets a pagination helper object for the given control type
		/// </summary>
		/// <param name="xiControlState">The control state to retrieve a pagination helper object for</param>
		/// <param name="xiView">The current view in use</param>
		/// <returns>The helper object</returns>
		protected override HelperBase GetPaginationHelper (ControlState xiControlState, UIState.eViewType xiView)
		{
			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Entering IssueLogViewController.GetPaginationHelper");

			HelperBase ret = null;

			// if we've already requested and created this data previously, then return a reference to it now
			if (mHelperCache.ContainsKey(xiControlState))
			{
				ret = mHelperCache[xiControlState] as HelperBase;
			}
			else
			{
				switch (xiControlState.ControlType)
				{
					case UIState.eControlType.eIssuesGrid:
						// create a pagination helper object for grids
						ret = new GridHelper(xiControlState, xiView);
						// Grid helpers report their repagination requests back to this
						// controller's override below.
						ret.RepaginationRequiredHandler += new RepaginationRequired(ViewRepaginationRequired);

						// store the object in the cache so it can be retrieved
						// faster next time
						mHelperCache[xiControlState] = ret;
						
						break;
					default:
						// otherwise, don't handle it, but let the base class handle it
						ret = base.GetPaginationHelper(xiControlState, xiView);
						break;
				}				
			}
			
			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Leaving IssueLogViewController.GetPaginationHelper");
			return ret;
		}
		#endregion GetPaginationHelper
		#region GetBodyControlState
		/// <summary>
		/// Get the body control state object for this view
		/// </summary>
		public override ControlState GetBodyControlState()
		{
			return mState.GetControlState(eControlType.eIssuesGrid);
		}
		#endregion GetBodyControlState
		#region RegisterDataModelHandlers
		/// <summary>
		/// Overrides base method to add extra event registering for this view
		/// </summary>
		protected override void RegisterDataModelHandlers()
		{
			base.RegisterDataModelHandlers ();
			// register any events
			// non-trivial member objects M.U.S.T. derive from weakreference

			// If these references aren't weak references, the viewcontroller object will never be
			// garbage collected, as the datamodel will maintain a reference to each event handler, which
			// is an implicit reference to the viewcontroller object

			mWeakContainer = new WeakIssueLogViewControllerContainer(this);

			// With no issues grid state, control state changes are never observed, but project
			// changes still are.
			ControlState cs = mState.GetControlState(eControlType.eIssuesGrid);
			if (cs != null)
			{
				cs.ValueChanged += new ControlStateBase.ValueChangedEventHandler(mWeakContainer.IssueLogControlStateChanged);
			}
			IProjectRO proj = Interface.Instance.CurrentProject;
			// The project handler is routed through the weak container for the same lifetime
			// reason as the grid state.
			proj.OnValueChanged += new DataObjectBase.ValueChangedEventHandler(mWeakContainer.ProjectChanged);
		}
		#endregion
		#region ViewRepaginationRequired
		/// <summary>
		/// Event handler called when the model has changed and the view needs repaginating
		/// </summary>
		/// <param name="sender">The object responsible for the change</param>
		/// <param name="e">Event arguments</param>
		protected override void ViewRepaginationRequired(object sender, RepaginationRequiredEventArgs e)
		{
			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "IssueLogViewController.ViewRepaginationRequired");

			// Only property changes are filtered here; every other cause always goes straight to
			// the base repagination.
			if (e.Cause == RepaginationRequiredEventArgs.eRepaginationCause.Update)
			{
				if (e.AffectedObject is Bullet)
				{
                    Bullet _theBullet = (Bullet)e.AffectedObject;

                    // Bullets whose parent is not an issue are ignored entirely: no repagination
                    // and no refresh.
                    if(_theBullet.Parent is Issue) 
                    {
						switch (e.UpdatedProperty)
						{
							// These bullet properties can change row layout or order, so they need
							// a full repagination. Any other bullet property only redraws the
							// parent issue's row.
							case  "BulletItems":
							case  "IssueDescription":
							case  "Shadow":
							case  "Rank":
								base.ViewRepaginationRequired (sender, e);
								break;
							default:
								if (this.mPages != null)
								{
									foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
									{
										if (pageControlWrapper.Page != null)
										{
											pageControlWrapper.Page.RefreshControlFromData (UIState.eControlType.eIssuesGrid, (DataObjectBase)_theBullet.Parent);
										}
									}
								}
								break;
						}
					}
				}
                else if (e.AffectedObject is ActionPoint || e.AffectedObject is Issue)
                {	
					// Is our grid sorting by the affected property, in which case repaginate
					if(this.mState != null)
					{

						GridControlState gridControlState = this.mState.GetControlState(UIState.eControlType.eIssuesGrid) as GridControlState;
						
						if (gridControlState != null)
						{
							// eControlCodeID is the fallback. For a property not listed below, the
							// view still repaginates when the grid is sorted by that column.
							GridControlState.eColumnName sortName = GridControlState.eColumnName.eControlCodeID;
							bool repaginate = false;
							// refreshData redraws only the affected rows and is used when a change
							// does not alter the row order.
							bool refreshData=false;

							if(e.AffectedObject is ActionPoint)
							{
								// ActionPoints
								switch(e.UpdatedProperty)
								{
									case "Shadow":
										sortName = GridControlState.eColumnName.eDeleted;
										repaginate=true;
										break;
									case "ContractTicketType":
										sortName =GridControlState.eColumnName.eTicket;
										repaginate=true;
										break;
									case "TicketNumber":
										sortName =GridControlState.eColumnName.eTicket;
										repaginate=true;
										break;
									case "ResponsibleContact":
										refreshData=true;
										sortName =GridControlState.eColumnName.eResponsibleCompaniesString;
										break;
									case "IssueLogCurrentUDSO":
										repaginate=true;
										sortName =GridControlState.eColumnName.eRank;
										break;
									case "ActionPoints":
										repaginate=true;
										sortName =GridControlState.eColumnName.eNumberOfActionPoints;
										break;
									// The description can change row height, so it repaginates
									// even though no sort column is tied to it.
									case "ActionPointDescription":
										repaginate=true;
										break;
									default:
										break;
								} 
							}
							else if(e.AffectedObject is Issue)
							{
								// Issues
								switch(e.UpdatedProperty)
								{
									case "Shadow":
										sortName = GridControlState.eColumnName.eDeleted;
										repaginate=true;
										break;
									case "IssueLogCurrentUDSO":
										sortName = GridControlState.eColumnName.eRank;
										repaginate=true;
										break;
									case "ActionPointCount":
										repaginate=true;
										sortName = GridControlState.eColumnName.eNumberOfActionPoints;
										break;
									case "DateConsideredResolvedText":
										repaginate=true;
										sortName = GridControlState.eColumnName.eDateConsideredResolved;
										break;
									case "IssueDescription":
										repaginate=true;
										sortName = GridControlState.eColumnName.eIssueTitle;
										break;
									case "ResponsibleContact":
										refreshData=true;
										sortName = GridControlState.eColumnName.eResponsibleCompaniesString;
										break;
									case "ReferenceCodeDescription":
										repaginate=true;
										sortName =GridControlState.eColumnName.eReferenceCodeDescription;
										break;
									case "Bullets":
										repaginate=true;
										sortName =GridControlState.eColumnName.eIssueTitle;
										refreshData=true;
										break;
									default:
										break;
								}
							}

							// If any sort column matches the changed property, row order may
							// change. Repagination then wins and the row-only refresh is
							// cancelled.
							foreach(TalraBex.DataModel.UIState.GridControlState.ColumnSort sort in gridControlState.ColumnSortOrder)
							{
								if(sort.Name == sortName)
								{
									repaginate=true;
									refreshData=false;
									break;
								}
							}
						
							// When neither flag is set, the change needs no visible update in this
							// view.
							if (repaginate)
							{
								base.ViewRepaginationRequired (sender, e);
							}
							else
							{
								if (refreshData && this.mPages != null)
								{
									foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
									{
										if (pageControlWrapper.Page != null)
										{
											pageControlWrapper.Page.RefreshControlFromData (UIState.eControlType.eIssuesGrid, e.AffectedObject);
										}
									}
								}
							}
						}
						// allow base to repaginate if our GridControlState object cannot be found
						else
						{
							base.ViewRepaginationRequired (sender, e);
						}

					}
				}
                // allow base to repaginate if the AffectedObject is not handled in this override method
                else
                {
                    base.ViewRepaginationRequired(sender, e);
                }
            }
			else
			{
				base.ViewRepaginationRequired(sender, e);
			}
			
			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Leaving IssueLogViewController.ViewRepaginationRequired");
		}
		#endregion 
		#region ControlStateChanged
		/// <summary>
		/// Event handler called in response to a valuechanged event of the bodycontrol state object
		/// 
		/// Repaginate the pages to pick up on new sort ordering, etc.
		/// </summary>
		/// <param name="xiSender">The object that triggered the event</param>
		/// <param name="xiArgs">Event arguments</param>
		private void IssueLogControlStateChanged(Object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
		{
			// Every page is marked dirty and told to rebind even when its data looks equal, so a
			// new sort order or filter is always picked up.
			foreach (ViewControllerBase.PageControlWrapper page in mPages)
			{
				page.IsDirty = true;
				if (page.Page != null)
				{
					page.Page.RebindIfDataEqual = true;
				}
			}

			Repaginate(false);

		}
		#endregion

		#endregion
		#endregion
		#region Project Change Handlers
		#region Project_Changed
		/// <summary>
		/// Event handler called when the project has been changed
		/// </summary>
		/// <param name="sender">The object that triggered the event</param>
		/// <param name="xiArgs">Event arguments</param>
		/// <remarks>
		///	Some changes repaginate the view, others only refresh the grid rows of the affected action points.
		/// </remarks>
		protected override void Project_Changed(object sender, DataObjectUpdatedEventArgs xiArgs)
		{
			// In every branch below the two flags are set as opposites, so one change either
			// repaginates or repaints rows, never both.
			bool repaginate = false;
			bool needsPaint = false;
			// The action points whose grid rows need refreshing
			ActionPointCollection affectedActionPoints = new ActionPointCollection();

			if(xiArgs.OriginatingObject is Issue)
			{
				switch(xiArgs.PropertyName)
				{
					case "Is_Open":
					case "DateConsideredResolved":
					case "Deleted":
					case "ReferenceCodeDescription":
					case "ResponsibleContact":
					case "Shadow":
						repaginate = true;
						needsPaint = false;
						break;
					default:
						repaginate = false;
						needsPaint = true;
						// For an issue, the redraw covers all of its action points, because the
						// grid shows rows per action point.
						affectedActionPoints.AddRange(((Issue)xiArgs.OriginatingObject).ActionPoints);
						break;
				}
			}
			else if(xiArgs.OriginatingObject is ActionPoint)
			{
				switch(xiArgs.PropertyName)
				{
					case "ResponsibleContactCompaniesString":
					case "TicketNumber":
					case "SummaryLine":
					case "ResponsibleContact":
					case "Required":
						repaginate = true;
						needsPaint = false;
						break;
					default:
						repaginate = false;
						needsPaint = true;
						affectedActionPoints.Add(xiArgs.OriginatingObject);
						break;
				}
			}
			else if(xiArgs.OriginatingObject is Contact)
			{

				switch(xiArgs.PropertyName)
				{
					case "Required":
					case "ResponsibleContact":
					case "EmailAddress":
						repaginate = true;
						needsPaint = false;
						break;
					// Contact attribute changes repaint only when the updated object is an action
					// point; otherwise nothing is redrawn.
					case "Attributes":
						repaginate = false;
						needsPaint = true;
						if(xiArgs.UpdatedObject is ActionPoint)
						{
							affectedActionPoints.Add(xiArgs.UpdatedObject);
						}
						break;
					// Other contact properties leave both flags false, and only the base handler
					// reacts.
					default:
						break;
				}
			}
			else if(xiArgs.OriginatingObject is Bullet)
			{
				// Bullets under anything other than an issue cause no update from this override.
				if(((Bullet)xiArgs.OriginatingObject).Parent is Issue)
				{
					switch(xiArgs.PropertyName)
					{
						case "BulletType":
						case "BulletItems":
						case "CurrentUserDefinedSortOrder":
							repaginate = true;
							needsPaint = false;
							break;
					}
				}
			}

			if(repaginate || needsPaint)
			{
				if (repaginate && !needsPaint)
				{
					// The second argument is passed as false on this path, unlike the one-argument
					// call used for control state changes.
					Repaginate(false, false);
				}
				else if (!repaginate)
				{
					if (needsPaint && this.mPages != null)
					{
						foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
						{
							if (pageControlWrapper.Page != null)
							{
								foreach (ActionPoint ap in affectedActionPoints)
								{
									pageControlWrapper.Page.RefreshControlFromData(UIState.eControlType.eIssuesGrid, ap);
								}
							}
						}
					}
				}
			}
			// The base handler always runs, after any repagination or repaint done here.
			base.Project_Changed(sender, xiArgs);
		}
		#endregion
		#endregion Project Change Handlers

		#region Dialogue Generation
		#region GenerateStatusDialogueInternal
		/// <summary>
		/// Show the EditGridFormat dialogue
		/// </summary>
		protected override void GenerateStatusDialogueInternal()
		{
			new GridControlFormatDialogue(UIState.eControlType.eIssuesGrid);
		}
		#endregion
		#endregion Dialogue Generation
		#region UD Sort Order
		#region ApplyUDSO
		/// <summary>
		///  Set the UD sort order for the log
		///  
		///  The grid is sorted by issue title using the user defined sort order, and the
		///  issues are renumbered in sorted order. All changes are executed as one command.
		/// </summary>
		public override void ApplyUDSO()
		{
			// Create commands for updating all of the project's issues
			// There are projectissues+1 commands, the +1 for the grid control state
			UpdateCommand[] applyIssueCommands = new UpdateCommand[Interface.Instance.CurrentProject.Issues.Count + 1];

			Hashtable myObj = new Hashtable();
			PropertyInfo groupPropertyInfo = typeof(GridControlState).GetProperty("ColumnSortOrder");
			// After applying, the grid is sorted ascending by issue title, using the user-defined
			// order computed below.
			GridControlState.ColumnSort myColumnSortOrder = new GridControlState.ColumnSort(GridControlState.eColumnName.eIssueTitle, GridControlState.eSortOrder.eAscending);
			myObj.Add(groupPropertyInfo, new GridControlState.ColumnSort[] {myColumnSortOrder});

			GridControlState gridState = this.mState.GetControlState(UIState.eControlType.eIssuesGrid) as GridControlState;
			// Without a grid state nothing is executed at all, including the issue renumbering.
			if(gridState != null)
			{
				TalraBex.DataModel.TalraBexCollectionComparer[] sortOrderCollection = gridState.ChangeControlSortOrder(gridState.ControlType, typeof(ActionPoint), new PropertyInfo[]{typeof(ActionPoint).GetProperty("IssueBullets")}, true);
				myObj.Add(typeof(GridControlState).GetProperty("SortOrder"), sortOrderCollection);

				// apply the sort order to the grid control state
				applyIssueCommands.SetValue(new UpdateCommand(this.mState.GetControlState(UIState.eControlType.eIssuesGrid), myObj), 0);

				// Sort the project issues for UDSO set
				GenericPropertyComparer issuesUDSOComparer = new GenericPropertyComparer(typeof(TalraBex.DataModel.Objects.Issue), new System.Reflection.PropertyInfo[]{typeof(TalraBex.DataModel.Objects.Issue).GetProperty("Status")
				, typeof(TalraBex.DataModel.Objects.Issue).GetProperty("Bullets")}, true, true);
				// Issues are ordered by Status and then by Bullets before they are numbered.
				TalraBex.DataModel.Collections.ReadOnly.IIssueCollectionRO projectIssues = TalraBex.DataModel.Interface.Instance.CurrentProject.Issues.Sort(new TalraBex.DataModel.TalraBexCollectionComparer(TalraBex.DataModel.eRelationship.eNone, issuesUDSOComparer, null));

				// Create and append simple updateCommands to set the UDSO
				int issueIndex = 0;
				foreach (TalraBex.DataModel.Objects.ReadOnly.IIssueRO issue in projectIssues)
				{	// Note: this set of commands MUST NOT have a CommandBehaviour of NotRecorded, otherwise the repagination and sort order calculations following the command will not work
					Hashtable objectToSet = new Hashtable();
					objectToSet.Add(typeof(TalraBex.DataModel.Objects.Issue).GetProperty("IssueLogCurrentUDSO"), issueIndex);
					// The pre-increment puts issue k in slot k+1 with UDSO value k. With 3 issues,
					// slots 1, 2 and 3 get UDSO values 0, 1 and 2.
					applyIssueCommands.SetValue(GetChangeCommand((DataObjectBase)issue, objectToSet), ++issueIndex);
				}

				// Produce a combined command
				CommandGroup changeAllOrdersCommand = new CommandGroup(applyIssueCommands);
				
				// Execute (not register)
				CommandManager.Instance.ExecuteCommand(changeAllOrdersCommand);
			}
		}
		#endregion
		#region SaveUDSO
		/// <summary>
		/// Pin the User Define Sort Order
		/// 
		/// The current UDSO of each issue is written back as one command.
		/// </summary>
		public override void SaveUDSO()
		{
			// Create commands for updating all of the project's issues
			UpdateCommand[] applyIssueCommands = new UpdateCommand[Interface.Instance.CurrentProject.Issues.Count];

			// Here there is no grid command, so the array holds exactly one command per issue and
			// starts at slot 0.
			int issueIndex = 0;
			foreach (TalraBex.DataModel.Objects.ReadOnly.IIssueRO issue in Interface.Instance.CurrentProject.Issues)
			{
				// Note: this set of commands MUST NOT have a CommandBehaviour of NotRecorded, otherwise the repagination and sort order calculations following the command will not work
				Hashtable objectToSet = new Hashtable();
				// Each issue's current UDSO value is written back through a recorded command, so
				// the order is pinned in the model.
				objectToSet.Add(typeof(TalraBex.DataModel.Objects.Issue).GetProperty("IssueLogCurrentUDSO"), issue.IssueLogCurrentUDSO);
				applyIssueCommands.SetValue(GetChangeCommand((DataObjectBase)issue, objectToSet), issueIndex++);
			}

			// Hide the UDSO controls on all pages
			foreach(PageControlBase page in this.Pages)
			{
				IssueLogPageControl iplPage = (IssueLogPageControl)page;
				iplPage.HideUDSOControls();
			}

			// Produce a combined command
			CommandGroup changeAllOrdersCommand = new CommandGroup(applyIssueCommands);

			// Execute (not register)
			CommandManager.Instance.ExecuteCommand(changeAllOrdersCommand);
		}
		#endregion
		#region GetNextItem
		/// <summary>
		/// Get the next item to navigate to from the given item
		/// </summary>
		public override IProjectDataObjectBaseRO GetNextItem (IProjectDataObjectBaseRO xiStartItem, bool xiSearchUp)
		{
			// A bullet stays put unless a header control is active; only then does navigation move
			// on.
			if (xiStartItem is Bullet)
			{
				PageControlBase page = this.ActivePage();
				if (page != null && ((ContainerControl)page).ActiveControl is HeaderBase)
				{
					return base.GetNextItem (xiStartItem, xiSearchUp);
				}
				return xiStartItem;
			}
			if (xiStartItem is ActionPoint)
			{
				return base.GetNextItem (xiStartItem, xiSearchUp);
			}
			// Navigation supports only bullets and action points; any other type throws.
			throw new InvalidParameterException(
				eExceptionSeverity.eError,
				"IPro - failed navigating grid with data objects that are neither Bullet, nor ActionPoint type. '"
				+ xiStartItem.GetType().Name
				+ "' *_ is NOT supported yet."
				);
		}
		#endregion
		#endregion
		#region BeforeDisplay
		/// <summary>
		/// Reset the issues' UDSO values and the grid's user defined sort order before the view is displayed
		/// </summary>
		public override void BeforeDisplay()
		{			
			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Entering IssueLogViewController.BeforeDisplay");
			// get the body control state.
			GridControlState cs = GetBodyControlState() as GridControlState;

			if (cs != null)
			{
				// The issue list is copied first, so running the update commands does not modify
				// the collection while it is being enumerated.
				ArrayList arOfIssues = new ArrayList(Interface.Instance.CurrentProject.Issues);
				ArrayList arReplaceUDSOCommands = new ArrayList();
				foreach (Issue item in arOfIssues)
				{
					ListDictionary udsoObject = new ListDictionary();
					// Each issue's UDSO is replaced by the value read through
					// IssueLogCurrentUDSONoUpdate.
					udsoObject.Add(typeof(Issue).GetProperty("IssueLogCurrentUDSO"), item.IssueLogCurrentUDSONoUpdate);

					// This command is not added to the undo stack
					arReplaceUDSOCommands.Add(
						new UpdateCommand(
							item,
							udsoObject,
							eUndoBehaviour.eNoUndo)
						);
				}
				// The commands run one by one rather than as a group, and none of them enters the
				// undo stack.
				foreach (UpdateCommand item in arReplaceUDSOCommands)
				{
					CommandManager.Instance.ExecuteCommand(item);
				}
			}


			// The grid's user-defined sort order is reset after the issue values have been
			// rewritten.
			if (cs != null)
			{
				cs.ResetCurrentUserDefinedSortOrder();
			}
			Trace.Trace.Write(eTraceLevel.DEBUG_ENTER, "Leaving IssueLogViewController.BeforeDisplay");
		}
		#endregion BeforeDisplay
		#region PasteContextCallback
		/// <summary>
		/// Get the context of a paste operation
		/// </summary>
		public override object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
		{

			switch (xiContext)
			{
				// For plain pastes and copy inserts the result is used as a UDSO value;
				// int.MaxValue places the item after all others.
				case ePasteContext.AGSUDSO:
				case ePasteContext.ALOTUDSO:
				case ePasteContext.ActionListUDSO:
				case ePasteContext.AGDUDSO:
				case ePasteContext.ContactListUDSO:
					// return highest value so it appears at the end of the list
					return int.MaxValue;
				case ePasteContext.IssueLogUDSO:	// INSERT AP BEFORE
					// An action point inserted before another takes that action point's UDSO, or
					// goes last when there is no action point context.
					IActionPointRO apIBefore = this.ActivePage().GetPasteContextItem() as IActionPointRO;
					if (apIBefore == null)
						return int.MaxValue;
					else
						return apIBefore.IssueLogCurrentUDSO;
				case ePasteContext.Parent:		// INSERT ISSUE BEFORE
					// The result here is the issue that becomes the new action point's parent.
					if (xiObjectType == typeof(ActionPoint))
					{
						IActionPointRO ap = this.ActivePage().GetPasteContextItem() as IActionPointRO;
						if (ap == null)
						{
							int countOfIssues = Interface.Instance.CurrentProject.Issues.Count;
							if (countOfIssues > 0)
							{
								// With no action point in context, the last issue in the project
								// becomes the parent.
								return Interface.Instance.CurrentProject.Issues[countOfIssues - 1];
							}
							else
							{	// There are no issues yet, so create an issue parent
								// In an empty project, a create command for a new issue is
								// returned instead of an issue. The new issue is placed last and
								// owned by the activity group's responsible contact.
								Hashtable issueAttributes = new Hashtable();					
								issueAttributes.Add(typeof(Issue).GetProperty("Project"),						Interface.Instance.CurrentProject);
								issueAttributes.Add(typeof(Issue).GetProperty("IssueLogCurrentUDSO"),			int.MaxValue);
								issueAttributes.Add(typeof(Issue).GetProperty("ResponsibleContact"),			Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact);
												
								CreateCommand createIssueCommand = new CreateCommand(typeof(Issue), issueAttributes);
								return createIssueCommand;
							}
						}
						else
						{
							return ap.Issue;
						}
					}
					else if (xiObjectType == typeof(Bullet))
					{
						PageControlBase pageControl = this.ActivePage();
						Control control;
						if(pageControl != null)
						{
							control = ((ContainerControl)pageControl).ActiveControl;
							if(control is IssueLogGrid)
							{
								// For a bullet, the owning issue is taken from the paste context
								// item, falling back to the grid's active row.
								TalraBex.DataModel.IProjectDataObjectBaseRO activeIssueHeader = pageControl.GetPasteContextItem();
								if (activeIssueHeader != null)
								{
									if (activeIssueHeader is IActionPointRO)
									{
										// The active Issue's ActionPoint
										return ((IActionPointRO)activeIssueHeader).Issue;
									}
									else if (activeIssueHeader is Bullet)
									{
										if (((Bullet)activeIssueHeader).Parent != null)
										{
											// The active Issue
											return ((Bullet)activeIssueHeader).Parent;
										}
										else
										{
											IssueLogGrid grid = control as IssueLogGrid;
											if(grid != null)
											{
												activeIssueHeader = grid.GetActiveRowDataObject();
												if(activeIssueHeader is Issue)
												{
													return activeIssueHeader;
												}
							
												if(activeIssueHeader is ActionPoint)
												{
													return ((IActionPointRO)activeIssueHeader).Issue;
												}
											}
										}
									}
								}
							}
						}
					}
					// If no issue could be determined, the base class handles this context.
					break;

				case ePasteContext.Hidden: // MAKE ACTION POINT
					// Returns false for this context.
					return false;

				case ePasteContext.ResponsibleContact:	// MAKE ISSUE HEADER
					// Issues made from scratch default to the activity group's responsible
					// contact.
					return Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
				case ePasteContext.BulletType:
					PageControlBase pageControlPCB = this.ActivePage();
					Control controlPCB;
					if(pageControlPCB != null)
					{
						controlPCB = ((ContainerControl)pageControlPCB).ActiveControl;
						// Copies built while the issue grid is active become issue bullets;
						// otherwise the base class decides.
						if(controlPCB is IssueLogGrid)
						{
							return eBulletType.eIssue;
						}
					}
					break;
			}
			// default behaviour for unsupported contexts is to let the base class handle it
			return base.PasteContextCallback (xiContext, xiObjectType, xiFirstObjectToPaste);
		}
		#endregion
	}
}
