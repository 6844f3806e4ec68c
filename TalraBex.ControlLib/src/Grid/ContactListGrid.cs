/*
 * Contact list grid that extends GridBase with contact-specific behaviour: its own context menu
 * items, deletion that keeps at least one contact and hands a deleted contact's responsibilities
 * to a contact picked in a dialog, double-click actions on the name and email cells, and text
 * replacement that is routed out as change events. Selection is kept in a static list shared by
 * every instance; FireRowUpdateRequired raises the static OnSelectionChanged event, and each
 * non-pagination grid, subscribed in its constructor, copies that list onto its rows in
 * UpdateSelection. The default contact, active column, active row id, column helper and
 * activate-cell flag are also static, so all instances see the same values. TidyUp and Dispose
 * remove the static subscriptions so that a disposed grid is no longer called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TalraBex.Controller;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using Infragistics.Win.UltraWinDataSource;
using Infragistics.Win.UltraWinGrid;
using TalraBex.Language;
using TalraBex.ConfigLibrary;
using TalraBex.Common.Email;
using TalraBex.Utils.Trace;

namespace TalraBex.ControlLib.Grid
{
	public class ContactListGrid : GridBase, IEditableTextControl
	{
		/// <summary>
		/// True only while UpdateSelection is copying the shared list onto grid rows, and read back
		/// through UpdatingSelection so other code can tell that row selection is being set from
		/// that list.
		/// </summary>
		private bool mUpdatingSelection;
        
		#region Instantiation

		public ContactListGrid(FormatDialogueDisplay xiFormatDialogue, bool xiPaginationGrid) : base(xiFormatDialogue, xiPaginationGrid)
		{
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGrid.ContactListGrid()");

            mGrid.DoubleClickCell += new DoubleClickCellEventHandler(mGrid_DoubleClickCell);
            mGrid.DoubleClickRow += new DoubleClickRowEventHandler(mGrid_DoubleClickRow); 
		
             // Only the non-pagination grid follows the shared selection; pagination grids keep
             // their own row selection.
             if (!xiPaginationGrid)
             {
                 OnSelectionChanged += new SelectionChangedHandler(UpdateSelection);
             }

             Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactListGrid.ContactListGrid()");
		}

		#endregion

		#region IEditableControl Members

        /// <summary>
        /// The mouse point is in screen coordinates and is converted to grid client coordinates. If
        /// the row under the cursor is not already selected, every selected cell, column and row is
        /// cleared first and then that row is selected, so the menu acts on the clicked row. If it
        /// is already selected, a multi-row selection is kept. The contact items come first, in a
        /// fixed order, followed by the base class items.
        /// </summary>
        public override ContextMenuItem[] GetContextMenuItemsFromPosition(Point xiMousePosition)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGrid.GetContextMenuItemsFromPosition()");

            ArrayList lArray = new ArrayList();

            mGrid.Focus();

            Point lPosition = mGrid.PointToClient(xiMousePosition);

            IProjectDataObjectBaseRO lProjectDataObject = GetRowSourceFromCoords(lPosition.X, lPosition.Y);

            // Check whether or not the mouse was right-clicked on a selected item.
            // (If not, deselect other selected items, and select the right-clicked item.)
            UltraGridRow lUltraGridRow = GetRowFromCoords(lPosition.X, lPosition.Y);

            if (lUltraGridRow != null)
            {
                if (lUltraGridRow.Selected == false)
                {
                    mGrid.Selected.Cells.Clear();
                    mGrid.Selected.Columns.Clear();
                    mGrid.Selected.Rows.Clear();
                }
            }

            // Clicking empty grid space gives a null row, and the selection is then left
            // unchanged.
            if (lUltraGridRow != null)
            {
                lUltraGridRow.Selected = true;
            }

            lArray.Add(new ContextMenuItem("ContextMenuCut", eMenuEnabledType.DependsOnState));
            lArray.Add(new ContextMenuItem("ContextMenuCopy", eMenuEnabledType.DependsOnState));                        
            lArray.Add(new ContextMenuItem("ContextMenuPaste", eMenuEnabledType.DependsOnState));
            lArray.Add(new ContextMenuItem("ContextMenuAddContact", eMenuEnabledType.True));
            lArray.Add(new ContextMenuItem("ContextMenuAddSubMenu", eMenuEnabledType.True));
            lArray.Add(new ContextMenuItem("ContextMenuDelete", eMenuEnabledType.DependsOnState));
            lArray.Add(new ContextMenuItem("ContextMenuSort", eMenuEnabledType.DependsOnState));
            lArray.Add(new ContextMenuItem("ContextMenuSortAZIdentifier", eMenuEnabledType.True));
            lArray.Add(new ContextMenuItem("ContextMenuSortZAIdentifier", eMenuEnabledType.True));
            lArray.Add(new ContextMenuItem("ContextMenuMoveItem", eMenuEnabledType.DependsOnState));
            lArray.Add(new ContextMenuItem("ContextMenuFormatBodyDialogue", eMenuEnabledType.True));
            lArray.Add(new ContextMenuItem("ContextMenuOutlookImportAddressesIdentifier", eMenuEnabledType.True));
            lArray.Add(new ContextMenuItem("ContextMenuHide", eMenuEnabledType.DependsOnState));
            lArray.Add(new ContextMenuItem("ContextMenuUnhide", eMenuEnabledType.DependsOnState));
            
            Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactListGrid.GetContextMenuItemsFromPosition()");

            // The base items are appended after the contact items, so they appear below them in
            // the menu.
            lArray.AddRange(base.GetContextMenuItemsFromPosition(xiMousePosition));

            return ((ContextMenuItem[])lArray.ToArray(typeof(ContextMenuItem)));
        }

        /// <summary>
        /// Converts the screen point to client coordinates and returns whatever source object the
        /// grid reports for the row there.
        /// </summary>
        public override IProjectDataObjectBaseRO DataObjectAtPosition(Point xiPosition)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGrid.DataObjectAtPosition()");
            Point lPosition = mGrid.PointToClient(xiPosition);

            Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactListGrid.DataObjectAtPosition()");

            return(GetRowSourceFromCoords(lPosition.X, lPosition.Y));
        }

        /// <summary>
        /// Scans every contact in the current project for the largest Id. With Ids 3, 7 and 5 the
        /// result is 7. With no contacts, or only non-positive Ids, it stays 0.
        /// </summary>
        protected override int GetMaxRowId()
        {
            int lMax = 0;

            foreach (IContactRO lContact in DataModel.Interface.Instance.CurrentProject.Contacts)
            {
                if (lContact.Id > lMax)
                {
                    lMax = lContact.Id;
                }
            }

            return(lMax);
        }

        /// <summary>
        /// Counts the contacts that are about to be deleted, taken from the selected grid rows or
        /// from CurrentSelection(false) when no grid row is selected. Deletion is refused when that
        /// count reaches the project's total, so at least one contact always remains. With 3
        /// contacts, selecting all 3 shows the message and deletes nothing, while selecting 2 goes
        /// on to the base deletion.
        /// </summary>
        public override void DeleteSelection(bool xiShowConfirmation)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGrid.DeleteSelection()");

            int lContactCount = 0;
            if (mGrid.Selected.Rows.Count > 0)
            {                     
                foreach (UltraGridRow lRow in mGrid.Selected.Rows)
                {
                    IProjectDataObjectBaseRO lProjectDataObject = GetDataObjectFromRowIndex(lRow.Index);

                    if (lProjectDataObject is IContactRO)
                    {
                        lContactCount++;
                    }
                }
            }
            else
            {
                foreach (IProjectDataObjectBaseRO lProjectDataObject in CurrentSelection(false))
                {
                    DataObjectBase lDataObject = (DataObjectBase)lProjectDataObject;

                    if (lDataObject is IContactRO)
                    {
                        lContactCount++;
                    }
                }
            }

            if (DataModel.Interface.Instance.CurrentProject.Contacts.Count <= lContactCount)
            {
                MessageBox.Show(StringCache.Instance["MessageBoxTooFewContactsTag"]);
            }
            else
            {                
                // The base deletion is always run without its own confirmation.
                base.DeleteSelection(false);

                // Resets the shared default contact to the configured name once the base deletion
                // has returned.
                DefaultContact = CustomSettings.Application.DefaultContactName;
            }

            Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactListGrid.DeleteSelection()");
        }

        /// <summary>
        /// Non-contact objects are approved without a prompt. For a contact, a ContactSelect dialog
        /// is built from the contact, the whole set being deleted and the current default contact.
        /// OK hands all responsibilities to the chosen contact and makes it the new default. Any
        /// other result returns false, so that contact is not deleted.
        /// </summary>
        protected override bool FinaliseDelete(DataObjectBase xiObjectToDelete, DataObjectBase[] xiAllObjectsToDelete)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGrid.FinaliseDelete()");

            bool lShouldDelete = true;

            if (xiObjectToDelete is IContactRO)
            {
                ContactSelect lContactSelectForm = new ContactSelect();
                lContactSelectForm.Initialise((IContactRO)xiObjectToDelete, xiAllObjectsToDelete, mDefaultContact);

                if (lContactSelectForm.ShowDialog(this) == DialogResult.OK)
                {
                    ReassignResponsibilities((IContactRO)xiObjectToDelete, lContactSelectForm.SelectedContact);
                    // The default is stored as the chosen contact's ToString() text, which is then
                    // passed to the next dialog.
                    DefaultContact = lContactSelectForm.SelectedContact.ToString();
                }
                else
                {
                    lShouldDelete = false;
                }
            }

            Trace.Write(eTraceLevel.VERBOSE, "Exit : ContactListGrid.FinaliseDelete()");
            return (lShouldDelete);
        }

        /// <summary>
        /// Changes are not written here. Each object whose ResponsibleContact must move is reported
        /// through FireOnControlChanged, with the property looked up by reflection on its runtime
        /// type and the new contact as the value. Activity groups and events come from the old
        /// contact's own lists. Issues and action points are found by scanning the whole project
        /// and comparing by reference, because == on interface types cannot be overloaded.
        /// </summary>
        private void ReassignResponsibilities(IContactRO xiOldContact, IContactRO xiNewContact)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: GridBase.ReassignResponsibilities()");

            // Reassign activity group responsibilities
            foreach (IActivityGroupRO lActivityGroup in xiOldContact.ResponsibleActivityGroups)
            {
                FireOnControlChanged(this, new ControlChangedEventArgs(lActivityGroup, lActivityGroup.GetType().GetProperty("ResponsibleContact"), xiNewContact));               
            }

            // Reassign event responsibilities
            foreach (IEventRO lEvent in xiOldContact.ResponsibleEvents)
            {
                FireOnControlChanged(this, new ControlChangedEventArgs(lEvent, lEvent.GetType().GetProperty("ResponsibleContact"), xiNewContact));  
            }

            // Reassign issue responsibilities
            foreach (IIssueRO lIssue in DataModel.Interface.Instance.CurrentProject.Issues)
            {
                if (lIssue.ResponsibleContact == xiOldContact)
                {
                    FireOnControlChanged(this, new ControlChangedEventArgs(lIssue, lIssue.GetType().GetProperty("ResponsibleContact"), xiNewContact));
                }
            }

            // Reassign action point responsibilities
            foreach (IActionPointRO lActionPoint in DataModel.Interface.Instance.CurrentProject.ActionPoints)
            {
                if (lActionPoint.ResponsibleContact == xiOldContact)
                {
                    FireOnControlChanged(this, new ControlChangedEventArgs(lActionPoint, lActionPoint.GetType().GetProperty("ResponsibleContact"), xiNewContact));
                }
            }

            Trace.Write(eTraceLevel.VERBOSE, "Exit : GridBase.ReassignResponsibilites()");

            return;
        }
		#endregion
	
		#region Item Selection
		/// <summary>
		/// Static, so a selection made through any ContactListGrid is seen by all of them. Every
		/// entry must be a Contact, or sorting in SelectedRows throws.
		/// </summary>
		protected static ArrayList mSelectedRows = new ArrayList();

		#region IControlInformationProvider Members

        /// <summary>
        /// Records in the shared application state that the contact list grid is the active
        /// control.
        /// </summary>
        protected override void SetActiveControlType()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGrid.SetActiveControlType()");

            ApplicationStateManager.Instance.ActiveControl = eControlType.CONTACTLISTGRID;

            Trace.Write(eTraceLevel.VERBOSE, "Exit: ContactListGrid.SetActiveControlType()");
        }

        /// <summary>
        /// Declares contacts as the only item type this control accepts.
        /// </summary>
        protected override void SetControlAccepts()
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGrid.SetControlAccepts()");

            ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.CONTACT;

            Trace.Write(eTraceLevel.VERBOSE, "Exit: ContactListGrid.SetControlAccepts()");
        }

        public override eControlType ControlType
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE_MOST, "Get the property ControlType");

                return eControlType.CONTACTLISTGRID;
            }
        }

#endregion

        /// <summary>
        /// Backed by a static field, so every instance reports the same active column.
        /// </summary>
        public override GridControlState.eColumnName ActiveColumn
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE_MOST, "Get the property ActiveColumn");
                return mActiveColumn;
            }
            set
            {
                Trace.Write(eTraceLevel.VERBOSE_MORE, "Set the property ActiveColumn");
                mActiveColumn = value;
            }
        }

		/// <summary>
		/// Backed by a static field shared by all instances.
		/// </summary>
		public override int ActiveRowId
		{
			get 
            {
                Trace.Write(eTraceLevel.VERBOSE_MOST, "Get the property ActiveRowId");
                return mActiveRowId;
            }
			set 
            {
                Trace.Write(eTraceLevel.VERBOSE_MORE, "Set the property ActiveRowId");
                mActiveRowId = value;
            }
		}

		/// <summary>
		/// Sorts the shared list in place on every read and returns a read-only wrapper over it.
		/// The wrapper reflects later additions and removals without being copied.
		/// </summary>
		public override ArrayList SelectedRows
		{
			get
			{
                mSelectedRows.Sort(new ContactListUDSOComparer());
				ArrayList lReadOnlyArray = ArrayList.ReadOnly(mSelectedRows);
				return(lReadOnlyArray);
			}
		}

        /// <summary>
        /// Orders contacts by ContactListCurrentUDSO in ascending order. For values 2 and 5 it
        /// returns a negative number, so the contact with 2 sorts first.
        /// </summary>
        private class ContactListUDSOComparer : IComparer
        {
            public ContactListUDSOComparer()
            {
            }
        #region IComparer Members

            public int Compare(object x, object y)
            {
                // Anything that is not a Contact, including null, raises ArgumentException, which
                // aborts the sort in SelectedRows.
                if (!(x is Contact) || !(y is Contact) || x == null || y == null)
                {
                    throw new ArgumentException("ContactListUDSOComparer supplied with a non-Contact object");
                }

                IContactRO lxContact = x as IContactRO;
                IContactRO lyContact = y as IContactRO;

                return (lxContact.ContactListCurrentUDSO).CompareTo(lyContact.ContactListCurrentUDSO);
            }
        #endregion
        }

		/// <summary>
		/// Adding an item that Contains already finds does nothing, so the list holds no
		/// duplicates.
		/// </summary>
		public override void AddSelectedRow(IProjectDataObjectBaseRO xiItem)
		{
			if (mSelectedRows == null)
			{
				mSelectedRows = new ArrayList();
			}
			if (!mSelectedRows.Contains(xiItem))
			{
				mSelectedRows.Add(xiItem);
			}
		}

		/// <summary>
		/// Removing an item that is not in the list has no effect.
		/// </summary>
		public override void RemoveSelectedRow(IProjectDataObjectBaseRO xiItem)
		{
            if (mSelectedRows == null)
            {
                mSelectedRows = new ArrayList();
            }
			mSelectedRows.Remove(xiItem);
		}

		/// <summary>
		/// Clears the shared list, which affects every instance at once.
		/// </summary>
		public override void ClearSelectedRows()
		{
			if (mSelectedRows == null)
			{
				mSelectedRows = new ArrayList();
			}
			mSelectedRows.Clear();
		}

		/// <summary>
		/// Copies the shared list onto the rows, matching each row's UltraDataRow Tag against it.
		/// Matching rows are selected and the others are deselected. The first match becomes the
		/// active row and takes focus, and it is scrolled into view when the caller asked for that.
		/// For example, with B and D in the list and rows A, B, C and D, B becomes active, B and D
		/// are selected, and A and C are deselected.
		/// </summary>
		public override void UpdateSelection(object sender, SelectionChangedArgs e)
		{
			mUpdatingSelection = true;

			bool lSetActive = true;
			if (mGrid != null && mGrid.Rows != null)
			{
				foreach (UltraGridRow lRow in mGrid.Rows)
				{
					// Each row's ListObject must be an UltraDataRow, or the cast throws.
					if (SelectedRows.Contains(((UltraDataRow)lRow.ListObject).Tag))
					{
						if (lSetActive == true)
						{
							lSetActive = false;

							mGrid.ActiveRow = lRow;

							mGrid.Focus();

							if (e.RequestScroll == true)
							{
								Infragistics.Win.UIElement lUIElement = mGrid.ActiveRow.GetUIElement();
								// Stays Empty when the active row has no UI element, and that
								// empty rectangle is still sent with the scroll request.
								Rectangle lRectangle = Rectangle.Empty;

								if (lUIElement != null)
								{
									lRectangle = lUIElement.Rect;
								}

								OnScrollControlIntoViewRequested(new ScrollControlIntoViewArgs(lRectangle));
							}
						}

						lRow.Selected = true;
					}
					else
					{
						lRow.Selected = false;
					}
				}
			}

			mUpdatingSelection = false;
		}

		public override bool UpdatingSelection
		{
			get
			{
				return(mUpdatingSelection);
			}
		}
        #endregion

        #region Default Contact
        /// <summary>
        /// Static, and read from application settings when the type is first used, so all instances
        /// share one default contact.
        /// </summary>
        private static string mDefaultContact = CustomSettings.Application.DefaultContactName;

        private string DefaultContact
        {
            get
            {
                return (mDefaultContact);
            }

            set
            {
                mDefaultContact = value;
            }
        }
        #endregion

        #region Selction changed event declaration
        /// <summary>
        /// Raises the static event with a null sender, so every subscribed grid instance reruns
        /// UpdateSelection. It does nothing when no grid is subscribed.
        /// </summary>
        public override void FireRowUpdateRequired(bool xiRequestScroll)
        {
            if (OnSelectionChanged != null)
            {
                OnSelectionChanged(null, new SelectionChangedArgs(xiRequestScroll));
            }
        }

        /// <summary>
        /// Being static, this event keeps a reference to each subscribed grid, which is why TidyUp
        /// and Dispose unsubscribe.
        /// </summary>
        public static event SelectionChangedHandler OnSelectionChanged;
        #endregion

		#region Column Helper

        /// <summary>
        /// Created on first access and then reused. The field is static, so every instance shares
        /// the same ContactListColumnHelper.
        /// </summary>
        public override GridBaseColumnHelper ColumnHelper
        {
            get
            {
                Trace.Write(eTraceLevel.VERBOSE_MOST, "Get the property ColumnHelper");

                if (mColumnHelper == null)
                {
                    mColumnHelper = new ContactListColumnHelper();
                }
                return (mColumnHelper);
            }
        }
		#endregion

		#region Cut/Copy/Paste

		#region Overrides

        /// <summary>
        /// Static, so the activate-cell flag set through one grid applies to all of them.
        /// </summary>
        protected static bool mActivateCell = false;

		protected override bool ActivateCell
		{
			get { return mActivateCell; }
			set { mActivateCell = value; }
		}
		#endregion

		#endregion

		#region IEditableTextControl Members

        /// <summary>
        /// Collects every string-valued cell from all rows, with the cell itself as the identifier
        /// so SetText can find it later. Cells holding null or non-string values are skipped.
        /// </summary>
        public override EditableText[] GetText()
        {
            ArrayList lTextArray = new ArrayList();
            foreach (UltraGridRow lRow in mGrid.Rows)
            {
                foreach (UltraGridCell lCell in lRow.Cells)
                {
                    if (lCell.Value is string)
                    {
                        lTextArray.Add(new EditableText((string)lCell.Value, lCell));
                    }
                }
            }

            EditableText[] lText = new EditableText[lTextArray.Count];
            lTextArray.CopyTo(lText);

            return (lText);
        }

        /// <summary>
        /// Only works when the identifier is a grid cell that still holds a string. The column's
        /// bound property name is used to find the property on the row's data object, and the new
        /// text is sent as a control change. In batch mode the change is wrapped in batch start and
        /// end events labelled with the replace-text undo tag.
        /// </summary>
        public override void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
        {
            UltraGridCell lCell = xiTextToSet.Identifier as UltraGridCell;
            if (lCell != null && lCell.Value is string)
            {
                IProjectDataObjectBaseRO lProjectDataObjectBase = GetDataObjectFromRowIndex(lCell.Row.Index);

                if (lProjectDataObjectBase != null)
                {
                    UltraGridColumn lColumn = lCell.Column;

                    string lPropertyName = lColumn.PropertyDescriptor.Name;
                    Type lType = lProjectDataObjectBase.GetType();

                    // The ContactName column is bound to the object's Name property, so the name
                    // is mapped before the reflection lookup.
                    if (lPropertyName == "ContactName")
                    {
                        lPropertyName = "Name";
                    }

                    System.Reflection.PropertyInfo lPropertyInfo = lType.GetProperty(lPropertyName);

                    if (xiExecuteAsBatch)
                    {
                        FireOnBatchStart(this, new ControlBatchEventArgs(StringCache.Instance["ReplaceTextUndoTag"]));
                    }

                    FireOnControlChanged(this, new ControlChangedEventArgs(lProjectDataObjectBase, lPropertyInfo, xiTextToSet.Text));
                }
                if (xiExecuteAsBatch)
                {
                    FireOnBatchEnd(this, new ControlBatchEventArgs());
                }
            }
        }
		#endregion

        public delegate void CellDoubleClickedHandler(object xiSender, ContactDoubleClickedEventArgs e);

		#region Event Handling
		/// <summary>
		/// Acts only when the last button pressed was the left one, and resets that record to None.
		/// A double-click on the name cell enters edit mode, commits pending changes and then
		/// raises OnCellDoubleClicked. All three steps happen only when there is a subscriber. A
		/// double-click on the email cell opens a mail to the contact's address when it is
		/// non-empty. Other columns do nothing.
		/// </summary>
		private void mGrid_DoubleClickCell(object sender, Infragistics.Win.UltraWinGrid.DoubleClickCellEventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGridGrid.mGrid_DoubleClickCell()");

            if (mLastButtonPressed == MouseButtons.Left)
		    {
			    mLastButtonPressed = MouseButtons.None;

                if (e.Cell.Column.Key == GridControlState.eColumnName.CONTACTLISTNAME.ToString())
                {
                    Contact lContact = ((UltraDataRow)e.Cell.Row.ListObject).Tag as Contact;
                    if (lContact != null)
                    {
                        if (OnCellDoubleClicked != null)
                        {
                            mGrid.PerformAction(UltraGridAction.EnterEditMode);

                            CommitChanges(eCutCopyPaste.NONE);

                            OnCellDoubleClicked(this, new ContactDoubleClickedEventArgs(lContact));
                        }
                    }
                }
                else if (e.Cell.Column.Key == GridControlState.eColumnName.CONTACTEMAILADDRESS.ToString())
                {
                    IContactRO lContact = ((UltraDataRow)e.Cell.Row.ListObject).Tag as IContactRO;
                    if (lContact != null)
                    {
                        string lEmailAddress = lContact.EmailAddress;

                        if (lEmailAddress != null && lEmailAddress.Length > 0)
                        {
                            EmailManager.Instance.SendMail(lEmailAddress, null, null, null, null, false);
                        }
                    }
                }
		    }

            Trace.Write(eTraceLevel.VERBOSE, "Exit: ContactListGrid.mGrid_DoubleClickCell()");
        }

        /// <summary>
        /// Uses the same left-button check as the cell handler but only raises OnCellDoubleClicked,
        /// without entering edit mode or committing changes.
        /// </summary>
        private void mGrid_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            Trace.Write(eTraceLevel.VERBOSE, "Entry: ContactListGridGrid.mGrid_DoubleClickRow()");

            if (mLastButtonPressed == MouseButtons.Left)
            {
                mLastButtonPressed = MouseButtons.None;

                Contact lContact = GetDataObjectFromRowIndex(e.Row.Index) as Contact;
                if (lContact != null)
                {
                    if (OnCellDoubleClicked != null)
                    {
                        OnCellDoubleClicked(this, new ContactDoubleClickedEventArgs(lContact));
                    }
                }
            }
            

            Trace.Write(eTraceLevel.VERBOSE, "Exit: ContactListGrid.mGrid_DoubleClickCell()");
        }

        public event CellDoubleClickedHandler OnCellDoubleClicked;


		#endregion

		#region Stored cell events

		/// <summary>
		/// Static, so raising it reaches every subscribed main grid, not only the one that raised
		/// it.
		/// </summary>
		public static event EventHandler StoredCellActivateRequired;

		protected override void OnStoredCellActivateRequired(EventArgs e)
		{
            if (StoredCellActivateRequired != null)
			{
				StoredCellActivateRequired(this, e);
			}
		}

        /// <summary>
        /// Removing a handler that was never added has no effect, so this is safe for pagination
        /// grids, which never subscribed.
        /// </summary>
        public override void TidyUp()
        {
            // Don't watch for this event anymore, since the control could be Disposed
            // and not receive the -= event unsubscription.
            StoredCellActivateRequired -= GridBase_StoredCellActivateRequired;
            OnSelectionChanged -= UpdateSelection;

            base.TidyUp();
        }

        /// <summary>
        /// Subscribe to events that show/hide this grid.  Only if this grid is the "main" grid of the application (e.g. not a popup)
        /// </summary>
        protected override void ConnectCellActivateEvents(bool xiPaginationGrid)
        {
            if (!xiPaginationGrid)
            {
                StoredCellActivateRequired += new EventHandler(GridBase_StoredCellActivateRequired);
            }
        }

        /// <summary>
        /// Repeats the unsubscription after base disposal, in case TidyUp was not called. Removing
        /// a handler a second time has no effect.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // To be totally safe, unsubscribe this event here.  Avoids memory leaks.
            StoredCellActivateRequired -= GridBase_StoredCellActivateRequired;        
            OnSelectionChanged -= UpdateSelection;
        }
		#endregion

        #region Nested type: SelectionChangedHandler

        public delegate void SelectionChangedHandler(object sender, SelectionChangedArgs e);

        #endregion

        /// <summary>
        /// Static, and created lazily by the ColumnHelper getter.
        /// </summary>
        protected static GridBaseColumnHelper mColumnHelper;

        /// <summary>
        /// Static, and shared through ActiveColumn.
        /// </summary>
        protected static GridControlState.eColumnName mActiveColumn;

        /// <summary>
        /// Static, and shared through ActiveRowId.
        /// </summary>
        protected static int mActiveRowId;
	}
}
