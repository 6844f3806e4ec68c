using System;
using System.Windows.Forms;

using System.Collections.Generic;
using System.Text;
using System.Collections.Specialized;
using System.Reflection;
using System.ComponentModel;

using TalraBex.DataModel.UIState;
using TalraBex.DataModel;
using TalraBex.Pagination;
using TalraBex.PageControlLib;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.Dialogues.ControlFormat;
using TalraBex.DataModel.Objects;
using TalraBex.ControlLib;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Common;
using static TalraBex.Pagination.ControlItemAssignment;
using TalraBex.DataModel.Filters;
using TalraBex.Commands;
using TalraBex.ConfigLibrary;
using TalraBex.Common.MessageBox;

namespace TalraBex.ViewController
{
	/// <summary>
	/// The controller for the Activity List Over Time View.
	/// </summary>
	public class ActionListOverTimeViewController : ViewControllerBase
	{
		/// <summary>
		/// Creates a new ActionListOverTimeViewController object. This object controls the 
		/// Activity List Over Time view between screens.
		/// </summary>
		public ActionListOverTimeViewController() : base(eViewType.ActionListOverTime) { }

		/// <summary>
		/// Holds the controller only through a weak reference, so ControlState subscriptions do not
		/// keep a controller alive that is otherwise unreferenced.
		/// </summary>
		private class WeakActionListOverTimeViewControllerContainer : WeakReference
		{
			public WeakActionListOverTimeViewControllerContainer(ActionListOverTimeViewController xiTarget) : base(xiTarget) { }

			public void ActionListOverTimeControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
			{
				Trace.Write(eTraceLevel.VERBOSE, "ChartViewControler handling ChartControlStateChanged");
				ActionListOverTimeViewController lTarget = Target as ActionListOverTimeViewController;
				if (lTarget != null)
				{
					lTarget.ActionListOverTimeControlStateChanged(sender, e);
				}
				else
				{
					// Once the controller has been collected, the handler unsubscribes itself from
					// the sender the first time it fires. After that it no longer runs for that
					// state.
					ControlState lSender = sender as ControlState;
					if (lSender != null)
					{
						lSender.ValueChanged -= ActionListOverTimeControlStateChanged;
						Trace.Write(eTraceLevel.INFORMATION, "Unregistered from ChartControlStateChanged.");
					}
				}
			}
		}

		private WeakActionListOverTimeViewControllerContainer mWeakContainer;

		/// <summary>
		/// Gets the control within a view that represents the body control state.
		/// </summary>
		/// <returns>The control that represents the view's body control state.</returns>
		public override ControlState GetBodyControlState()
		{
			Trace.Write(eTraceLevel.VERBOSE, "ActionListOverTimeViewController.GetBodyControlState() called");
			ControlState lReturn = mState.GetControlState(eControlType.ActionListOverTime);
			Trace.Write(eTraceLevel.VERBOSE, "ActionListOverTimeViewController.GetBodyControlState() returned");
			return lReturn;
		}

		/// <summary>
		/// Gets a <see cref="System.String"/> detailing the help file to be displayed for this view.
		/// </summary>
		public override string GetHelpString()
		{
			return NativeFramework.HelpDocument + ".chm::/OverviewOfSelf/OverviewOfPages/ActionListOverTimePage.htm";
		}

		/// <summary>
		/// Changes the dates back or forth by 7 Days signifying a week.
		/// </summary>
		/// <remarks>
		/// The number should signify how many weeks to move.
		/// positive coming forwards. Negative signifies going backwards.
		/// </remarks>
		public override void ChangeWeekRange(int xiWeekOffset)
		{
			base.ChangeWeekRange(xiWeekOffset);
			ActionListOverTimeControlState lSaveState = (State as ActionListOverTimeViewState).GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;
			// All four dates move by 7 days per week of offset, so an offset of -2 moves them back
			// 14 days. The stored dates are set from the constrained start and end, so any
			// difference between the two pairs is dropped.
			ListDictionary lProps = new ListDictionary
			{
				{typeof(ActionListOverTimeControlState).GetProperty("TimescaleStartDate"), lSaveState.TimescaleStartDate.AddDays(7*xiWeekOffset)},
				{typeof(ActionListOverTimeControlState).GetProperty("TimescaleEndDate"), lSaveState.TimescaleEndDate.AddDays(7*xiWeekOffset)},
				{typeof(ActionListOverTimeControlState).GetProperty("TimescaleStartDateStored"), lSaveState.TimescaleStartDate.AddDays(7*xiWeekOffset)},
				{typeof(ActionListOverTimeControlState).GetProperty("TimescaleEndDateStored"), lSaveState.TimescaleEndDate.AddDays(7*xiWeekOffset)}
			};
			// The change goes through the CommandManager as one UpdateCommand, so all four dates
			// change together in a single command.
			UpdateCommand lCommand = new UpdateCommand(lSaveState, lProps);
			CommandManager.Instance.ExecuteCommand(lCommand);
		}

