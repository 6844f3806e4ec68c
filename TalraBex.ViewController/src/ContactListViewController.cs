/*
 * Drives the contact grid view: it builds a filtered, sorted contact collection for the grid
 * control state, caches pagination helpers, and repaginates or refreshes pages when the control
 * state or a shown contact property changes. Subscriptions to the static contact-creation event
 * and to the grid state's ValueChanged event go through the nested WeakReference container. That
 * lets the controller be collected; the container removes its own handler the next time it fires
 * and finds its target gone. The UDSO methods work as a group: BeforeDisplay copies each contact's
 * ContactListCurrentUDSONoUpdate into ContactListCurrentUDSO, ApplyUDSO renumbers contacts and
 * sorts the grid by that value, and SaveUDSO commits the values and hides the UDSO columns.
 */
using System;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing.Printing;
using System.Reflection;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.ControlLib.Header;
using TalraBex.PageControlLib;
using TalraBex.Utils.Trace;
using TalraBex.Commands;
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
using TalraBex.Pagination;
using static TalraBex.Pagination.ControlItemAssignment;
using UIState = TalraBex.DataModel.UIState;

namespace TalraBex.ViewController
{
	/// <summary>
	/// View controller for the contact list.
	/// </summary>
	public class ContactListViewController : ViewControllerBase
	{
		/// <summary>
		/// Holds the container created in RegisterDataModelHandlers, so the ValueChanged handler
		/// lives as long as the controller; the control state only references the container, never
		/// the controller itself.
		/// </summary>
		private WeakContactListViewControllerContainer mWeakContainer;
		
		public ContactListViewController() : base(UIState.eViewType.Contacts)
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ContactListViewController() - entered");
			// The static event keeps a strong reference to the container, not to this controller;
			// once the controller is collected, the container unsubscribes itself on the next
			// contact creation.
			Contact.OnObjectCreated += new DataObjectBase.ObjectCreatedEventHandler(new WeakContactListViewControllerContainer(this).OnContactCreated);
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ContactListViewController() - exited");
		}

		//If any contact is created, get rid of all focus and selections in this contact list
		private void OnContactCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
		{
			// Only the active view reacts; each page is cast to ContactListPageControl, so a page
			// of any other type would throw InvalidCastException here.
			if(Active)
				foreach(PageControlBase pcb in Pages)
				{
					ContactListPageControl cpc = (ContactListPageControl)pcb;
					cpc.ClearFocus();
				}
		}

