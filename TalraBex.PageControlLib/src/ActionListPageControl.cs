/*
 * Hosts an action list grid under a shared page header and forwards the page framework's sort,
 * filter, refresh, focus and font requests to that grid. The constructor builds the grid, adds a
 * grid page label when none exists yet, and subscribes the grid's events, most of them to handlers
 * on a WeakPageControlContainer. When the header splitter moves, the grid's new height ratio is
 * reported as a control state change event. Scroll and focus requests from the grid become page
 * focus events whose page value is derived from mPageNumber. CreatePanelControls later docks the
 * grid into the contents panel.
 */
using System;
using System.Collections.Specialized;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using TalraBex.Common;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Header;
using TalraBex.DataModel.UIState;
using TalraBex.Language;
using TalraBex.Utils.Trace;

namespace TalraBex.PageControlLib
{
    public class ActionListPageControl : PageControlBase
    {
        [PrintAttribute(true, BorderWidth = 1)]
        [PageControlTag(eControlType.cActionListGrid)]
        protected ActionListGrid usrActionList;
        /// <summary>
        /// Set by RegisterActionListEventHandlers, which creates a new container on each call.
        /// Every grid event it subscribes, except ScrollControlIntoViewRequested, goes to a handler
        /// on this container rather than on the page.
        /// </summary>
        private WeakPageControlContainer mWeakContainer;

        public ActionListPageControl(ViewState xiViewState)
            : base(xiViewState)
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            // Create a new action list grid control
            usrActionList = new ActionListGrid(ShowFormatDialogue, false);

            // The grid must be created first because GridPageLabel takes it. A label that is
            // already set is kept, but SetPageLabelButtonStatus casts the label to GridPageLabel,
            // so that cast relies on it being one.
            if (usrPageLabel == null)
            {
                usrPageLabel = new GridPageLabel(usrActionList);
            }

            // Registration subscribes to usrActionList's events, so it has to run after the grid
            // is created.
            RegisterActionListEventHandlers();
        } // New

        protected override PageHeader usrHeader
        {
            get
            {
                // Each read fetches the header control with the current header state from
                // mViewState. The value is not cached, and ComplexControls reads it on every call.
                return PageHeader.GetPageHeaderControl(eViewType.cActionList,
                    mViewState.GetControlState(eControlType.cHeader),
                    ShowFormatDialogue);
            }
        } // usrHeader

        public override void RefreshTokensInPage()
        {
            base.RefreshTokensInPage();
            // The grid's column header text is built from tokens, so it is refreshed after the
            // base refreshes the page's own tokens.
            usrActionList.RefreshColumnHeaders();
        } // RefreshTokensInPage