		/// <summary>
		/// Binds the specified page control to the data held in the specified controller. 
		/// The mappings between these are defined by the view controller.
		/// </summary>
		/// <param name="xiPage">The data object to be bound to.</param>
		/// <param name="xiPageNo">The page number of the supplied control.</param>
		protected override void BindDataToPage(PageControlBase xiPage, int xiPageNo)
		{
			if (xiPage is ActionListOverTimePageControl)
			{
				ActionListOverTimeControlState lControlState = mState.GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;

				// The page's position within its row of pages sets its start date. Rows repeat the
				// same weeks, so with WidthInPages 3, pages 1, 4 and 7 all start at
				// TimescaleStartDate. A WidthInPages of zero throws DivideByZeroException.
				int lPageTemp = (xiPageNo - 1) % lControlState.WidthInPages;
				if (lControlState.TimeScaleType == eTimeScaleType.DayView)
				{
					// In day view each page covers four weeks, so the week offset is scaled by 4.
					// The third page in a row then starts 2*4*7 = 56 days after
					// TimescaleStartDate.
					lPageTemp *= 4;
				}
				DateTime lStart = lControlState.TimescaleStartDate.AddDays(lPageTemp * 7);

				((ActionListOverTimePageControl)xiPage).TimescaleStartDate = lStart;
			}
			base.BindDataToPage(xiPage, xiPageNo);
		}

		/// <summary>
		/// The configured <see cref="eTimeScaleType">ActionListOverTime Mode</see>.
		/// </summary>
		public eTimeScaleType GetActionListOverTimeMode()
		{
			ActionListOverTimeControlState lControlState = mState.GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;
			if (lControlState != null)
			{
				return lControlState.TimeScaleType;
			}
			// With no control state, the enum's default value is returned.
			return default(eTimeScaleType);
		}

		/// <summary>
		/// Creates a new instance of a ActionListOverTime Page Control.
		/// </summary>
		/// <param name="xiPage">The page number of the new page.</param>
		/// <returns>The new page control.</returns>
		protected override PageControlBase CreatePageControl(int xiPage)
		{
			ActionListOverTimeControlState lControlState = mState.GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;
			if (lControlState == null)
			{
				throw new InvalidOperationException("ActionListOverTime dates cannot be calculated since the ControlState has not been initialised.");
			}

			// This is the same start-date calculation as in BindDataToPage, and the two must stay
			// in step. Otherwise a new page and a rebound page would show different weeks.
			int lPageTemp = (xiPage - 1) % lControlState.WidthInPages;
			if (lControlState.TimeScaleType == eTimeScaleType.DayView)
			{
				lPageTemp *= 4;
			}
			DateTime lStart = lControlState.TimescaleStartDate.AddDays(lPageTemp * 7);
			// The last argument is true only for the first page of each row of pages, the one
			// where (xiPage - 1) % WidthInPages is 0.
			return new ActionListOverTimePageControl(lStart, mState, (((xiPage - 1) % lControlState.WidthInPages) == 0));
		}

		/// <summary>
		/// Retrieves the data for the specified control state and caches it off for rendering.
		/// The mappings between these are defined by the view controller.
		/// </summary>
		/// <param name="xiControl">The control state to retrieve the data for.</param>
		protected override void RetrieveData(ControlState xiControl)
		{
			Trace.Write(eTraceLevel.VERBOSE, "ActionListOverTimeViewController.RetrieveData(xiControl) called");
			switch (xiControl.ControlType)
			{
				case eControlType.ActionListOverTime: mDataCache[xiControl.ControlType] = Interface.Instance.CurrentProject.Events.Filter(xiControl.Filter); break;
				default: base.RetrieveData(xiControl); break;
			}
			Trace.Write(eTraceLevel.VERBOSE, "ActionListOverTimeViewController.RetrieveData(xiControl) complete");
		}

