/*
 * Builds a page that shows one activity group summary grid under a page header, and passes
 * page-level requests (sorting, filter clearing, header token refresh, focus and page-label button
 * state) on to that grid. The constructor creates the grid, adds a grid page label if the base has
 * not set one, and then subscribes the grid's events, so the grid has to exist before registration
 * runs. CreatePanelControls later docks the grid into pnlContents. Focus leaving the grid and
 * scroll-into-view requests are turned into MoveFocusFromPageArgs, whose target page index is
 * computed from mPageNumber.
 */
namespace TalraBex.PageControlLib
{
    using Common;
    using ControlLib;
    using DataModel.UIState;
    using PageEventArgs;
    using TalraBex.ControlLib.Events;
    using System;
    using System.Collections.Specialized;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;
    using Utils.Trace;

    public class ActivityGroupSummaryPageControl : PageControlBase
    {
        /// <summary>
        /// The tag marks this field as the ActivityGroupSummaryGrid control type, and the Print
        /// attribute includes it in printing with a border width of 1.
        /// </summary>
        [PageControlTag(global::TalraBex.DataModel.UIState.eControlType.ActivityGroupSummaryGrid), Print(true, BorderWidth = 1)]
        protected ControlLib.Grid.ActivityGroupSummaryGrid usrActivityGroupSummaryGrid;


        /// <summary>
        /// Set in RegisterActivityGroupSummaryEventHandlers. Most grid events are routed to this
        /// container's handlers instead of straight to this page.
        /// </summary>
        protected PageControlBase.WeakPageControlContainer mWeakContainer;

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public ActivityGroupSummaryPageControl(ViewState xiViewState)
            : base(xiViewState)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::Constructor() - Begin");

            // The grid is created before the label and the event registration below, because both
            // of them take or use this instance.
            usrActivityGroupSummaryGrid = new ControlLib.Grid.ActivityGroupSummaryGrid(ShowFormatDialogue,false);
     
            // A label that already exists is kept. Only a null label is replaced by a
            // GridPageLabel bound to the grid.
            if (usrPageLabel == null)
            {
                usrPageLabel = new ControlLib.GridPageLabel(usrActivityGroupSummaryGrid);
            }

            // Register to control events
            RegisterActivityGroupSummaryEventHandlers();
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::Constructor() - Exit");
        }

        #endregion

        #region Properties - Overridden from PageControlBase

        protected override ControlLib.Header.PageHeader usrHeader
        {
            get
            {
                // No value is stored. Each read calls GetPageHeaderControl with the
                // ActivityGroupSummary view type and the Header control state from mViewState, so
                // ComplexControls gets whatever that call returns at that moment.
                return ControlLib.Header.PageHeader.GetPageHeaderControl( eViewType.ActivityGroupSummary, mViewState.GetControlState(eControlType.Header), ShowFormatDialogue);
            }
        }
        #endregion
        #region Methods - Public - Overridden from PageControlBase

        /// <summary>
        /// Forces refresh of column header tokens. 
        /// This should be followed by a call to Invalidate on the grid.
        /// </summary>
        public override void RefreshTokensInPage()
        {
            base.RefreshTokensInPage();

            // The base refresh runs first and the grid's column headers are refreshed after it.
            // Repainting is left to a later Invalidate.
            usrActivityGroupSummaryGrid.RefreshColumnHeaders();
        }
        #endregion

        #region Methods - Protected - Overridden from PageControlBase

