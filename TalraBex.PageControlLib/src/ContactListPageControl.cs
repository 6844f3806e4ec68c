namespace TalraBex.PageControlLib
{
    using Common;
    using ControlLib;
    using DataModel.UIState;
    using Dialogues.Contact;
    using DataModel;
    using PageEventArgs;
    using TalraBex.ControlLib.Events;
    using System;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Utils.Trace;

    /// <summary>
    /// Contact List Page Control.
    /// </summary>
    public class ContactListPageControl : PageControlBase
    {
        #region Members

        /// <summary>
        /// The Contact List Page's Contact List Grid
        /// </summary>
        [PageControlTag(eControlType.ContactListGrid), Print(true, BorderWidth = 1)]
        protected ControlLib.Grid.ContactListGrid usrContactList;

        private PageControlBase.WeakPageControlContainer mWeakContainer;
        #endregion

        #region Constructors

        /// <summary>
        /// Constructor - passes xiViewState object to base.
        /// </summary>
        /// <param name="xiViewState">TalraBex XML Page State.</param>
        public ContactListPageControl(ViewState xiViewState) : base(xiViewState)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::Constructor() - Begin");

            CommonConstructor();

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::Constructor() - Exit");
        }

        /// <summary>
        /// Common class constructor logic.
        /// </summary>
        private void CommonConstructor()
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::CommonConstructor() - Begin");

            // Instantiate Contact List control and handle double clicks.
            usrContactList = new ControlLib.Grid.ContactListGrid(ShowFormatDialogue, false);
            usrContactList.OnCellDoubleClicked += new ControlLib.Grid.ContactListGrid.CellDoubleClickedHandler(ContactDoubleClicked);
           
            // If none already exist instantiate page controls
            if (!(usrPageLabel is GridPageLabel))
            {
                usrPageLabel = new GridPageLabel(usrContactList); 
            }
            
            // Set control event handlers.
            RegisterContactListEventHandlers();

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::CommonConstructor() - Exit");
        }
        #endregion

        #region Properties

        protected override ControlLib.Header.PageHeader usrHeader
        {
            get
            {
                return ControlLib.Header.PageHeader.GetPageHeaderControl(eViewType.ContactList, mViewState.GetControlState(eControlType.Header), ShowFormatDialogue);
            }
        }
        #endregion


        /// <summary>
        /// Forces refresh of column header tokens. 
        /// This should be followed by a call to Invalidate on the grid.
        /// </summary>
        public override void RefreshTokensInPage()
        {
            base.RefreshTokensInPage();

            usrContactList.RefreshColumnHeaders();
        }

        /// <summary>
        /// Re-Sort grid by selected column header
        /// </summary>
        /// <param name="xiSortOrder"></param>
        public override void ChangeColumnSort(GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ChangeColumnSort() - Begin");
            
            usrContactList.SortBySelectedColumn(xiSortOrder);

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ChangeColumnSort() - Exit");
        }

        /// <summary>
        /// Resort the grid by the selected column header
        /// </summary>
        /// <param name="xiPosition"></param>
        /// <param name="xiSortOrder"></param>
        public override void ChangeColumnSortAtPosition(Point xiPosition, GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ChangeColumnSortAtPosition() - Begin");
            
            usrContactList.SortByColumnAtPosition(xiPosition, xiSortOrder);

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ChangeColumnSortAtPosition() - Exit");
        }

        /// <summary>
        /// Clear Grid Filters - filter UI buttons press.
        /// </summary>
        public override void ClearFilters()
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ClearFilters() - Begin");

            usrContactList.ClearAllFilters();

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ClearFilters() - Exit");
        }

        /// <summary>
        /// For method description see <see cref="PageControlBase"/>.
        /// </summary>
        public override void RefreshControlFromExistingData(eControlType xiType)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::RefreshControlFromExistingData() - Begin");

            base.RefreshControlFromExistingData(xiType);

            // Refresh the page controls
            if (xiType == eControlType.ContactListGrid)
            {
                usrContactList.RefreshUIFromExistingData();
            }

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::RefreshFromExistingData() - Exit");
        }

        #region Methods - Protected - From PageControlBase

        /// <summary>
        /// Registers the page control event handlers.
        /// </summary>
        private void RegisterContactListEventHandlers()
        {
           Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::RegisterContactListEventHandlers() - Begin");
            mWeakContainer = new WeakPageControlContainer(this);
            usrContactList.OnControlChanged += new TalraBexComplexControlBase.ControlChangedEventHandler(mWeakContainer.ChangeEventHandler);
            usrContactList.OnControlComplexEvent += new TalraBexComplexControlBase.ControlComplexEventHandler(mWeakContainer.ComplexEventHandler);
            usrContactList.OnControlItemCreated += new TalraBexComplexControlBase.ControlItemCreatedEventHandler(mWeakContainer.CreateEventHandler);
            usrContactList.OnControlDestroyed += new TalraBexComplexControlBase.ControlDestroyedEventHandler(mWeakContainer.DestroyEventHandler);
            usrContactList.OnControlBatchStart += new TalraBexComplexControlBase.ControlBatchStartEventHandler(mWeakContainer.BatchStartEventHandler);
            usrContactList.OnControlBatchEnd += new TalraBexComplexControlBase.ControlBatchEndEventHandler(mWeakContainer.BatchEndEventHandler);
            usrContactList.OnControlStateChanged += new TalraBexComplexControlBase.ControlStateChangedEventHandler(mWeakContainer.StateChangedEventHandler);
            usrContactList.OnRequestUDSOSave += new EventHandler(mWeakContainer.OnRequestUDSOSave);
            usrContactList.OnRequestUDSOApply += new EventHandler(mWeakContainer.OnRequestUDSOApply);
            usrContactList.OnFocusMoveNext += new TalraBexComplexControlBase.FocusMoveNextHandler(mWeakContainer.FocusMoveNextHandler);
            usrContactList.OnFocusMovePrevious += new TalraBexComplexControlBase.FocusMovePreviousHandler(mWeakContainer.FocusMovePreviousHandler);
            usrContactList.ScrollControlIntoViewRequested += new TalraBexComplexControlBase.ScrollControlIntoViewHandler(Grid_ScrollControlIntoViewRequested);
            
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::RegisterContactListEventHandlers() - Exit");
        }

        /// <summary>
        /// Handles a Contact list cell being double clicked.
        /// </summary>
        /// <param name="sender">The object that originated this event.</param>
        /// <param name="e">The event arguments relating to the cell that was double clicked.</param>
        protected void ContactDoubleClicked(object sender, ContactDoubleClickedEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ContactDoubleClicked() - Begin");

            // Create and initialise the contact details dialog
            ContactDetailsDialogue ContactDetails = new ContactDetailsDialogue();
            ContactDetails.Initialise(e.Contact);

            // Show the contact details dialogue
            // NB We use ShowDialog() rather than show so that the CP cannot switch
            // to some other stuff unexpectedly whilst the dialog is showing
            ContactDetails.ShowDialog();

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::ContactDoubleClicked() - Exit");
        }

        /// <summary>
        /// Header splitter moved message handler
        /// </summary>
        /// <param name="xiHeaderHeightRatio">Percentage of header height.</param>
        protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::HeaderSplitterMovedInternal() - Begin");

            base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            // Update the GridControlState object with the new header height ratio
            ListDictionary lChangeList = new ListDictionary();
            PropertyInfo lProperty = usrContactList.ControlState.GetType().GetProperty("HeightRatio");
            lChangeList.Add(lProperty, 1.0f - xiHeaderHeightRatio);

            ControlStateChangedEventArgs lChangeArgs = new ControlStateChangedEventArgs(usrContactList.ControlState,lChangeList);
            FireOnControlStateChanged(this, lChangeArgs);

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::HeaderSplitterMovedInternal() - Exit");
        }

        /// <summary>
        /// Sets the default resize properties for the page control.
        /// </summary>
        protected override void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::SetResizeProperties() - Begin");

            base.SetResizeProperties();

            // Set anchoring to expand horizontally and vertically
            usrContactList.Anchor = ((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right;

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::SetResizeProperties() - Exit");
        }

        /// <summary>
        /// Binds the Controls to the Contact list.
        /// </summary>
        /// <param name="xiItems">The Contact List.</param>
        public override void BindControlItemAssignments(FilterableCollection xiItems)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::BindControlItemAssignments() - Start");

            if (this.RebindIfDataEqual || (! DataItemsUnchanged(xiItems)) )
            {
                base.BindControlItemAssignments(xiItems);
            }

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::BindControlItemAssignments() - End");
        }

        /// <summary>
        /// Updates the page's page label's button states.
        /// </summary>
        public override void SetPageLabelButtonStatus()
        {
            (usrPageLabel as GridPageLabel).SetRestoreUDSOEnabled(usrContactList.RestoreUDSOEnabled, 
                usrContactList.UDSOSaved);
        }

        /// <summary>
        /// Creates page panel controls.
        /// </summary>
        protected override void CreatePanelControls()
        {
           Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::CreatePanelControls() - Begin");

            base.CreatePanelControls();

            // Create and add an instance of usrContactList to the display area panel of the page control.
            usrContactList.Dock = DockStyle.Fill;
            usrContactList.Name = "usrContactList";
            pnlContents.Controls.Add(usrContactList);

            Trace.Write(eTraceLevel.DEBUG1, "ContactListPageControl::CreatePanelControls() - Exit");
        }
        #endregion

        public override ControlLib.TalraBexComplexControlBase[] ComplexControls()
        {
            return new ControlLib.TalraBexComplexControlBase[] { usrHeader, usrContactList };
        }

        /// <summary>
        /// Called from Overview - to suppress save options when changes have been commit as default
        /// </summary>
        public void HideUDSOControls()
        {
            usrContactList.UDSOSaved = true;
            usrContactList.RestoreUDSOEnabled = false;
            
            SetPageLabelButtonStatus();
        }

        #region Multi-Page routines

        /// <summary>
        /// Handles request to move focus to the next control in the grid.
        /// </summary>
        /// <param name="sender">The originator of the event.</param>
        /// <param name="e"></param>
        public override void FocusMoveNextHandler(object sender, EventArgs e)
        {
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber, Rectangle.Empty));
        }

        public override void FocusMovePreviousHandler(object sender, EventArgs e)
        {
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber - 2, Rectangle.Empty));
        }

        private void Grid_ScrollControlIntoViewRequested(object sender, ScrollControlIntoViewArgs e)
        {
            Rectangle lRect = e.VisibleRect;
            Point lPt = usrContactList.PointToScreen(lRect.Location);
            lRect.Location = this.PointToClient(lPt);
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber - 1,lRect));
        }

        public override void ReceiveFocus(bool xiAtStart)
        {
            usrContactList.ReceiveFocus(xiAtStart);
        }

        #endregion
      
        /// <summary>
        /// Clear focus from the rows in the grid on this page
        /// </summary>
        public void ClearFocus()
        {
            // Make sure we actually have a grid 
            if (usrContactList != null)
            {
                usrContactList.ClearSelectedRows();
                usrContactList.ClearActiveRow();
            }
        }
	}
}