		/// <summary>
		/// Determines whether there exists an <see cref="IActivityGroupRO">Activity Group</see> or
		/// <see cref="IEventRO">Event</see> that has been marked as hidden, and henceWOULD
		/// be shown in the view as enabled is excluded from view.
		/// </summary>
		/// <returns>True if there exists such an item, false otherwise.</returns>
		public override bool HasHiddenItems()
		{
			// Firstly, we check to see any Activity Group's exist that are hidden.
			GenericPropertyFilter lFilter = new GenericPropertyFilter("ActionListOverTimeHidden", typeof(IActivityGroupRO), true, GenericPropertyFilter.eFilterType.Equals);
			TalraBexCollectionFilter lProdXFilter = new TalraBexCollectionFilter(lFilter);
			// Activity Groups are checked first, so a hidden group returns true without the events
			// being filtered.
			if (Interface.Instance.CurrentProject.ActivityGroups.Filter(lProdXFilter, true).Count > 0)
			{
				return true;
			}

			// Next, we check structural items.
			lFilter = new GenericPropertyFilter("ActionListOverTimeHidden", typeof(IEventRO), true, GenericPropertyFilter.eFilterType.Equals);
			lProdXFilter = new TalraBexCollectionFilter(lFilter);
			if (Interface.Instance.CurrentProject.Events.Filter(lProdXFilter, true).Count > 0)
			{
				return true;
			}

			return false;
		}

		/// <summary>
		/// Gets an instance of a Pagination Helper that can paginate a specific control state.
		/// </summary>
		/// <param name="xiControlState">The control state that needs to be paginated.</param>
		/// <param name="xiView">The view for which pagination is required.</param>
		/// <returns>The granted Pagination Helper.</returns>
		protected override HelperBase GetPaginationHelper(ControlState xiControlState, eViewType xiView)
		{
			HelperBase lReturn = null;
			// Each control state keeps one cached helper, so its handlers are attached only once.
			if (mHelperCache.ContainsKey(xiControlState))
			{
				lReturn = mHelperCache[xiControlState] as HelperBase;
			}
			else
			{
				switch (xiControlState.ControlType)
				{
					case eControlType.ActionListOverTime: lReturn = new ActionListOverTimeHelper(xiControlState, xiView);
						lReturn.RepaginationRequiredHandler = new ControlItemAssignment.RepaginationRequired(ViewRepaginationRequired);
						lReturn.ControlRefreshRequiredHandler += new ControlItemAssignment.ControlRefreshRequired(ControlRefreshRequired);
						mHelperCache.Add(xiControlState, lReturn);
						break;
					default: lReturn = base.GetPaginationHelper(xiControlState, xiView); break;
				}
			}
			return lReturn;
		}

		private void ControlRefreshRequired(object sender, Pagination.ControlItemAssignment.RefreshRequiredEventArgs e)
		{
			// Every page is cast to ActionListOverTimePageControl. A page of any other type throws
			// InvalidCastException.
			foreach (PageControlWrapper lWrapper in mPages)
			{
				if (lWrapper.Page != null)
				{
					((ActionListOverTimePageControl)lWrapper.Page).RefreshControlFromExistingData(eControlType.ActionListOverTime);
				}
			}
		}