        /// <summary>
        /// Register all control level event handlers for this page control.
        /// </summary>
        public void RegisterActivityGroupSummaryEventHandlers()
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::RegisterActivityGroupSummaryEventHandlers() - Begin");
            // The container has to exist before the subscriptions, because every handler below
            // except the scroll handler is one of its methods.
            mWeakContainer = new WeakPageControlContainer(this);
            usrActivityGroupSummaryGrid.OnControlChanged         += new TalraBexComplexControlBase.ControlChangedEventHandler(         mWeakContainer.ChangeEventHandler);
            usrActivityGroupSummaryGrid.OnControlComplexEvent    += new TalraBexComplexControlBase.ControlComplexEventHandler(         mWeakContainer.ComplexEventHandler);
            usrActivityGroupSummaryGrid.OnControlItemCreated     += new TalraBexComplexControlBase.ControlItemCreatedEventHandler(     mWeakContainer.CreateEventHandler);
            usrActivityGroupSummaryGrid.OnControlDestroyed       += new TalraBexComplexControlBase.ControlDestroyedEventHandler(       mWeakContainer.DestroyEventHandler);
            usrActivityGroupSummaryGrid.OnControlBatchStart      += new TalraBexComplexControlBase.ControlBatchStartEventHandler(      mWeakContainer.BatchStartEventHandler);
            usrActivityGroupSummaryGrid.OnControlBatchEnd        += new TalraBexComplexControlBase.ControlBatchEndEventHandler(        mWeakContainer.BatchEndEventHandler);
            usrActivityGroupSummaryGrid.OnControlStateChanged    += new TalraBexComplexControlBase.ControlStateChangedEventHandler(    mWeakContainer.StateChangedEventHandler);
            usrActivityGroupSummaryGrid.OnViewChangeRequested    += new TalraBexComplexControlBase.ViewChangeRequested(                mWeakContainer.ViewChangeRequestedHandler);
            usrActivityGroupSummaryGrid.OnRequestUDSOSave        += new EventHandler(                       mWeakContainer.OnRequestUDSOSave);
            usrActivityGroupSummaryGrid.OnRequestUDSOApply       += new EventHandler(                       mWeakContainer.OnRequestUDSOApply);
            usrActivityGroupSummaryGrid.OnFocusMoveNext          += new TalraBexComplexControlBase.FocusMoveNextHandler(               mWeakContainer.FocusMoveNextHandler);
            usrActivityGroupSummaryGrid.OnFocusMovePrevious      += new TalraBexComplexControlBase.FocusMovePreviousHandler(           mWeakContainer.FocusMovePreviousHandler);
            // Scroll requests go to this page's own handler, which needs the grid's coordinates to
            // convert the rectangle.
            usrActivityGroupSummaryGrid.ScrollControlIntoViewRequested += new TalraBexComplexControlBase.ScrollControlIntoViewHandler(Grid_ScrollControlIntoViewRequested);
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::RegisterActivityGroupSummaryEventHandlers() - Exit");
        }

        /// <summary>
        /// The cast with as assumes usrPageLabel is a GridPageLabel. Any other label type gives
        /// null, and the call then throws. The grid's RestoreUDSOEnabled and UDSOSaved flags drive
        /// the label's buttons.
        /// </summary>
        public override void SetPageLabelButtonStatus()
        {
            (usrPageLabel as GridPageLabel).SetRestoreUDSOEnabled(usrActivityGroupSummaryGrid.RestoreUDSOEnabled, 
                usrActivityGroupSummaryGrid.UDSOSaved);
        }

        public void ClearFocus()
        {
            // Guards against the grid being null. Selected rows are cleared first, then the active
            // row.
            if (usrActivityGroupSummaryGrid != null)
            {
                usrActivityGroupSummaryGrid.ClearSelectedRows();
                usrActivityGroupSummaryGrid.ClearActiveRow();
            }
        }
        #endregion

        #region Methods - Private - Overridden from PageControlBase

        /// <summary>
        /// Creates page panel controls.
        /// </summary>
        protected override void CreatePanelControls()
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::CreatePanelControls() - Begin");

            // The base panels are created first. The grid is then docked to fill pnlContents, so
            // it takes up the whole content area.
            base.CreatePanelControls();
            
            // Create and add an instance of the ActivityGroupSummaryGrid to the display area panel of the page control
            usrActivityGroupSummaryGrid.Dock = DockStyle.Fill;
            usrActivityGroupSummaryGrid.Name = "ActivityGroupSummaryGrid";
            pnlContents.Controls.Add(usrActivityGroupSummaryGrid);

            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::CreatePanelControls() - Exit");
        }

        /// <summary>
        /// React to header control shrinkage.
        /// </summary>
        /// <param name="xiHeaderHeightRatio">Percentage of header height.</param>
        protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::HeaderSplitterMovedInternal() - Begin");
            base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            // Update the GridControlState object with the new header height ratio
            ListDictionary lChangeList = new ListDictionary();
            // Looks up the HeightRatio property by reflection, and the PropertyInfo becomes the
            // key of the change entry. If the ControlState type has no public HeightRatio,
            // GetProperty returns null and ListDictionary.Add throws on the null key.
            PropertyInfo lProperty = usrActivityGroupSummaryGrid.ControlState.GetType().GetProperty("HeightRatio");
            // The grid takes the rest of the height left by the header. For example, a header
            // ratio of 0.3 stores 1 - 0.3 = 0.7 for the grid.
            lChangeList.Add(lProperty,1f - xiHeaderHeightRatio);

            ControlStateChangedEventArgs lChangeArgs = new ControlStateChangedEventArgs(usrActivityGroupSummaryGrid.ControlState, lChangeList);
            // The change is raised from this page, with the grid's ControlState as the object that
            // changed.
            FireOnControlStateChanged(this, lChangeArgs);

            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::HeaderSplitterMovedInternal() - Exit");
        }

        /// <summary>
        /// Set properties of controls for correct resizing.
        /// </summary>
        protected override void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::SetResizeProperties() - Begin");
            // Anchoring to all four edges makes the grid stretch both horizontally and vertically
            // as the page resizes.
            base.SetResizeProperties();

            // Set anchoring to expand horizontally and vertically
            usrActivityGroupSummaryGrid.Anchor = ((AnchorStyles.Top
                                                  | AnchorStyles.Bottom)
                                                  | AnchorStyles.Left)
                                                  | AnchorStyles.Right;

            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::SetResizeProperties() - Exit");
        }

        /// <summary>
        /// Handler called when columns are to be sorted
        /// </summary>
        /// <param name="xiSortOrder">New sort order</param>
        public override void ChangeColumnSort(GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::ChangeColumnSort() - Begin");

            usrActivityGroupSummaryGrid.SortBySelectedColumn(xiSortOrder);

            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::ChangeColumnSort() - Exit");
        }

        public override void ChangeColumnSortAtPosition(Point xiPosition, GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::ChangeColumnSortAtPosition() - Begin");

            // The grid itself picks the column under xiPosition and sorts it in the given order.
            usrActivityGroupSummaryGrid.SortByColumnAtPosition(xiPosition, xiSortOrder);

            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::ChangeColumnSortAtPosition() - Exit");
        }

        /// <summary>
        /// Handler called when filters are to be cleared
        /// </summary>
        public override void ClearFilters()
        {
            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::ClearFilters() - Begin");

            // Every filter on the grid is cleared.
            usrActivityGroupSummaryGrid.ClearAllFilters();

            Trace.Write(eTraceLevel.DEBUG1, "ActivityGroupSummaryPageControl::ClearFilters() - Exit");
        }

        #endregion
 
        public override void FocusMoveNextHandler(object sender, EventArgs e)
        {
            // The three focus handlers pass mPageNumber, mPageNumber - 2 and mPageNumber - 1. For
            // mPageNumber 3 they pass 3 (next), 1 (previous) and 2 (scroll). For mPageNumber 1 the
            // previous target is -1.
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber, Rectangle.Empty));
        }

        public override void FocusMovePreviousHandler(object sender, EventArgs e)
        {
            // Moves focus back. The index is two less than mPageNumber, one below the value the
            // scroll handler uses.
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber - 2, Rectangle.Empty));
        }

        private void Grid_ScrollControlIntoViewRequested(object sender, ScrollControlIntoViewArgs e)
        {
            // Rectangle is a struct, so lRect is a copy, and changing its location leaves
            // e.VisibleRect untouched.
            Rectangle lRect = e.VisibleRect;
            // Converts from grid coordinates to screen coordinates and then back into this page's
            // client coordinates. The rectangle's location ends up relative to the page instead of
            // the grid, and its size stays the same.
            Point lPt = usrActivityGroupSummaryGrid.PointToScreen(lRect.Location);
            lRect.Location = this.PointToClient(lPt);
            // Passes the middle index, between the next and previous targets, together with the
            // converted rectangle.
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber-1, lRect));            
        }

        public override void ReceiveFocus(bool xiAtStart)
        {
            // Both branches pass the same flag on to the grid, telling it to take focus at its
            // start or at its end.
            if (xiAtStart)
            {
                usrActivityGroupSummaryGrid.ReceiveFocus(true);
            }
            else
            {
                usrActivityGroupSummaryGrid.ReceiveFocus(false);
            }
        }

        public override ControlLib.TalraBexComplexControlBase[] ComplexControls()
        {
            // The header comes first and the grid second. The header is fetched through the
            // usrHeader property when this method is called.
            return new ControlLib.TalraBexComplexControlBase[] { usrHeader, usrActivityGroupSummaryGrid };
        }

        public void HideUDSOControls()
        {
            // Marks the layout as saved and turns off restore, then refreshes the label buttons so
            // they show the new flags.
            usrActivityGroupSummaryGrid.UDSOSaved = true;
            usrActivityGroupSummaryGrid.RestoreUDSOEnabled = false; 
            SetPageLabelButtonStatus();
        }

        protected override void PerformanceImagesChanged()
        {
            // call base class notification...
            base.PerformanceImagesChanged();

            // This code will be called when theme or windows/system colors are changed
            // In this page you need to consider the grid as well as the header and page label (which are handled
            // at the base class level).
            
            //...so invalidate all relevant controls
            usrActivityGroupSummaryGrid.Invalidate(true); 
        }
	}
}
