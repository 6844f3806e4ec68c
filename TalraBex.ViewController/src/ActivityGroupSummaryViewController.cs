using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.ControlLib.Grid;
using TalraBex.DataModel;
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
using TalraBex.Utils.Trace;
using UIState = TalraBex.DataModel.UIState;

namespace TalraBex.ViewController
{
	/// <summary>
	/// Summary description for ActivityGroupSummaryViewController.
	/// </summary>
	public class ActivityGroupSummaryViewController : ViewControllerBase
	{
		#region Variables...

		protected WeakActivityGroupSummaryContainer mWeakContainer;

		#endregion

		#region Constructor...

		/// <summary>
		/// Initialises a new instance of the <see cref="ActivityGroupSummaryViewController"/> class.
		/// </summary>
		public ActivityGroupSummaryViewController()
			: base(UIState.eViewType.ActivityGroupSummary)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(401));

			Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(402));
		}

		#endregion

		#region Public Methods...

		public override string  GetHelpString()
		{
			return _garrovel_EncryptedStringManager.GetString(403);
		}

		/// <summary>
		/// Activities the group summary control state changed.
		/// </summary>
		/// <param name="xiSender">The i sender.</param>
		/// <param name="xiArgs">The i args.</param>
		protected void ActivityGroupSummaryControlStateChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(404));

			// Every page is marked dirty and allowed to rebind even when its data compares equal,
			// so a control state change is shown even though the underlying objects did not
			// change.
			foreach (PageControlWrapper wrapper in mPages)
			{
				wrapper.IsDirty = true;
				if (wrapper.Page != null)
				{
					wrapper.Page.RebindIfDataEqual = true;
				}
			}
			// The repagination only runs after every page wrapper has been marked.
			Repaginate(false);
			Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(404));
		}

		#endregion

		#region Protected Methods...

		/// <summary>
		/// Creates the page control.
		/// </summary>
		/// <param name="xiPage">The page.</param>
		/// <returns></returns>
		protected override PageControlBase CreatePageControl(int xiPage)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(405));
			ActivityGroupSummaryPageControl initial = new ActivityGroupSummaryPageControl(this.mState);
			ActivityGroup.OnObjectCreated -= new DataObjectBase.ObjectCreatedEventHandler(mWeakContainer.ObjectCreated);
			ActivityGroup.OnObjectCreated += new DataObjectBase.ObjectCreatedEventHandler(mWeakContainer.ObjectCreated);
			Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(406));
			return initial;
		}

		private void ObjectCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
		{
			// Focus is only cleared on the pages of the active view when a new activity group is
			// created.
			if (this.Active)
			{
				foreach (ActivityGroupSummaryPageControl page in this.Pages)
				{
					page.ClearFocus();
				}
			}
		}

		/// <summary>
		/// Retrieves the data.
		/// </summary>
		/// <param name="xiControl">The i control.</param>
		protected override void RetrieveData(ControlState xiControl)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(407));

			IActivityGroupCollectionRO activityGroups;

			// According to the control type, retrieve the appropriate data and add it to the local data 'cache'...
			switch (xiControl.ControlType)
			{
				case UIState.eControlType.ActivityGroupSummaryGrid:
					activityGroups = Interface.Instance.CurrentProject.ActivityGroups;

					// Sort the data objects before adding them to the cache...
					if (xiControl.SortOrder != null)
					{
						foreach (TalraBexCollectionComparer sortComparer in xiControl.SortOrder)
						{
							activityGroups = activityGroups.Sort(sortComparer);
						}
					}

					// The cache entry for this control type is replaced on each retrieve, so it
					// always holds the latest sorted collection.
					if (mDataCache.ContainsKey(xiControl.ControlType))
					{
						mDataCache[xiControl.ControlType] = activityGroups;
					}
					else
					{
						mDataCache.Add(xiControl.ControlType, activityGroups);
					}

					break;

				default:
					base.RetrieveData(xiControl);
					break;
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(408));
		}

		/// <summary>
		/// Returns true if this view has hidden items
		/// </summary>
		/// <returns></returns>
		public override bool HasHiddenItems()
		{
			// Do the filtering and see if anything comes back...
			GenericPropertyFilter filter = new GenericPropertyFilter(_garrovel_EncryptedStringManager.GetString(409), typeof(IActivityGroupRO), true, GenericPropertyFilter.eFilterType.Equals);
			TalraBexCollectionFilter itemFilter = new TalraBexCollectionFilter(filter);
			// The view has hidden items whenever at least one group passes the filter.
			IActivityGroupCollectionRO gridItems = Interface.Instance.CurrentProject.ActivityGroups.Filter(itemFilter, true);

			// We have hidden items if we have any...
			if (gridItems.Count > 0)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Fixes the current user defined sort order against each activity group before display.
		/// </summary>
		public override void BeforeDisplay()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(410));

			// Go through data objects and set changed sort order to accommodate changes...
			GridControlState myGridState = GetBodyControlState() as GridControlState;
			if (myGridState != null)
			{
				// Record sort order against activity groups for cunning changes...
				ArrayList fixedActivityGroups = new ArrayList(Interface.Instance.CurrentProject.ActivityGroups);
				ArrayList commandsForFixedActivityGroups = new ArrayList();
				foreach (ActivityGroup activityGroup in fixedActivityGroups)
				{
					ListDictionary fixedValues = new ListDictionary();
					// Each group's current sort value is read through the NoUpdate accessor and
					// written back through a command, so the value is fixed on the object itself
					// before the grid's changed sort order is reset below.
					fixedValues.Add(typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(411)), activityGroup.ActivityGroupSummaryCurrentUDSONoUpdate);
					commandsForFixedActivityGroups.Add(new UpdateCommand(activityGroup, fixedValues, eUndoBehaviour.Required));
				}

				// Execute the 'fixing' commands...
				foreach (UpdateCommand updateCommand in commandsForFixedActivityGroups)
				{
					CommandManager.Instance.ExecuteCommand(updateCommand);
				}
			}

			// Reset the changed sort order...
			if (myGridState != null)
			{
				myGridState.ResetCurrentUserDefinedSortOrder();
			}

			Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(412));
		}

		/// <summary>
		/// Gets the pagination helper.
		/// </summary>
		/// <param name="xiControlState">State of the ixi control.</param>
		/// <param name="xiView">The i view.</param>
		/// <returns></returns>
		protected override HelperBase GetPaginationHelper(ControlState xiControlState, UIState.eViewType xiView)
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(413));
			HelperBase helper = null;

			if (mHelperCache.ContainsKey(xiControlState))
			{
				// Take the existing instance if one exists, otherwise create new and add to cache...
				helper = mHelperCache[xiControlState] as HelperBase;
			}
			else
			{
				// Grids are slightly different because their summary nodes are built from their child
				// items, including the 'Add New' item. Therefore we can't use the standard helper classes.
				switch (xiControlState.ControlType)
				{
					case UIState.eControlType.ActivityGroupSummaryGrid:
						helper = new GridHelper(xiControlState, xiView);

						// We also need to capture repagination requests from the helper itself, as
						// it is this class that will be generating them...
						helper.RepaginationRequiredHandler += new ControlItemAssignment.RepaginationRequired(ViewRepaginationRequired);

						mHelperCache[xiControlState] = helper;
						break;

					default:
						helper = base.GetPaginationHelper(xiControlState, xiView);
						break;
				}
			}
			Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(414));

			return helper;
		}

		/// <summary>
		/// Gets the state of the body control.
		/// </summary>
		/// <value>The state of the body control.</value>
		public override UIState.ControlState GetBodyControlState()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(415));
			Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(416));
			return mState.GetControlState(UIState.eControlType.ActivityGroupSummaryGrid);
		}

		/// <summary>
		/// Registers the data model handlers.
		/// </summary>
		protected override void RegisterDataModelHandlers()
		{
			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(417));

			base.RegisterDataModelHandlers();
			mWeakContainer = new WeakActivityGroupSummaryContainer(this);

			// Attach to member ContextControlWrapper's value changed...
			ControlState viewControl = mState.GetControlState(UIState.eControlType.ActivityGroupSummaryGrid);
			// The handler goes through the weak container, so the control state does not hold this
			// controller alive through its event.
			viewControl.ValueChanged += new ControlStateBase.ValueChangedEventHandler(mWeakContainer.ActivityGroupSummaryControlStateChanged);

			Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(417));
		}

		/// <summary>
		/// Handler for when the page needs the pagination re-doing.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="TalraBex.Pagination.ControlItemAssignment.RepaginationRequiredEventArgs"/> instance containing the event data.</param>
		protected override void ViewRepaginationRequired(object sender, ControlItemAssignment.RepaginationRequiredEventArgs e)
		{
			// Check reason for repagination...
			switch (e.Cause)
			{
				case ControlItemAssignment.RepaginationRequiredEventArgs.eRepaginationCause.Update:
					if (e.AffectedObject is Bullet)
					{
						string updatedProperty = e.UpdatedProperty;
						// These bullet properties change the layout, so the whole view is
						// repaginated. Any other bullet change only refreshes the parent group's
						// rows.
						if (updatedProperty == _garrovel_EncryptedStringManager.GetString(231) ||
							updatedProperty == _garrovel_EncryptedStringManager.GetString(232) ||
							updatedProperty == _garrovel_EncryptedStringManager.GetString(233) ||
							updatedProperty == _garrovel_EncryptedStringManager.GetString(142) ||
							updatedProperty == _garrovel_EncryptedStringManager.GetString(160))
						{
							base.ViewRepaginationRequired(sender, e);
							return;
						}

						if (mPages != null)
						{
							foreach (PageControlWrapper wrapper in mPages)
							{
								if(wrapper.Page != null)
								    wrapper.Page.RefreshControlFromData(UIState.eControlType.ActivityGroupSummaryGrid, (DataObjectBase)((Bullet)e.AffectedObject).Parent);
							}
						}
					}
					else if (e.AffectedObject is ActivityGroup)
					{
						GridControlState gridState = mState.GetControlState(UIState.eControlType.ActivityGroupSummaryGrid) as GridControlState;
						if (gridState != null)
						{
							// Check if we are removing a column sort order that needs updating...
							GridControlState.eColumnName affectedColumn = 0;
							bool repageRequired = false;
							bool refreshRequired = false;
							string updatedProperty = e.UpdatedProperty;
							if (updatedProperty == _garrovel_EncryptedStringManager.GetString(160) ||
								updatedProperty == _garrovel_EncryptedStringManager.GetString(247))
							{
								repageRequired = true;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(418))
							{
								refreshRequired = true;
								affectedColumn = GridControlState.eColumnName.AG_Title;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(409))
							{
								repageRequired = true;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(153))
							{
								repageRequired = true;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(79))
							{
								refreshRequired = true;
								affectedColumn = GridControlState.eColumnName.Contact;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(156))
							{
								refreshRequired = true;
								affectedColumn = GridControlState.eColumnName.Consequences;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(392))
							{
								refreshRequired = true;
								affectedColumn = GridControlState.eColumnName.ConsequencesCategory;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(96))
							{
								refreshRequired = true;
								affectedColumn = GridControlState.eColumnName.ConsequencesProbability;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(97))
							{
								refreshRequired = true;
								affectedColumn = GridControlState.eColumnName.ConsequencesSeverity;
							}
							else if (updatedProperty == _garrovel_EncryptedStringManager.GetString(249))
							{
								refreshRequired = true;
								affectedColumn = GridControlState.eColumnName.AG_SummaryCurrentUDSO;
							}

							// A property that would normally only need a refresh is promoted to a
							// full repage when its column takes part in the active sort, because
							// the row order may have changed.
							foreach (GridControlState.ColumnSort columnSort in gridState.ColumnSortOrder)
							{
								if (columnSort.Name == affectedColumn)
								{
									repageRequired = true;
									break;
								}
							}

							if (repageRequired)
							{
								// Attempt to repaginate ourselves...
								base.ViewRepaginationRequired(sender, e);
								return;
							}
							else
							{
								// If we need a refresh, do that...
								if (refreshRequired && mPages != null)
								{
									foreach (ViewControllerBase.PageControlWrapper wrapper in mPages)
									{
									    if(wrapper.Page != null)
									        wrapper.Page.RefreshControlFromData(UIState.eControlType.ActivityGroupSummaryGrid, e.AffectedObject);
									}
								}
							}
						}
						else
						{
							// We don't have a visible state, therefore should be totally repaginated...
							base.ViewRepaginationRequired(sender, e);
							return;
						}
					}
					break;

				default:
					// Default to standard repagination behaviour...
					base.ViewRepaginationRequired(sender, e);
					break;
			}
		}

		/// <summary>
		/// Handles the when the project changes.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="TalraBex.DataModel.DataObjectUpdatedEventArgs"/> instance containing the event data.</param>
		protected override void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
		{
			base.Project_Changed(sender, e);

			// Check for repagination...
			if (e.OriginatingObject is ActivityGroup && e.PropertyName == _garrovel_EncryptedStringManager.GetString(409))
			{
				// Activity groups have changed...
				Repaginate(false, false);
			}
			else if (e.OriginatingObject is ActivityGroup && e.PropertyName == _garrovel_EncryptedStringManager.GetString(337))
			{
				Repaginate(false, false);
			}
			else if (e.OriginatingObject is Bullet && ((Bullet)e.OriginatingObject).Parent is ActivityGroup)
			{
				if (e.PropertyName == _garrovel_EncryptedStringManager.GetString(231) ||
					e.PropertyName == _garrovel_EncryptedStringManager.GetString(233) ||
					e.PropertyName == _garrovel_EncryptedStringManager.GetString(142) ||
					e.PropertyName == _garrovel_EncryptedStringManager.GetString(160))
				{
					Repaginate(false, false);
				}
			}
		}

		/// <summary>
		/// Generates the status dialogue internal.
		/// </summary>
		protected override void GenerateStatusDialogueInternal()
		{
			// Display specific grid dialogue...
			new GridControlFormatDialogue(UIState.eControlType.ActivityGroupSummaryGrid);
		}

		/// <summary>
		/// Applies the UDSO.
		/// </summary>
		public override void ApplyUDSO()
		{
			// Apply user defined sort order...
			UpdateCommand[] cmds = new UpdateCommand[Interface.Instance.CurrentProject.ActivityGroups.Count + 1];

			// Update grid state to sort order...
			Hashtable gridStateData = new Hashtable();
			PropertyInfo gridColumnSortProperty = typeof(GridControlState).GetProperty(_garrovel_EncryptedStringManager.GetString(250));
			GridControlState.ColumnSort columnSort = new GridControlState.ColumnSort(GridControlState.eColumnName.AG_Title, GridControlState.eSortOrder.Ascending);
			gridStateData.Add(gridColumnSortProperty, new GridControlState.ColumnSort[] { columnSort });

			GridControlState gridState = mState.GetControlState(UIState.eControlType.ActivityGroupSummaryGrid) as GridControlState;
			if (gridState != null)
			{
				// Save off sort order...
				TalraBexCollectionComparer [] sortOrder = gridState.ChangeControlSortOrder(gridState.ControlType, typeof(ActivityGroup), new PropertyInfo [] { typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(418)) }, true);
				gridStateData.Add(typeof(GridControlState).GetProperty(_garrovel_EncryptedStringManager.GetString(142)), sortOrder);

				// Save to array...
				cmds.SetValue(new UpdateCommand(gridState, gridStateData), 0);

				// Work out master sort order for use globally...
				IComparer activityGroupComparer = new GenericPropertyComparer(typeof(ActivityGroup), new PropertyInfo [] { typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(419)),  typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(418)) }, true, true);
				IActivityGroupCollectionRO activityGroups = Interface.Instance.CurrentProject.ActivityGroups.Sort(new TalraBexCollectionComparer(eRelationship.None, activityGroupComparer, null));

				// Update all activity groups with sort order based on user defined order...
				int updateCount = 0;
				foreach (IActivityGroupRO activityGroup in activityGroups)
				{
					Hashtable data = new Hashtable();
					data.Add(typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(411)), updateCount);
					// Slot 0 holds the grid state command, so each group's command goes at the
					// pre-incremented index: the first group gets sort value 0 at slot 1, the
					// second gets 1 at slot 2, and so on. With three groups the array has four
					// slots, indices 0 to 3.
					cmds.SetValue(GetChangeCommand((DataObjectBase)activityGroup, data), ++updateCount);
				}

				// Wrap the commands up in a command group ready for processing...
				CommandGroup cmdGroup = new CommandGroup(cmds);
				CommandManager.Instance.ExecuteCommand(cmdGroup);
			}
		}

		/// <summary>
		/// Saves the UDSO.
		/// </summary>
		public override void SaveUDSO()
		{
			// Apply user defined sort order...
			UpdateCommand[] cmds = new UpdateCommand[Interface.Instance.CurrentProject.ActivityGroups.Count];

			// Save off UDSOs for each item...
			int updateCount = 0;
			foreach (IActivityGroupRO activityGroup in Interface.Instance.CurrentProject.ActivityGroups)
			{
				Hashtable changeData = new Hashtable();
				// Copies each group's current user defined sort value into the saved property, so
				// later sorts on the saved value reproduce the order the user arranged.
				changeData.Add(typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(419)), activityGroup.ActivityGroupSummaryCurrentUDSO);
				cmds.SetValue(GetChangeCommand((DataObjectBase)activityGroup, changeData), updateCount++);
			}

			// Wrap the commands up in a command group ready for processing...
			CommandGroup cmdGroup = new CommandGroup(cmds);
			CommandManager.Instance.ExecuteCommand(cmdGroup);

			// Hide all UDSO-related controls...
			foreach (ActivityGroupSummaryPageControl pageControl in this.Pages)
			{
				pageControl.HideUDSOControls();
			}
		}


		public override IProjectDataObjectBaseRO GetNextItem(IProjectDataObjectBaseRO xiStartItem, bool xiSearchUp)
		{
			if (xiStartItem is Bullet)
			{
				// The active page is loaded first, so the base search has bullet rows to walk. Any
				// start item other than a bullet or an activity group throws.
				ActivePage();		// Ensure page is loaded...
				return base.GetNextItem(xiStartItem, xiSearchUp);
			}
			else if (xiStartItem is ActivityGroup)
			{
				return base.GetNextItem(xiStartItem, xiSearchUp);
			}
			else
			{
				throw new InvalidParameterException(eExceptionSeverity.Fatal, _garrovel_EncryptedStringManager.GetString(420) + xiStartItem.GetType().Name + _garrovel_EncryptedStringManager.GetString(254));
			}
		}
		
		/// <summary>
		/// Supplies context information for a paste operation.
		/// </summary>
		/// <param name="xiContext"></param>
		/// <param name="xiObjectType"></param>
		/// <param name="xiFirstObjectToPaste"></param>
		/// <returns></returns>
		public override object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
		{
			PageControlBase currentPage;
			
			switch (xiContext)
			{
					// Contexts that don't require actions...
				case ePasteContext.ALOTUDSO:
				case ePasteContext.ActionListUDSO:
				case ePasteContext.AGDUDSO:
				case ePasteContext.ContactListUDSO:
				case ePasteContext.IssueLogUDSO:
					// Returning Int32.MaxValue places the pasted item at the end of the current
					// level.
					return Int32.MaxValue;		// Ensure at this level by returning a big number...

					// Contexts that require callback...
				case ePasteContext.AGSUDSO:
					IActivityGroupRO activityGroup = ActivePage().GetPasteContextItem() as IActivityGroupRO;
					if (activityGroup == null)
					{
						return Int32.MaxValue;		// Ensure at this level by returning a big number...
					}
					else
					{
						// The pasted item takes the current user defined sort value of the group
						// under the paste point.
						return activityGroup.ActivityGroupSummaryCurrentUDSO;
					}


				case ePasteContext.Parent:
					if (xiObjectType == typeof(ActivityGroup))
					{
						return Interface.Instance.CurrentProject as IProjectRO;
					}
					else if  (xiObjectType == typeof(Bullet))
					{
						currentPage = ActivePage();
						if (currentPage != null)
						{
							// Get paste context item...
							IBulletRO currentLocation = currentPage.GetPasteContextItem() as IBulletRO;
							// When the paste target is a bullet that has a parent, the paste goes
							// into that parent. Otherwise the grid's active row object is used.
							if (currentLocation != null && currentLocation.Parent != null)
							{
								return currentLocation.Parent;
							}

							// See if it is a grid, and we can get the correct information from there...
							if (currentPage.ActiveControl is ActivityGroupSummaryGrid)
							{
								return ((ActivityGroupSummaryGrid)currentPage.ActiveControl).GetActiveRowDataObject();
							}
						}
						// Null is returned when no page is active or no parent can be found for
						// the paste.
						return null;
					}
					// For any other object type, control falls through to the base handling.
					break;

				case ePasteContext.BulletType:
				case ePasteContext.BulletSortOrder:
					// Check for valid data object...
					if (!(xiFirstObjectToPaste is IActivityGroupRO))
					{
						currentPage = ActivePage();
						if (currentPage != null)
						{
							if (currentPage.ActiveControl is ActivityGroupSummaryGrid)
							{
								ActivityGroupSummaryGrid grid = currentPage.ActiveControl as ActivityGroupSummaryGrid;
								if (xiContext == ePasteContext.BulletType)
								{
									eBulletType bulletType = grid.ActiveBulletType;
									if (bulletType == eBulletType.None)
									{
										// Null stands for no specific bullet type, so the type
										// falls back to the target's.
										return null;		// Will cause it to default to target...
									}
									return bulletType;
								}
								else
								{
									IBulletRO contextItem = currentPage.GetPasteContextItem() as IBulletRO;
									if (contextItem != null)
									{
										return contextItem.SortOrder;
									}
									// With no bullet at the paste point, the item goes at the end.
									return Int32.MaxValue;		// Ensure at this level by returning a big number...
								}
							}
						}
					}
					else
					{
						return null;		// Always paste it in with activity group...
					}
					break;

				case ePasteContext.Hidden:
					return false;			// We don't want to filter pasted activity groups by service provider...

				case ePasteContext.ResponsibleContact:
					return Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
			}
			return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
		}

		#endregion

		#region Public Properties...

		/// <summary>
		/// Gets the view title format.
		/// </summary>
		/// <value>The view title format.</value>
		public override string ViewTitleFormat
		{
			get
			{
				return StringCache.Instance.GetString(_garrovel_EncryptedStringManager.GetString(421));
			}
		}

		/// <summary>
		/// Gets the view title.
		/// </summary>
		/// <value>The view title.</value>
		public override string ViewTitle
		{
			get
			{
				return StringCache.Instance.GetString(_garrovel_EncryptedStringManager.GetString(422));
			}
		}

		/// <summary>
		/// Gets the view title sort by.
		/// </summary>
		/// <value>The view title sort by.</value>
		public override string ViewTitleSortBy
		{
			get
			{
				GridControlState state = mState.GetControlState(UIState.eControlType.ActivityGroupSummaryGrid) as GridControlState;
				string viewSortBy = _garrovel_EncryptedStringManager.GetString(336);

				// With no column sort, the default text is used. A sort whose first column is the
				// title shows just the column title. Any other first column gets a prefix string
				// added before its title.
				if (state != null && state.ColumnSortOrder.Length > 0)
				{
					if (state.ColumnSortOrder[0].Name == GridControlState.eColumnName.AG_Title)
					{
						viewSortBy = GridControlState.ColumnTitle(state.ColumnSortOrder[0].Name);
					}
					else
					{
						viewSortBy = StringCache.Instance[_garrovel_EncryptedStringManager.GetString(260)] + GridControlState.ColumnTitle(state.ColumnSortOrder[0].Name);
					}
				}
				return viewSortBy;
			}
		}

		#endregion

		/// <summary>
		/// Summary description for WeakActivityGroupSummaryContainer.
		/// </summary>
		public class WeakActivityGroupSummaryContainer : WeakReference
		{
			/// <summary>
			/// Initialises a new instance of the <see cref="WeakActivityGroupSummaryContainer"/> class.
			/// </summary>
			/// <param name="xiTarget">The i target.</param>
			public WeakActivityGroupSummaryContainer(ViewControllerBase xiTarget)
				: base(xiTarget)
			{
				Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(397));

				Trace.Write(eTraceLevel.METHOD_EXIT, _garrovel_EncryptedStringManager.GetString(398));
			}

			public void ObjectCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
			{
				ActivityGroupSummaryViewController theActivityGroupSummaryViewController = Target as ActivityGroupSummaryViewController;
				if (theActivityGroupSummaryViewController != null)
				{
					theActivityGroupSummaryViewController.ObjectCreated(xiSender, xiArgs);
				}
				else
				{
					ActivityGroup.OnObjectCreated -= new DataObjectBase.ObjectCreatedEventHandler(this.ObjectCreated);
				}
			}

			/// <summary>
			/// Activities the group summary control state changed.
			/// </summary>
			/// <param name="sender">The sender.</param>
			/// <param name="e">The <see cref="TalraBex.DataModel.UIState.ControlStateUpdatedInDataModelArgs"/> instance containing the event data.</param>
			public void ActivityGroupSummaryControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
			{
				Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(399));

				// Target becomes null once the controller has been collected, or it is not this
				// type. In that case the handler unsubscribes itself from the sender, so later
				// events stop arriving.
				ActivityGroupSummaryViewController theActivityGroupSummaryViewController = Target as ActivityGroupSummaryViewController;
				if (theActivityGroupSummaryViewController != null)
				{
					theActivityGroupSummaryViewController.ActivityGroupSummaryControlStateChanged(sender, e);
				}
				else
				{
					// Perpetrator is no longer around - remove the handler...
					ControlState myControlState = sender as ControlState;
					if (myControlState != null)
					{
						// Removing works with a new delegate because delegate equality compares
						// target and method, and here both are this container's own method.
						myControlState.ValueChanged -= new ControlStateBase.ValueChangedEventHandler(this.ActivityGroupSummaryControlStateChanged);
					}
				}
				Trace.Write(eTraceLevel.METHOD_ENTRY, _garrovel_EncryptedStringManager.GetString(400));
			}
		}
	}
}