		/// <summary>
		/// This method should return the object that understands and can process 
		/// paste requests in the context provided.
		/// For example, when this object is pasted into a another view, we must 
		/// determine where the new objects are to going to be pasted IN TO.
		/// </summary>
		/// <param name="xiContext">The context in which the paste is being performed.</param>
		/// <param name="xiObjectType">The type of object being pasted in.</param>
		/// <returns>Grants an instance of the object to be pasted in to.</returns>
		public override object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
		{
			IProjectDataObjectBaseRO lPasteObject = null;

			switch (xiContext)
			{
				case ePasteContext.ActionListUDSO:
				case ePasteContext.ContactListUDSO:
				case ePasteContext.AGSUDSO:
				case ePasteContext.AGDUDSO:
					// int.MaxValue is returned as the value for these owner contexts. The same
					// value is used in the totals context below when nothing is selected.
					return int.MaxValue;
				case ePasteContext.Hidden:
					return false;
				case ePasteContext.DueDate:
					if ((xiObjectType == typeof(Event)) && !(xiFirstObjectToPaste is ActivityGroup))
					{
						PageControlBase lCurrentPage = ActivePage();
						if (lCurrentPage != null)
						{
							ActionListOverTimeGrid lVerticalControl = lCurrentPage.ActiveControl as ActionListOverTimeGrid;
							if (lVerticalControl != null)
							{
								DateTime lEndDate = lVerticalControl.ActiveDate;
								// A date at or before the global minimum means no usable active
								// date, so no paste location is returned.
								if (lEndDate <= DateFormat.GlobalMinDate)
								{
									return null;
								}

								if (((ActionListOverTimeControlState)lVerticalControl.ControlState).TimeScaleType == eTimeScaleType.DayView)
								{
									// Work days might not agree with the working week so we have to offset from the first working day to the active date
									int iDayOffsetCount = Interface.Instance.CurrentProject.LastWorkingDayInWeek - Interface.Instance.CurrentProject.FirstDayInWorkingWeek;
									if (iDayOffsetCount < 0)
									{
										iDayOffsetCount = iDayOffsetCount + 7;
									}
									lEndDate = lEndDate.AddDays(iDayOffsetCount);
								}

								return lEndDate;
							}
						}
					}
					break;
				case ePasteContext.Parent:
					if (xiObjectType != typeof(Bullet))
					{
						PageControlBase lTempPage = ActivePage();
						if (lTempPage != null)
						{
							lPasteObject = lTempPage.GetPasteContextItem();
						}

						if ((lPasteObject == null) || (lPasteObject is Contact))
						{
							if ((xiObjectType == typeof(ActivityGroup)) || (xiObjectType == typeof(Contact)))
							{
								return Interface.Instance.CurrentProject;
							}

							if (xiObjectType == typeof(Event))
							{
								// With no selection, or with a Contact selected, Events go into
								// the first sub-group of PPActivityGroup. The list must contain at
								// least one entry.
								return Interface.Instance.CurrentProject.PPActivityGroup.SubActivityGroups[0];
							}
						}
						else if (lPasteObject is ActivityGroup)
						{
							if ((xiObjectType == typeof(ActivityGroup)) || (xiObjectType == typeof(Contact)))
							{
								return Interface.Instance.CurrentProject;
							}

							if (xiObjectType == typeof(Event))
							{
								// An Event pasted onto an Activity Group goes into that group's
								// first sub-group, which must exist.
								return ((ActivityGroup)lPasteObject).SubActivityGroups[0];
							}
						}
					}

					return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
				case ePasteContext.ALOTUDSO:
					PageControlBase lTempPage2 = ActivePage();
					if (lTempPage2 != null)
					{
						lPasteObject = lTempPage2.GetPasteContextItem();
					}

					if (lPasteObject == null)
					{
						return int.MaxValue;
					}

					if (lPasteObject is ActivityGroup)
					{
						return ((ActivityGroup)lPasteObject).ActionListOverTimeCurrentUDSO;
					}
					else if (lPasteObject is Contact)
					{
						return ((Contact)lPasteObject).ActionListOverTimeCurrentUDSO;
					}
					else if (lPasteObject is Event)
					{
						// Events take their value from the Activity Group that owns their
						// sub-group.
						return ((Event)lPasteObject).SubActivityGroup.ActivityGroup.ActionListOverTimeCurrentUDSO;
					}
					break;
				case ePasteContext.ResponsibleContact:
					PageControlBase lTempPage3 = ActivePage();
					if (lTempPage3 != null)
					{
						lPasteObject = lTempPage3.GetPasteContextItem();
					}
					if (lPasteObject == null)
					{
						return Interface.Instance.CurrentProject.PPActivityGroup.ResponsibleContact;
					}

					if (lPasteObject is Event)
					{
						return ((Event)lPasteObject).SubActivityGroup.ActivityGroup.ResponsibleContact;
					}
					else if (lPasteObject is Contact)
					{
						return lPasteObject;
					}
					else if (lPasteObject is ActivityGroup)
					{
						return ((ActivityGroup)lPasteObject).ResponsibleContact;
					}

					break;
				default:
					return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
			}

			return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
		}