		/// <summary>
		/// This method creates a new PageControlBase derived object of the type
		/// appropriate for this view controller.
		/// </summary>
		protected override PageControlBase CreatePageControl(int xiPage)
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::CreatePageControl() - Entered");
			// Every page gets the shared mState, so all pages read and change the same control
			// state; the page number is not used.
			ContactListPageControl cpc = new ContactListPageControl(mState);
			Trace.Write(eTraceLevel.Low, "ContactListViewController::CreatePageControl() - Exited");
			return cpc;
		}
		
		public override string GetHelpString()
		{
			return "<html><body><h1>Contacts</h1>This screen contains a list of all contacts in your project.<UL><LI><A HREF='vcontacteditor.html'>Contact detail</A>.</UL></body></html>";
		}
		
		/// <summary>
		/// Reached through the weak container whenever the grid control state raises ValueChanged;
		/// every page is marked dirty before the single repagination so none keeps stale layout.
		/// </summary>
		private void ContactListControlStateChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ContactListControlStateChanged() - Entered");
			
			// re-paginate
			foreach(PageControlWrapper temp in mPages)
			{
				temp.IsDirty = true;
				
				// Pages not yet created (Page is null) are only marked dirty; they are built fresh
				// later anyway.
				if(temp.Page != null)
					temp.Page.RebindIfDataEqual = true; //force it to rebind everything even if it's the same data just reordered with new headers
			}

			Repaginate(false);
			
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ContactListControlStateChanged() - Exited");
		}
		
		protected override void RetrieveData(ControlState xiControlState)
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::RetrieveData() - Entered");

			//create a new contact collection for the filter and sort in the ui state
			if(xiControlState.ControlType == UIState.eControlType.GridControl)
			{
				// Filters first, then applies each comparer in SortOrder in sequence, each Sort
				// producing a new collection that the next comparer works on.
				IContactCollectionRO data = Interface.Instance.CurrentProject.Contacts.Filter(xiControlState.Filter);

				if(xiControlState.SortOrder != null)
					foreach(TalraBexCollectionComparer pcc in xiControlState.SortOrder)
						data = data.Sort(pcc);

				// The cache holds one collection per control type; a later retrieval for the same
				// type replaces the earlier one.
				if(mDataCache.ContainsKey(xiControlState.ControlType))
					mDataCache[xiControlState.ControlType] = data;
				else
					mDataCache.Add(xiControlState.ControlType, data);
			}
			else //use default
				base.RetrieveData(xiControlState);
			
			Trace.Write(eTraceLevel.Low, "ContactListViewController::RetrieveData() - Exited");
		}

		public override bool HasHiddenItems()
		{
			
			// Matches contacts whose ContactListHidden property equals true; the method returns
			// true as soon as at least one such contact exists.
			GenericPropertyFilter isHidden = new GenericPropertyFilter("ContactListHidden", typeof(IContactRO), true, GenericPropertyFilter.eFilterType.Equals);
			TalraBexCollectionFilter filter = new TalraBexCollectionFilter(isHidden);

			if(Interface.Instance.CurrentProject.Contacts.Filter(filter, true).Count > 0)
				return true;

			return false;
		}

		/// <summary>
		/// This method creates an appopriate pagination helper for a control state written to handle
		/// the needs of this particular view controller.
		/// </summary>
		protected override HelperBase GetPaginationHelper(ControlState xiControlState, UIState.eViewType xiView)
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::GetPaginationHelper - Entering");

			HelperBase toReturn = null;

			// Helpers are cached per control state object, so a grid helper is built and
			// subscribed to ViewRepaginationRequired only once; helpers for other control types
			// come from the base and are not cached here.
			if(mHelperCache.ContainsKey(xiControlState))
				toReturn = mHelperCache[xiControlState] as HelperBase;
			else
				switch(xiControlState.ControlType)
				{
					case(UIState.eControlType.GridControl):
						toReturn = new GridHelper(xiControlState, xiView);
						toReturn.RepaginationRequiredHandler += new ControlItemAssignment.RepaginationRequired(ViewRepaginationRequired);
						mHelperCache[xiControlState] = toReturn;
						break;

					default:
						toReturn = base.GetPaginationHelper(xiControlState, xiView);
						break;
				}

			Trace.Write(eTraceLevel.Low, "ContactListViewController::GetPaginationHelper - Exiting");
			return toReturn;
		}

		public override ControlState GetBodyControlState()
		{
			// The body of this view is always the grid control state; callers cast the result with
			// as and check for null.
			return mState.GetControlState(UIState.eControlType.GridControl);
		}
		
		/// <summary>
		/// Each contact's ContactListCurrentUDSO is set from its ContactListCurrentUDSONoUpdate
		/// value without undo, then the grid's current user-defined sort is reset; nothing happens
		/// to the contacts when there is no grid state.
		/// </summary>
		public override void BeforeDisplay()
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::BeforeDisplay() - Entered");
			
			//check for current user defined sort order on grid list
			GridControlState gcs = this.GetBodyControlState() as GridControlState;

			if(gcs != null)
			{

				//go through all objects execute a command to update their ContactListCurrentUDSONoUpdate tracking variable
				ArrayList objectsToBeChanged = new ArrayList(Interface.Instance.CurrentProject.Contacts);

				ArrayList commands = new ArrayList();

				// Every element is cast to Contact, so the collection must hold only Contact
				// instances.
				foreach(Contact ot in objectsToBeChanged)
				{
					ListDictionary assignments = new ListDictionary();
					assignments.Add(typeof(Contact).GetProperty("ContactListCurrentUDSO"), ot.ContactListCurrentUDSONoUpdate);
					commands.Add(new UpdateCommand(ot, assignments, eUndoBehaviour.NoUndo));
				}

				foreach(UpdateCommand command in commands)
				{
					CommandManager.Instance.ExecuteCommand(command);
				}
			}

			//remove sort on current user defined order
			if(gcs != null)
				gcs.ResetCurrentUserDefinedSortOrder();
			
			Trace.Write(eTraceLevel.Low, "ContactListViewController::BeforeDisplay() - Exited");
		}

		protected override void RegisterDataModelHandlers()
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::RegisterDataModelHandlers - Entered");
			
			base.RegisterDataModelHandlers();

			// Set a weak reference to us, so when they remove the value changed
			// handler, we won't be hanging around with a strong reference to us.
			mWeakContainer = new ContactListViewController.WeakContactListViewControllerContainer(this);

			ControlStateBase csb = mState.GetControlState(UIState.eControlType.GridControl);

			// For now, call our filter method when anything in the state changes
			if(csb != null)
				csb.ValueChanged += new ControlStateBase.ValueChangedEventHandler(mWeakContainer.ContactListControlStateChanged);

			Trace.Write(eTraceLevel.Low, "ContactListViewController::RegisterDataModelHandlers - Exiting");
		}

		// This applies the currently selected UDSO to each contact and then resorts them
		public override void ApplyUDSO()
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ApplyUDSO - Entered");
			//execute command to set UDSO to currently selected UDSO for entire contact list (damage control, so unsaved changes (user changed UDSO then selected another list other than this one) don't carry over to new list)
			//create an updatecommand for each contact that gets each one's UDSO set and added to a commandgroup, then execute the command group

			UpdateCommand[] updates = new UpdateCommand[Interface.Instance.CurrentProject.Contacts.Count + 1];

			//change sort order commands variables
			Hashtable changeSortOrderArgs = new Hashtable();
			// ColumnSortOrder becomes a single ascending sort on the UDSO position column; it is
			// written together with SortOrder in one update so the displayed sort column and the
			// comparers stay consistent.
			PropertyInfo pi = typeof(GridControlState).GetProperty("ColumnSortOrder");
			GridControlState.ColumnSort cs = new GridControlState.ColumnSort(GridControlState.eColumnName.ContactUDSOSortPosition, GridControlState.eSortOrder.Ascending);

			changeSortOrderArgs.Add(pi, new GridControlState.ColumnSort[]{cs});
			
			GridControlState gcs = this.mState.GetControlState(UIState.eControlType.GridControl) as GridControlState;

			if(gcs != null)
			{
				// Builds the comparers that sort Contact objects by ContactListCurrentUDSO; they
				// are stored as the grid's SortOrder.
				TalraBexCollectionComparer[] sort = gcs.ChangeControlSortOrder(gcs.ControlType, typeof(Contact), new PropertyInfo[]{typeof(Contact).GetProperty("ContactListCurrentUDSO")}, true);

				changeSortOrderArgs.Add(typeof(GridControlState).GetProperty("SortOrder"), sort);

				updates.SetValue(new UpdateCommand(gcs, changeSortOrderArgs), 0);

				//save all update commands and execute them at the end as a command group

				//populate contact UDSO command array with update commands that set all contacts' UDSOs
				GenericPropertyComparer gpc = new GenericPropertyComparer(typeof(Contact), new PropertyInfo[]{typeof(Contact).GetProperty("ContactListCurrentUDSO"), typeof(Contact).GetProperty("ContactListCurrentUDSO")}, true, true); 

				// Contacts are ordered by their current UDSO and then renumbered from 0, so gaps
				// are closed: values 5, 2, 9 sort to 2, 5, 9 and become 0, 1, 2.
				IContactCollectionRO orderedBullets = Interface.Instance.CurrentProject.Contacts.Sort(new TalraBexCollectionComparer(eRelationship.Ownership, gpc));

				int count = 0;

				Hashtable xiArgs;
				foreach(IContactRO ob in orderedBullets)
				{
					xiArgs = new Hashtable();

					xiArgs.Add(typeof(Contact).GetProperty("ContactListCurrentUDSO"), count);

					// count is written as the UDSO before the pre-increment, while the slot is
					// count + 1, which keeps slot 0 for the sort command: the first contact gets
					// UDSO 0 in slot 1.
					updates.SetValue(GetChangeCommand((DataObjectBase)ob, xiArgs), ++count);
				}
			
				// All updates run as one command group; when there is no grid state, neither the
				// sort nor any contact is changed.
				CommandGroup cg = new CommandGroup(updates);

				CommandManager.Instance.ExecuteCommand(cg);
			}
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ApplyUDSO - Exited");
		}

		public override void SaveUDSO()
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::SaveUDSO - Entered");
			
			// Sized exactly to the contact count and filled from slot 0 with post-increment,
			// unlike ApplyUDSO, which reserves slot 0.
			UpdateCommand[] resets = new UpdateCommand[Interface.Instance.CurrentProject.Contacts.Count];

			int count = 0;

			foreach(IContactRO o in Interface.Instance.CurrentProject.Contacts)
			{
				Hashtable assignments = new Hashtable();
				// Each contact gets its own current ContactListCurrentUDSO value back through a
				// change command.
				assignments.Add(typeof(Contact).GetProperty("ContactListCurrentUDSO"), o.ContactListCurrentUDSO);
				resets.SetValue(GetChangeCommand((DataObjectBase)o, assignments), count++);
			}
			
			CommandGroup cg = new CommandGroup(resets);
				
			CommandManager.Instance.ExecuteCommand(cg);

			//tell current pages to hide UDSO columns and headers
			foreach(PageControlBase cur in this.Pages)
			{
				// Every page is cast to ContactListPageControl before its UDSO columns and headers
				// are hidden.
				ContactListPageControl cpc = (ContactListPageControl)cur;
				cpc.HideUDSOControls();	
			}
			
			Trace.Write(eTraceLevel.Low, "ContactListViewController::SaveUDSO - Exited");
		}

		/// <summary>
		/// Gets the next item in a given direction.
		/// </summary>
		/// <param name="xiStartItem">The item to start from.</param>
		/// <param name="xiSearchUp">Indicates which direction to search.</param>
		/// <returns>The next item in the given direction.</returns>
		public override IProjectDataObjectBaseRO GetNextItem(IProjectDataObjectBaseRO xiStartItem, bool xiSearchUp)
		{
			// A Bullet start item only moves when the active page's focused control is a header;
			// otherwise the same bullet is returned, so navigation stays put.
			if(xiStartItem is Bullet)
			{
				PageControlBase pcb = ActivePage();
				if(pcb != null && pcb.ActiveControl is HeaderBase)
					return base.GetNextItem(xiStartItem, xiSearchUp);

				return xiStartItem;
			}
			else if(xiStartItem is Contact)
				return base.GetNextItem(xiStartItem, xiSearchUp);
			else
				throw new InvalidParameterException(eExceptionSeverity.Error, "Invalid object type: " + xiStartItem.GetType().Name + ". Acceptable types are Bullet and Contact.");
		}

		public override object PasteContextCallback(ePasteContext xiContext, Type xiObjectType, object xiFirstObjectToPaste)
		{
			// UDSO paste contexts of other lists yield Int32.MaxValue; the contact list context
			// yields the UDSO of the active page's paste-context contact, falling back to
			// Int32.MaxValue when there is no page or the item is not a contact.
			switch(xiContext)
			{
				case ePasteContext.AGSUDSO:
				case ePasteContext.ALOTUDSO:
				case ePasteContext.ActionListUDSO:
				case ePasteContext.AGDUDSO:
				case ePasteContext.IssueLogUDSO:
					return Int32.MaxValue;
				case ePasteContext.ContactListUDSO:
				{
					PageControlBase pcb = ActivePage();
					IContactRO second = null;
					
					if(pcb != null)
						second = pcb.GetPasteContextItem() as IContactRO;

					if(second == null)
						return Int32.MaxValue;

					return second.ContactListCurrentUDSO;

				}
				// Pasted items are given false for Hidden and null for Ignore, ResponsibleContact
				// and DueDate; every other context goes to the base.
				case ePasteContext.Hidden:
					return false;
				case ePasteContext.Ignore:
				case ePasteContext.ResponsibleContact:
				case ePasteContext.DueDate:
					return null;
				default:
					return base.PasteContextCallback(xiContext, xiObjectType, xiFirstObjectToPaste);
			}
		}
		
		protected override void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::Project_Changed() - Entered");

			// Repaginates when ContactsIsHidden changes on the project or a contact, or
			// ContactListHidden changes on a contact; the base handler runs in every case
			// afterwards.
			if((e.OriginatingObject is IProjectRO || e.OriginatingObject is IContactRO) && e.PropertyName == "ContactsIsHidden")
				Repaginate(false, false);
			else if(e.OriginatingObject is IContactRO && e.PropertyName == "ContactListHidden")
                Repaginate(false, false);
            
            base.Project_Changed(sender, e);
			
			Trace.Write(eTraceLevel.Low, "ContactListViewController::Project_Changed() - Exited");
		}

		protected override void GenerateStatusDialogueInternal()
		{
			new GridControlFormatDialogue(UIState.eControlType.GridControl);
		}

		protected override void ViewRepaginationRequired(object sender, RepaginationRequiredEventArgs e)
		{
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ViewRepaginationRequired() - Entered");

			// Only updates to a Contact with a grid state get special handling; every other event
			// goes straight to the base.
			if(e.Cause == RepaginationRequiredEventArgs.eRepaginationCause.Update)
				if(e.AffectedObject is Contact && mState != null)
				{
					//determine if this item's property changed was one of the properties displayed on this form
					GridControlState gcs = mState.GetControlState(UIState.eControlType.GridControl) as GridControlState;
					
					if(gcs != null)
					{
						// Property names with no case keep this zero value with both flags false;
						// they still repaginate if column value 0 appears in the sort order.
						GridControlState.eColumnName col = (GridControlState.eColumnName)0;
						bool repag = false;
						bool refreshItem = false;

						// Changes to plain shown columns repaginate at once; formatted title,
						// formatted text and UDSO sort position only refresh the item unless the
						// grid is sorted by that column.
						switch(e.UpdatedProperty)
						{
							case("ContactLeftName"):
								col = GridControlState.eColumnName.ContactLeftName;
								repag = true;
								break;
							case("ContactRightName"):
								col = GridControlState.eColumnName.ContactRightName;
								repag = true;
								break;
							case("ContactCompany"):
								col = GridControlState.eColumnName.ContactCompany;
								repag = true;
								break;
							case("ContactPosition"):
								col = GridControlState.eColumnName.ContactPosition;
								repag = true;
								break;
							case("ContactEMail"):
								col = GridControlState.eColumnName.ContactEMail;
								repag = true;
								break;
							case("ContactAddress"):
								col = GridControlState.eColumnName.ContactAddress;
								repag = true;
								break;
							case("ContactWorkPhone"):
								col = GridControlState.eColumnName.ContactWorkPhone;
								repag = true;
								break;
							case("ContactMobilePhone"):
								col = GridControlState.eColumnName.ContactMobilePhone;
								repag = true;
								break;
							case("ContactHomePhone"):
								col = GridControlState.eColumnName.ContactHomePhone;
								repag = true;
								break;
							case("ContactFormattedTitle"):
								col = GridControlState.eColumnName.ContactFormattedTitle;
								refreshItem = true;
								break;
							case("ContactUDSOSortPosition"):
								col = GridControlState.eColumnName.ContactUDSOSortPosition;
								refreshItem = true;
								break;
							case("IsHidden"):
								col = GridControlState.eColumnName.ContactIsHidden;
								repag = true;
								break;
							case "ContactFormattedText":
								col = GridControlState.eColumnName.ContactFormattedText;
								refreshItem = true;
								break;
							case "ContactWebAddress":
								col = GridControlState.eColumnName.ContactWebAddress;
								repag = true;
								break;
							case "ContactShowOnForms":
								col = GridControlState.eColumnName.ContactShowOnForms;
								repag = true;
								break;
							case "ContactShowOnReports":
								col = GridControlState.eColumnName.ContactShowOnReports;
								repag = true;
								break;
							case "ContactAllowChildren":
								col = GridControlState.eColumnName.ContactAllowChildren;
								repag = true;
								break;
							case "ContactNoteCount":
								col = GridControlState.eColumnName.ContactNoteCount;
								repag = true;
								break;
						}
			
						if(repag)
						{
							base.ViewRepaginationRequired(sender, e);
						}
						else
						{
							// A change to a sort column can move the item, so repagination wins
							// over a refresh: an edited formatted title while sorted by that
							// column repaginates.
							foreach(GridControlState.ColumnSort cs in gcs.ColumnSortOrder)
								if(cs.Name == col)
								{
									repag = true;
									refreshItem = false;
									break;
								}
			
							// With neither flag set the event is dropped, because the property is
							// not shown and does not affect the sort.
							if(repag)
								base.ViewRepaginationRequired(sender, e);
							else if(refreshItem && mPages != null)
								foreach(PageControlWrapper pcw in mPages)
									if(pcw.Page != null)
										pcw.Page.RefreshControlFromData(UIState.eControlType.GridControl, e.AffectedObject);
						}

					}
					else
						base.ViewRepaginationRequired(sender, e);
				}
				else
					base.ViewRepaginationRequired(sender, e);
			else
				base.ViewRepaginationRequired(sender, e);
				
			Trace.Write(eTraceLevel.Low, "ContactListViewController::ViewRepaginationRequired() - Exited");
		}

		public override string ViewTitleFormat
		{
			get
			{
				// Format string for the view title, read from the language string cache.
				return TalraBex.Language.StringCache.Instance.GetString("TalraBex_Contacts_TitleFormat");
			}
		}

		/// <summary>
		/// Returns the application title for this view.
		/// </summary>
		public override string ViewTitle
		{
			get
			{
				return StringCache.Instance.GetString("TalraBex_Contacts_Title");
			}
		}

		public override string ViewTitleSortBy
		{
			get
			{
				// Empty when there is no grid state or no sort column; for the UDSO position
				// column only the column title is shown, for any other column the sorted-by prompt
				// is put in front of the title.
				GridControlState gcs = mState.GetControlState(UIState.eControlType.GridControl) as GridControlState;

				string sortPrompt = "";

				if(gcs != null)
					if(gcs.ColumnSortOrder.Length > 0)
						if(gcs.ColumnSortOrder[0].Name == GridControlState.eColumnName.ContactUDSOSortPosition)
							sortPrompt = GridControlState.ColumnTitle(gcs.ColumnSortOrder[0].Name);
						else
							sortPrompt = StringCache.Instance["TalraBex_Prompt_SortedByPrompt"] + GridControlState.ColumnTitle(gcs.ColumnSortOrder[0].Name);

				return sortPrompt;
			}
		}

		/// <summary>
		/// Wraps the controller in a WeakReference and forwards events to it while it is alive;
		/// once the target is collected, each handler removes itself, which works with a new
		/// delegate because delegates compare equal by target and method.
		/// </summary>
		public class WeakContactListViewControllerContainer : WeakReference
		{
			public WeakContactListViewControllerContainer(ViewControllerBase xiTarget) : base(xiTarget)
			{
				Trace.Write(eTraceLevel.Low, "ContactListViewController.cs  - WeakContactListViewControllerContainer constructor - Entering");
				Trace.Write(eTraceLevel.Low, "ContactListViewController.cs  - WeakContactListViewControllerContainer constructor - Exiting");
			}

			public void OnContactCreated(object xiSender, DataObjectCreatedEventArgs xiArgs)
			{
				// Target is null after the controller has been collected, which is when the
				// handler removes itself from the static event.
				ContactListViewController cj = this.Target as ContactListViewController;

				if(cj != null)
					cj.OnContactCreated(xiSender, xiArgs);
				else
					Contact.OnObjectCreated -= new DataObjectBase.ObjectCreatedEventHandler(OnContactCreated);
			}

			public void ContactListControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
			{
				Trace.Write(eTraceLevel.Low, "ContactListViewController.cs  - WeakContactListViewControllerContainer::ContactListControlStateChanged - Entering");
				ContactListViewController cj = this.Target as ContactListViewController;

				if(cj != null)
					cj.ContactListControlStateChanged(sender, e);
				else
				{
					// It looks like we've been removed from the collection, so remove
					// ourselves from the datamodel values changed handler.
					ControlState cs = sender as ControlState;

					if(cs != null)
					{
						cs.ValueChanged -= new ControlStateBase.ValueChangedEventHandler(ContactListControlStateChanged);
						Trace.Write(eTraceLevel.Medium, "ContactListViewController::ContactListControlStateChanged() - The item is no longer alive, and could not be garbage collected properly. NOTE: An operation (e.g. Outline Print<ctrl-p>) was probably performed on a document that was more than 25 pages! Dumping event handler.");
					}
				}
				Trace.Write(eTraceLevel.Low, "ContactListViewController.cs  - WeakContactListViewControllerContainer::ContactListControlStateChanged - Exiting");
			}
		}
	}
}