        public override void ChangeColumnSort(GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            this.usrActionList.SortBySelectedColumn(xiSortOrder);

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // ChangeColumnSort

        public override void ChangeColumnSortAtPosition(Point xiPosition,
            GridControlState.eSortOrder xiSortOrder)
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            this.usrActionList.SortByColumnAtPosition(xiPosition, xiSortOrder);

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // ChangeColumnSortAtPosition

        public override void ClearFilters()
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            this.usrActionList.ClearAllFilters();

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // ClearFilters

        public override void RefreshControlFromExistingData(eControlType xiType)
        {
            base.RefreshControlFromExistingData(xiType);

            // Only the grid type leads to a grid refresh. The base handles every other control
            // type.
            if (xiType == eControlType.cActionListGrid)
            {
                usrActionList.RefreshUIFromExistingData();
            }
        } // RefreshControlFromExistingData


        protected void RegisterActionListEventHandlers()
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            // A new container replaces the field, so calling this a second time subscribes a
            // second set of handlers.
            mWeakContainer = new WeakPageControlContainer(this);

            usrActionList.OnControlChanged +=
                mWeakContainer.ChangeEventHandler;

            usrActionList.OnControlComplexEvent +=
                mWeakContainer.ComplexEventHandler;

            usrActionList.OnControlItemCreated +=
                mWeakContainer.CreateEventHandler;

            usrActionList.OnControlDestroyed +=
                mWeakContainer.DestroyEventHandler;

            usrActionList.OnControlBatchStart +=
                mWeakContainer.BatchStartEventHandler;

            usrActionList.OnControlBatchEnd +=
                mWeakContainer.BatchEndEventHandler;

            usrActionList.OnControlStateChanged +=
                mWeakContainer.StateChangedEventHandler;

            usrActionList.OnRequestUDSOSave +=
                mWeakContainer.OnRequestUDSOSave;

            usrActionList.OnRequestUDSOApply +=
                mWeakContainer.OnRequestUDSOApply;

            usrActionList.OnRequestUDSOImport +=
                mWeakContainer.OnRequestUDSOImport;

            usrActionList.OnFocusMoveNext +=
                mWeakContainer.FocusMoveNextHandler;

            usrActionList.OnFocusMovePrevious +=
                mWeakContainer.FocusMovePreviousHandler;

            usrActionList.ScrollControlIntoViewRequested +=
                Grid_ScrollControlIntoViewRequested;

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // RegisterActionListEventHandlers


        protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            ListDictionary propertyValues = new ListDictionary();
            // The property is looked up by name at run time, so renaming HeightRatio on the
            // grid's control state makes prop null, and that null is what gets stored as the key.
            PropertyInfo prop = this.usrActionList.ControlState.GetType().GetProperty("HeightRatio");

            // The header ratio and the grid ratio add up to 1, so a header ratio of 0.25 stores
            // 0.75 as the grid's HeightRatio.
            propertyValues.Add(prop, 1f - xiHeaderHeightRatio);

            ControlStateChangedEventArgs args = new ControlStateChangedEventArgs(this.usrActionList.ControlState,
                propertyValues);
            // The new ratio goes out as a state changed event that carries the grid's control
            // state. The ratio is not written to that state here.
            FireOnControlStateChanged(this, args);

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // HeaderSplitterMovedInternal


        protected override void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            base.SetResizeProperties();

            // Anchoring to all four edges makes the grid stretch and shrink with the page.
            this.usrActionList.Anchor = AnchorStyles.Top
                | AnchorStyles.Bottom | AnchorStyles.Left
                | AnchorStyles.Right;

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // SetResizeProperties


        public override void BindControlItemAssignments(FilterableCollection xiItems)
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            // Binding is skipped when the items match what is already bound, unless
            // RebindIfDataEqual forces a rebind.
            if (RebindIfDataEqual || !DataItemsUnchanged(xiItems))
            {
                base.BindControlItemAssignments(xiItems);
            }

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // BindControlItemAssignments


        /// <summary>
        /// Copies the grid's RestoreUDSOEnabled and UDSOSaved flags onto the buttons of the grid
        /// page label.
        /// </summary>
        public override void SetPageLabelButtonStatus()
        {
            ((GridPageLabel)this.usrPageLabel).SetRestoreUDSOEnabled(this.usrActionList.RestoreUDSOEnabled,
                this.usrActionList.UDSOSaved);
        } // SetPageLabelButtonStatus


        protected override void CreatePanelControls()
        {
            Trace.Write(eTraceLevel.cMETHOD_ENTRY, "");

            base.CreatePanelControls();

            this.usrActionList.Dock = DockStyle.Fill;
            this.usrActionList.Name = "Complex Action List Control";
            // The grid is added after the base creates the panel controls, and Fill docking gives
            // it all of pnlContents.
            this.pnlContents.Controls.Add(this.usrActionList);

            Trace.Write(eTraceLevel.cMETHOD_EXIT, "");
        } // CreatePanelControls

        public override TalraBexComplexControlBase[] ComplexControls()
        {
            // The header comes first, then the grid.
            return new TalraBexComplexControlBase[] { usrHeader, usrActionList };
        } // ComplexControls

        public override void FocusMoveNextHandler(object sender,
            EventArgs e)
        {
            // With mPageNumber 3, this sends 3. FocusMovePreviousHandler sends 1 and a scroll
            // request sends 2, so each of the three handlers uses a different offset.
            FireOnMoveFocusToNewPage(this, new TalraBex.PageControlLib.PageEventArgs.MoveFocusFromPageArgs(mPageNumber, Rectangle.Empty));
        } // FocusMoveNextHandler

        public override void FocusMovePreviousHandler(object sender,
            EventArgs e)
        {
            FireOnMoveFocusToNewPage(this, new TalraBex.PageControlLib.PageEventArgs.MoveFocusFromPageArgs(mPageNumber - 2, Rectangle.Empty));
        } // FocusMovePreviousHandler

        private void Grid_ScrollControlIntoViewRequested(object sender,
            ScrollControlIntoViewArgs e)
        {
            Rectangle rect = e.VisibleRect;
            // The rectangle comes in grid coordinates. It is mapped through screen coordinates
            // into this page's client coordinates, and its size stays the same.
            Point po = this.usrActionList.PointToScreen(rect.Location);

            rect.Location = this.PointToClient(po);

            // Uses mPageNumber - 1, the value that lies between the ones sent by the next and
            // previous focus handlers.
            FireOnMoveFocusToNewPage(this, new TalraBex.PageControlLib.PageEventArgs.MoveFocusFromPageArgs(mPageNumber - 1, rect));
        } // Grid_ScrollControlIntoViewRequested

        public override void ReceiveFocus(bool xiAtStart)
        {
            // Passes the flag straight through: true focuses the grid at its start, false at its
            // end.
            if (xiAtStart)
            {
                usrActionList.ReceiveFocus(true);
            }
            else
            {
                usrActionList.ReceiveFocus(false);
            }
        } // ReceiveFocus

        public void HideUDSOControls()
        {
            // Marking the UDSO as saved and disabling restore, then pushing both flags to the
            // label, greys out the label's UDSO buttons.
            usrActionList.UDSOSaved = true;
            usrActionList.RestoreUDSOEnabled = false;
            SetPageLabelButtonStatus();
        } // HideUDSOControls

        public void ClearFocus()
        {
            // Does nothing when the grid is null. Otherwise it clears the selected rows and then
            // the active row.
            if (this.usrActionList != null)
            {
                this.usrActionList.ClearSelectedRows();
                this.usrActionList.ClearActiveRow();
            }
        } // ClearFocus

        protected override void PerformanceImagesChanged()
        {
            base.PerformanceImagesChanged();
            // Invalidate(true) also repaints the grid's child controls, so the changed images are
            // redrawn everywhere.
            this.usrActionList.Invalidate(true);
        } // PerformanceImagesChanged

        protected override void OnProjectFontChangedHandler(object sender,
            EventArgs e)
        {
            // A font change that arrives after the page is disposed is ignored, so neither the
            // base nor the grid's editors are touched.
            if (!this.IsDisposed)
            {
                base.OnProjectFontChangedHandler(sender, e);
                this.usrActionList.RefreshEditorControls();
            }
        } // OnProjectFontChangedHandler

    } // ActionListPageControl
}