		/// <summary>
		/// An event that receives the notification that a Project has been changed.
		/// This allows the View to create an Event to filter down to each page control 
		/// which requires refreshing.
		/// </summary>
		/// <param name="sender">The project that was changed.</param>
		/// <param name="e">Describes the specific change that has been made.</param>
		protected override void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
		{
			base.Project_Changed(sender, e);

			// Only these Contact and Activity Group properties cause a repagination. Other
			// property changes on them are ignored here.
			if ((((DataObjectEventArgs)e).OriginatingObject is Contact) && ((e.PropertyName == "IsHidden") || (e.PropertyName == "Colour") || (e.PropertyName == "IsTasksOnly")
			|| (e.PropertyName == "Show")) || ((((DataObjectEventArgs)e).OriginatingObject is ActivityGroup) && ((e.PropertyName == "IsEnabled") || (e.PropertyName == "IsRepresented") || (e.PropertyName == "ResponsibleContact")
				|| (e.PropertyName == "Duration") || (e.PropertyName == "Effort Amendment Acceptance") || (e.PropertyName == "IsHidden") || (e.PropertyName == "Show"))))
			{
				// These changes can alter how items render without altering the data that is
				// compared. Forcing a rebind makes sure the pages are redrawn.
				if ((((DataObjectEventArgs)e).OriginatingObject is ActivityGroup) && ((e.PropertyName == "IsEnabled") || (e.PropertyName == "IsRepresented") || (e.PropertyName == "Effort Amendment Acceptance")) ||
					(((DataObjectEventArgs)e).OriginatingObject is Contact) && (e.PropertyName == "IsTasksOnly"))
				{
					// The state of the Activity Group has changed, thus don't mark the pages as dirty so that rendering is done always.
					foreach (PageControlWrapper lWrapper in mPages)
					{
						if (lWrapper.Page != null)
						{
							lWrapper.Page.RebindIfDataEqual = true;
						}
					}
				}

				Repaginate(false, false);
			}
			else if (((DataObjectEventArgs)e).OriginatingObject is Event)
			{
				if ((e.PropertyName == "Description") || (e.PropertyName == "EventType"))
				{
					foreach (PageControlWrapper lWrapper in mPages)
					{
						if (lWrapper.Page != null)
						{
							lWrapper.Page.RebindIfDataEqual = true;
						}
					}
					Repaginate(false, false);
				}
			}
			else if (((DataObjectEventArgs)e).OriginatingObject is Bullet)
			{
				if ((e.PropertyName == "Text" || (e.PropertyName == "ResponsibleContact")))
				{
					foreach (PageControlWrapper lWrapper in mPages)
					{
						if (lWrapper.Page != null)
						{
							lWrapper.Page.RebindIfDataEqual = true;
						}
					}
					Repaginate(false, false);
				}
			}
			else if (((DataObjectEventArgs)e).OriginatingObject is Project)
			{
				// Colour settings on the project only need a redraw of each page, not a
				// repagination.
				if (e.PropertyName == "UseUniqueStrategicLevelColour" || e.PropertyName == "StrategicLevelColours" || e.PropertyName == "UseLifecyclePhaseColours" || e.PropertyName == "UseWorkPackageColours" || e.PropertyName == "UseMilestoneColours" || e.PropertyName == "UseProjectColour" || e.PropertyName == "UnassignedColours" || e.PropertyName == "LifecyclePhaseColours")
				{
					foreach (PageControlWrapper lWrapper in mPages)
					{
						if (lWrapper.Page != null)
						{
							lWrapper.Page.Refresh();
						}
					}
				}
			}

			// If the responsible Contact or an Activity Group has changed then show the synchronisation reminder message box
			if ((((DataObjectEventArgs)e).OriginatingObject is ActivityGroup) && (e.PropertyName == "ResponsibleContact")
				|| (((DataObjectEventArgs)e).OriginatingObject is Event) && ((e.PropertyName == "EventType") && (e.OldValue == null)))
			{
				if (Active == true)
				{
					// Removing the handler before adding it keeps at most one subscription, so
					// repeated changes give one reminder, not several. This works because delegate
					// removal matches by target and method.
					OnRepaginationOccurred -= new RepaginationOccurred(ShowMessageBox);
					OnRepaginationOccurred += new RepaginationOccurred(ShowMessageBox);
				}
			}
		}

		/// <summary>
		/// This method brings up a dialogue to allow the user to configure the format of this view.
		/// </summary>
		protected override void GenerateStatusDialogueInternal()
		{
			new ActionListOverTimeFormatDialogue();
		}

