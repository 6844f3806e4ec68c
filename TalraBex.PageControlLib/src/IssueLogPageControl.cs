/*
 * A page control that hosts one issue-log grid under the page header and page label it inherits.
 * The constructor builds the grid, adds a GridPageLabel when the base has not set a label, and
 * sends the grid's events to a WeakPageControlContainer built around this page. Most overrides
 * pass a page-level request (sort, filter, refresh, receive focus) on to the grid, and many write
 * trace entry and exit lines around the call. Splitter moves and focus moves are not handled here;
 * they are raised again through base methods, either as a state change holding the grid's new
 * height ratio or as a MoveFocusFromPageArgs naming a target page.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Header;
using TalraBex.DataModel.UIState;
using TalraBex.PageControlLib.PageEventArgs;
using TalraBex.Utils.Trace;

namespace TalraBex.PageControlLib
{

    public class IssueLogPageControl : PageControlBase
    {

        #region Page Controls

        /// <summary>
        /// The field is tagged with the IssueLog control type and a Print attribute with a border
        /// width of 1.
        /// </summary>
        [PageControlTag( eControlType.IssueLog ) ]
        [Print(true, BorderWidth = 1)]
        protected IssueLogGrid usrIssueLog;
        #endregion

        #region Private storage
        /// <summary>
        /// Set in RegisterIssueLogEventHandlers; every grid subscription there except
        /// ScrollControlIntoViewRequested points at this object's methods.
        /// </summary>
        private WeakPageControlContainer mWeakContainer;
        #endregion

        public IssueLogPageControl( ViewState xiViewState ): base( xiViewState )
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":Construct");

            // The grid must exist before the label check below, because GridPageLabel is built
            // from it, and before RegisterIssueLogEventHandlers, which subscribes to its events.
            usrIssueLog = new IssueLogGrid(ShowFormatDialogue, false);
            // A label is added only when the base constructor left none; SetPageLabelButtonStatus
            // casts usrPageLabel to GridPageLabel, so a label of any other type would throw there.
            if (usrPageLabel == null)
                usrPageLabel = new GridPageLabel(usrIssueLog);

            RegisterIssueLogEventHandlers();
        }

        /// <summary>
        /// Clear selection and active row 
        /// </summary>
        public void ClearFocus()
        {
            // Guards against a null grid field; when it is null the call does nothing.
            if (usrIssueLog != null)
            {
                usrIssueLog.ClearSelectedRows();
                usrIssueLog.ClearActiveRow();
            }
        }
        protected override PageHeader usrHeader
        {
            get
            {
                // The header is fetched again on every read rather than cached, using the IssueLog
                // view type and the PageHeader entry of the view state.
                return PageHeader.GetPageHeaderControl(eViewType.IssueLog, mViewState.GetControlState(eControlType.PageHeader), ShowFormatDialogue);
            }
        }

    
        public override void RefreshTokensInPage()
        {
            base.RefreshTokensInPage();
            // The base tokens are refreshed first, then the grid rebuilds its column headers.
            usrIssueLog.RefreshColumnHeaders();
        }
        public override void ChangeColumnSort(GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":ChangeColumnSort");
            usrIssueLog.SortBySelectedColumn(xiSortOrder);
            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":ChangeColumnSort");
        }

        public override void ChangeColumnSortAtPosition(System.Drawing.Point xiPosition, GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":ChangeColumnSortAtPosition");
            usrIssueLog.SortByColumnAtPosition(xiPosition, xiSortOrder);
            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":ChangeColumnSortAtPosition");
        }

        public override void ClearFilters()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":ClearFilters");
            usrIssueLog.ClearAllFilters();
            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":ClearFilters");
        }
  
        public override void RefreshControlFromExistingData(eControlType xiType)
        {
            base.RefreshControlFromExistingData(xiType);

            // Only an IssueLog request reaches the grid; other control types are handled by the
            // base call alone.
            if (xiType == eControlType.IssueLog)
            {
                usrIssueLog.RefreshUIFromExistingData();
            }
        }

        protected void RegisterIssueLogEventHandlers()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":RegisterIssueLogEventHandlers");

            // Each call builds a new container and adds a full set of subscriptions, leaving any
            // earlier ones in place.
            mWeakContainer = new WeakPageControlContainer(this);

            //Hook up generic event handers
            usrIssueLog.OnControlChanged += new TalraBex.ControlLib.TalraBexComplexControlBase.ControlChangedEventHandler(mWeakContainer.ChangeEventHandler);
            usrIssueLog.OnControlComplexEvent += new TalraBex.ControlLib.TalraBexComplexControlBase.ControlComplexEventHandler(mWeakContainer.ComplexEventHandler);
            usrIssueLog.OnControlItemCreated += new TalraBex.ControlLib.TalraBexComplexControlBase.ControlItemCreatedEventHandler(mWeakContainer.CreateEventHandler);
            usrIssueLog.OnControlDestroyed += new TalraBex.ControlLib.TalraBexComplexControlBase.ControlDestroyedEventHandler(mWeakContainer.DestroyEventHandler);
            usrIssueLog.OnControlBatchStart += new TalraBex.ControlLib.TalraBexComplexControlBase.ControlBatchStartEventHandler(mWeakContainer.BatchStartEventHandler);
            usrIssueLog.OnControlBatchEnd += new TalraBex.ControlLib.TalraBexComplexControlBase.ControlBatchEndEventHandler(mWeakContainer.BatchEndEventHandler);
            usrIssueLog.OnControlStateChanged += new TalraBex.ControlLib.TalraBexComplexControlBase.ControlStateChangedEventHandler(mWeakContainer.StateChangedEventHandler);
            usrIssueLog.OnRequestUDSOSave += mWeakContainer.OnRequestUDSOSave;
            usrIssueLog.OnRequestUDSOApply += mWeakContainer.OnRequestUDSOApply;
            usrIssueLog.OnFocusMoveNext += mWeakContainer.FocusMoveNextHandler;
            usrIssueLog.OnFocusMovePrevious += mWeakContainer.FocusMovePreviousHandler;

            // This event is wired straight to this page's private handler rather than through the
            // container.
            usrIssueLog.ScrollControlIntoViewRequested += Grid_ScrollControlIntoViewRequested;

            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":RegisterIssueLogEventHandlers");
        }

        protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":HeaderSplitterMoved");
            base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            ListDictionary stateChanges = new ListDictionary();
            // The property is looked up by name, so renaming HeightRatio on the control state
            // type makes GetProperty return null here.
            PropertyInfo contentHeightProp = usrIssueLog.ControlState.GetType().GetProperty("HeightRatio");
            // The grid gets whatever height the header does not use. For example, a header ratio
            // of 0.25 stores a HeightRatio of 0.75.
            stateChanges.Add(contentHeightProp, 1.0f - xiHeaderHeightRatio);

            // The args carry the grid's ControlState together with the map from the HeightRatio
            // property to its new value, and are raised as this page's own state-change event.
            ControlStateChangedEventArgs stateChangedArgs = new ControlStateChangedEventArgs(usrIssueLog.ControlState, stateChanges);
            FireOnControlStateChanged(this, stateChangedArgs);
            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":HeaderSplitterMoved");
        }

        protected override void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":SetResizeProperties");
            // After the base settings, the grid is anchored on all four sides so it stretches with
            // its container.
            base.SetResizeProperties();

            //Grid
            usrIssueLog.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":SetResizeProperties");
        }



        public override void BindControlItemAssignments(FilterableCollection xiItems)
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":BindControlItemAssignments");

            //If page has not already been bound
            if (RebindIfDataEqual || DataItemsUnchanged(xiItems) == false)
            {
                // Base binding runs only when RebindIfDataEqual is set or DataItemsUnchanged
                // reports a difference; otherwise the call only writes trace lines.
                base.BindControlItemAssignments(xiItems);

            }
   
            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":BindControlItemAssignments");
        }

        /// <summary>
        /// Copies the grid's restore-enabled and saved flags onto the label's restore button.
        /// </summary>
        public override void SetPageLabelButtonStatus()
        {
            ((GridPageLabel)usrPageLabel).SetRestoreUDSOEnabled(usrIssueLog.RestoreUDSOEnabled, usrIssueLog.UDSOSaved);
        }

        protected override void CreatePanelControls()
        {
            Trace.Write(eTraceLevel.METHOD_ENTRY, "PV:" + Name + ":CreatePanelControls");
            base.CreatePanelControls();

            //Create Contents
            usrIssueLog.Dock = DockStyle.Fill;
            usrIssueLog.Name = "usrIssueLog";
            // With Dock set to Fill, the grid takes the whole contents panel.
            pnlContents.Controls.Add(usrIssueLog);

            Trace.Write(eTraceLevel.METHOD_EXIT, "PV:" + Name + ":CreatePanelControls");
        }

        public override TalraBexComplexControlBase[] ComplexControls()
        {
            // The header comes first, then the grid; the header is read through the usrHeader
            // getter, so each call fetches it again.
            return (new TalraBexComplexControlBase[]
                                              { 
                                                  usrHeader,
                                                  usrIssueLog
                                              }
                   );
        }

        public void HideUDSOControls()
        {
            // Marking the settings as saved and disabling restore, then refreshing the label,
            // leaves the label's restore button disabled.
            usrIssueLog.UDSOSaved = true;
            usrIssueLog.RestoreUDSOEnabled = false;
            SetPageLabelButtonStatus();
        }

        public override void FocusMoveNextHandler(object sender, EventArgs e)
        {
            // Forward moves pass mPageNumber unchanged with an empty rectangle. With mPageNumber
            // 3, this passes 3, the previous handler passes 1 and a scroll request passes 2.
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber, System.Drawing.Rectangle.Empty));
        }

        public override void FocusMovePreviousHandler(object sender, EventArgs e)
        {
            // The backward move subtracts two from mPageNumber, one more than the scroll request
            // does.
            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber - 2, System.Drawing.Rectangle.Empty));
        }

        private void Grid_ScrollControlIntoViewRequested(object sender, ScrollControlIntoViewArgs e)
        {
            var visibleRect = e.VisibleRect;
            // The rectangle's location is in grid coordinates; going through screen coordinates
            // turns it into page coordinates. If the grid sits at (0, 40) in the page, (10, 5)
            // becomes (10, 45), and the size is left as it is.
            var controlLoc = usrIssueLog.PointToScreen(visibleRect.Location);
            visibleRect.Location = this.PointToClient(controlLoc);

            FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(mPageNumber - 1, visibleRect));
        }

        public override void ReceiveFocus(bool xiAtStart)
        {
            // Both branches hand the flag's own value to the grid.
            if (xiAtStart)
            {
                usrIssueLog.ReceiveFocus(true);
            }

            else
            {
                usrIssueLog.ReceiveFocus(false);
            }
        }

        protected override void PerformanceImagesChanged()
        {
            // The base update runs first; passing true to Invalidate also repaints the grid's
            // child controls.
            base.PerformanceImagesChanged();
            usrIssueLog.Invalidate(true); // Column headers are drawn with images
        }
    }
}