		/// <summary>
		/// Notification from the controller of a given view that pagination has been changed
		/// and hence the model should update itself.
		/// </summary>
		/// <param name="sender">The object that raised the change.</param>
		/// <param name="e">Describes the change.</param>
		protected override void ViewRepaginationRequired(object sender, RepaginationRequiredEventArgs e)
		{
			if (e.AffectedObject is Event)
			{
				if ((e.Cause == RepaginationRequiredEventArgs.eRepaginationCause.Create) || (e.Cause == RepaginationRequiredEventArgs.eRepaginationCause.Delete))
				{
					// Event_Created is called for created events, but the base handler runs for
					// both creation and deletion.
					if (e.Cause == RepaginationRequiredEventArgs.eRepaginationCause.Create)
						Event_Created(sender, new DataObjectCreatedEventArgs((Event)e.AffectedObject));
					base.ViewRepaginationRequired(sender, e);
				}
				else
				{
					switch (e.UpdatedProperty)
					{
						// Changes to these properties can move an event to a different page, so a
						// full repagination is requested.
						case "ParentActivityGroup":
						case "ParentProject":
						case "EarliesetStart":
						case "ActivityGroupType":
						case "Start":
						case "EventType":
							base.ViewRepaginationRequired(sender, e);
							break;

						// Changes to these properties leave the layout as it is, so only the
						// affected event is refreshed on each page.
						case "Name":
						case "Description":
						case "EffortValue":
						case "EffortUnit":
						case "IsHidden":
						case "IsRepresented":
						case "IsIsolated":
						case "EffortExpended":
							if (mPages != null)
							{
								foreach (PageControlWrapper lWrapper in mPages)
								{
									if (lWrapper.Page != null)
									{
										lWrapper.Page.RefreshControlFromData(eControlType.ActionListOverTime, e.AffectedObject);
									}
								}
							}
							break;
					}
				}
			}
			else if ((e.AffectedObject is Bullet) && (e.UpdatedProperty == "Text") && (((Bullet)e.AffectedObject).Parent is Event))
			{
				foreach (PageControlWrapper lWrapper in mPages)
				{
					if (lWrapper.Page != null)
					{
						lWrapper.Page.RebindIfDataEqual = true;
					}
				}
				base.ViewRepaginationRequired(sender, e);
			}
		}

		private void ShowMessageBox(object xiSender, EventArgs xiArgs)
		{
			// The handler unsubscribes itself, so the reminder appears only after the next
			// repagination and is not repeated.
			OnRepaginationOccurred -= new RepaginationOccurred(ShowMessageBox);

			// The reminder appears only when the view is more than one page high. The user can
			// suppress it under the key MessageBox_SynchronisationReminder.
			if (mViewHeight > 1)
			{
				string lMessageText = StringCache.Instance["$Message_Application_SynchronisationPrompt"];
				string lHeading = StringCache.Instance["$Message_Application_SynchronisationPromptTitle"];
				MessageBoxButtons lMessageBoxButton = MessageBoxButtons.OK;

				// Showing the output
				SuppressibleMessageBox lMessageBox = new SuppressibleMessageBox(lMessageText, lHeading, lMessageBoxButton, new DialogResult[1] { DialogResult.OK }, DialogResult.OK, "MessageBox_SynchronisationReminder");
				lMessageBox.Show();
			}
		}

		private void ActionListOverTimeControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
		{
			// Only real changes cause a repagination. A null OldValue or NewValue is compared safely.
			if (object.Equals(e.OldValue, e.NewValue) == false)
			{
				foreach (PageControlWrapper lWrapper in mPages)
				{
					if ((lWrapper != null) && (lWrapper.Page != null))
					{
						// Pages are marked dirty and rebound even when their data compares equal,
						// because the control state, not the data, changed.
						lWrapper.IsDirty = true;
						lWrapper.Page.RebindIfDataEqual = true;
					}
				}
				Repaginate(false);
			}
		}

		/// <summary>
		/// Registers for notifications from the data model and attaches them
		/// to the individual objects.
		/// </summary>
		protected override void RegisterDataModelHandlers()
		{
			// A new container is created on every registration. Handlers added through an earlier
			// container stay subscribed until that container's target is collected.
			mWeakContainer = new WeakActionListOverTimeViewControllerContainer(this);

			base.RegisterDataModelHandlers();

			ControlState lControlState = mState.GetControlState(eControlType.ActionListOverTime);
			if (lControlState != null)
			{
				lControlState.ValueChanged += mWeakContainer.ActionListOverTimeControlStateChanged;
			}

			// Changes to the Timeline view's control state also trigger repagination here, not just
			// changes to this view's own state.
			ControlState lBodyControlState = ViewControllerManager.Instance.GetViewController(eViewType.Timeline).GetBodyControlState();
			if (lBodyControlState != null)
			{
				lBodyControlState.ValueChanged += mWeakContainer.ActionListOverTimeControlStateChanged;
			}
		}

		/// <summary>
		/// Applies the User Defined State Object to data.
		/// </summary>
		public override void ApplyUDSO()
		{
			base.ApplyUDSO();
		}

		/// <summary>
		/// Saves the current UDSO.
		/// </summary>
		public override void SaveUDSO()
		{
			base.SaveUDSO();
		}

		/// <summary>
		/// This method finds the specific data object in the current view that exists in DOWN / UP the tree-view 
		/// from the data object provided.
		/// </summary>
		/// <param name="xiStartItem">The data object that will search beyond for a data object in view.</param>
		/// <param name="xiSearchUp">If true, it searches up the tree-view, otherwise it searches DOWN the tree-view.</param>
		public override IProjectDataObjectBaseRO GetNextItem(IProjectDataObjectBaseRO xiStartItem, bool xiSearchUp)
		{
			// Only Bullets are looked up through the base class. Every other item is returned as
			// it is.
			if (xiStartItem is Bullet)
			{
				return base.GetNextItem(xiStartItem, xiSearchUp);
			}
			else
			{
				return xiStartItem;
			}
		}

		#region Event Handlers

		private void Event_Created(object xiSender, DataObjectCreatedEventArgs xiArgs) { }
		#endregion

		#region Properties

		/// <summary>
		/// Gets the title format for the current service.
		/// </summary>
		public override string ViewTitleFormat
		{
			get
			{
				string lResult = StringCache.Instance.GetString("$View_Title[ViewName='$Navigation_Schedule_Title'][ViewExpression='{0}'][ViewSortOrder='{1}']");
				return lResult;
			}
		}

		/// <summary>
		/// Gets the view title for the current service.
		/// </summary>
		public override string ViewTitle
		{
			get
			{
				string lResult = StringCache.Instance.GetString("$Navigation_Schedule_Title");
				return lResult;
			}
		}

		/// <summary>
		/// Gets the string representation of the view's sort by.
		/// </summary>
		public override string ViewTitleSortBy
		{
			get
			{
				string lResult = "";
				ActionListOverTimeControlState lControlState = mState.GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;
				if (lControlState != null)
				{
					// The result is a title fragment: a string key, then a localised scale name,
					// then a closing "']". An unknown TimeScaleType adds no scale name.
					lResult += "$View_Title_Filter_Sortby_TimeScale";
					switch (lControlState.TimeScaleType)
					{
						case eTimeScaleType.DayView: lResult += StringCache.Instance.GetString("$View_Title_Filter_Sortby_TimeScale_Day"); break;
						case eTimeScaleType.FineView: lResult += StringCache.Instance.GetString("$View_Title_Filter_Sortby_TimeScale_Fine"); break;
						case eTimeScaleType.CoarseView: lResult += StringCache.Instance.GetString("$View_Title_Filter_Sortby_TimeScale_Coarse"); break;
					}
					lResult += "']";
				}
				return lResult;
			}
		}
		#endregion

		/// <summary>
		/// Method that converts from an ALOT page number to algorithmic page number.
		/// </summary>
		public int ConvertALOTPageNumber(int xiPageNumber)
		{
			// Maps a page number that runs across rows into one that runs down columns. With
			// ViewWidth 3 and ViewHeight 2, page 4 gives lX = 1 and lTemp = 3, so the row is 1 and
			// the result is 1 + 2*1 = 3. ViewWidth must not be zero, or the modulo and division
			// throw.
			int lX = xiPageNumber % this.ViewWidth;
			int lTemp = xiPageNumber - lX;
			int lResult = lTemp / this.ViewWidth;
			lResult = lResult + (this.ViewHeight * lX);
			return lResult;
		}
	}
}
