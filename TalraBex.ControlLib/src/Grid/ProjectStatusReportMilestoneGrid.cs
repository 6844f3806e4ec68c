using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.UIState;

using TalraBex.Controller;


using TalraBex.ConfigLibrary;
using TalraBex.Language;
using TalraBex.ResizeLib;
using TalraBex.Common;

using P = TalraBex.Pagination;

namespace TalraBex.ControlLib.Grid
{
    /// <summary>
    /// A grid for milestone view on the status report dialogue on the main project status report
    /// </summary>
    public class ProjectStatusReportMilestoneGrid : GridBase
    {
        /// <summary>
        /// Fired when the user requests the control to request that the PSR dialogue is shown, but focused on 
        /// a different control.
        /// </summary>
        public event EventHandler PSRDialogueViewRequested;

        /// <summary>
        /// Set while column widths are being refreshed.
        /// </summary>
        private bool mRefreshing;

        /// <summary>
        /// The active grid column.
        /// </summary>
        private GridControlState.eColumnName mActiveColumn;

        /// <summary>
        /// Whether a selection update is in progress.
        /// </summary>
        private bool mUpdatingSelection;

        /// <summary>
        /// The active row ID.
        /// </summary>
        private static int mActiveRowId;

        /// <summary>
        /// Column helper for manual column construction.
        /// </summary>
        protected static GridBaseColumnHelper mColumnHelper;

        /// <summary>
        /// The title label shown above the grid.
        /// </summary>
        private Label lblTitle;

        /// <summary>
        /// A label used to display a 'No data available' label that takes up the whole space of the control
        /// </summary>
        private Label lblNoDataLabel = new Label();

        /// <summary>
        /// Constructor for MilestoneGrid
        /// </summary>
        /// <param name="xiFormatDialogue">Format Dialogue to control this Control</param>
        /// <param name="xiPaginationGrid">Is this a pagination grid?</param>
        public ProjectStatusReportMilestoneGrid(FormatDialogueDisplay xiFormatDialogue, bool xiPaginationGrid)
            : base(xiFormatDialogue, xiPaginationGrid)
        {
            // The grid is taken off Fill docking before the title is docked to the top, then set
            // back to Fill. Docking is laid out in reverse order of the Controls collection, so
            // this ordering keeps the title above the grid.
            mGrid.Dock = DockStyle.None;

            lblTitle = new Label();
            this.Controls.Add(lblTitle);
            lblTitle.Top = 0;
            lblTitle.Height = 20;
            lblTitle.Dock = DockStyle.Top;
            lblTitle.Text = "";
            lblTitle.TextAlign = ContentAlignment.MiddleLeft;

            mGrid.Dock = DockStyle.Fill;

            this.mGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            
            mGrid.DisplayLayout.Override.FilterUIType = FilterUIType.Default;
			mGrid.DisplayLayout.Override.AllowColMoving = AllowColMoving.NotAllowed;
			mGrid.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			mGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;

            this.mGrid.DoubleClickHeader += new DoubleClickHeaderEventHandler(mGrid_DoubleClickHeader);

            this.lblTitle.DoubleClick += new EventHandler(lblTitle_DoubleClick);
            this.lblNoDataLabel.Visible = false;

            this.lblTitle.SizeChanged += new EventHandler(lblTitle_SizeChanged);
            // The no data label text comes from the string cache when the grid is built. It is not
            // reloaded if the language changes later.
            this.lblNoDataLabel.Text = StringCache.Instance["StatusReportNoMilestoneDataTag"];

            this.Controls.Add(lblNoDataLabel);
        }

        /// <summary>
        /// Updates the state of the control based on the state settings passed in.
        /// </summary>
        /// <param name="xiState">
        /// New state of the RAG control. 
        /// </param>
        public override void UpdateControlState(ControlState xiState)
        {            
            base.UpdateControlState(xiState);

            // update the fonts on the PSR dialogue titles.
            lblTitle.Height = (int)(ProjectStatusReportControlState.HeaderRatio * ResizeManager.SlideSize.Height);

            if (!mIsPaginationGrid)
            {
                // A report that is not saved makes only columns with an editor control editable. A
                // saved report locks every column and uses the editable colour for disabled cells
                // too, so locked cells do not look greyed.
                if (this.ProjectStatusReportControlState.StatusReport.SaveState != eStatusReportSaveState.ReportSaved)
                {
                    if(this.mGrid.DisplayLayout.Bands != null && this.mGrid.DisplayLayout.Bands.Count > 0)
                    {
                        foreach (UltraGridColumn ugc in this.mGrid.DisplayLayout.Bands[0].Columns)
                        {
                            if(ugc.EditorControl != null)
                            {        
                                ugc.CellActivation = Activation.AllowEdit;
                            }
                        }
                    }
                    // The non-editable colour only shows on cells that are disabled, for example
                    // shadow milestones or columns without an editor.
                    this.mGrid.DisplayLayout.Override.CellAppearance.BackColor = CustomSettings.Colours.StatusReportEditableBack;
                    this.mGrid.DisplayLayout.Override.CellAppearance.BackColorDisabled = CustomSettings.Colours.StatusReportNonEditableBack;
                    mGrid.Refresh();
                }
                else
                {
                    if(this.mGrid.DisplayLayout.Bands != null && this.mGrid.DisplayLayout.Bands.Count > 0)
                    {
                        foreach (UltraGridColumn ugc in this.mGrid.DisplayLayout.Bands[0].Columns)
                        {
                            ugc.CellActivation = Activation.NoEdit;
                        }
                    }
                    this.mGrid.DisplayLayout.Override.CellAppearance.BackColor = CustomSettings.Colours.StatusReportEditableBack;
                    this.mGrid.DisplayLayout.Override.CellAppearance.BackColorDisabled = CustomSettings.Colours.StatusReportEditableBack;
                    mGrid.Refresh();
                }
            }
        }

        /// <summary>
        /// Grid based type formats are not really applicable.
        /// </summary>
        public override ControlFormatButtonInfo[] FormatButtons
        {
            get { return new ControlFormatButtonInfo[0]; }
        }

        /// <summary>
        /// Cancel all sorting on the grid - there must not be sorted!
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void mGrid_BeforeSortChange (object sender,
                                                        BeforeSortChangeEventArgs e)
        {
            //Control any sorting
            e.Cancel = true;
        }

        #region Column Widths

        /// <summary>
        /// If this is the first time this control has been shown, set up the column widths based on programmed 
        /// defaults.
        /// </summary>
        public void RefreshColumnWidths()
        {
            if(!mRefreshing)
            {   
                try
                {
                    // This flag stops re-entry. Setting a column width can raise column events,
                    // such as the position-changed handler, which would call back into this
                    // method.
                    mRefreshing = true;
                    // run through all columns in the first band and resize them.
                    int percentageUsed = 0;

                    // The future milestone widths are the default. Only the CurrentMilestones sub
                    // type switches to the current set.
                    float[] widths = ((ProjectStatusReportControlState)mControlState).FutureMilestonesColumnWidths;

                    if(SubControlType == P.ProjectStatusReportControlItemAssignment.eSubControlType.CurrentMilestones)
                    {
                        widths = ((ProjectStatusReportControlState)mControlState).CurrentMilestonesColumnWidths;
                    }

                    if (widths != null && mGrid.DisplayLayout.Bands.Count > 0)
                    {
                        for (int i = 0; i < mGrid.DisplayLayout.Bands[0].Columns.Count && i < widths.Length; i++)
                        {
                            // Zero, negative and infinite fractions are skipped, so that column
                            // keeps its existing width and adds nothing to the running total.
                            if (widths[i] > 0 && !float.IsInfinity(widths[i]))
                            {
                                // Each width is a fraction of the control width. For example, a
                                // control 800 wide with a fraction of 0.25 gives a column of 200.
                                int w = (int)(this.Width * widths[i]);


                                // The running total is capped at the inner grid width. For
                                // example, with a grid 600 wide, 500 already used and a next
                                // column of 200, that column gets only 100. Every column after it
                                // then gets 0.
                                if (percentageUsed + w > mGrid.Width)
                                {
                                    w = mGrid.Width - percentageUsed;
                                }
                                mGrid.DisplayLayout.Bands[0].Columns[i].Width = w;
                                percentageUsed += w;
                            }
                        }
                    }
                }
                finally
                {
                    mRefreshing = false;
                }
            }
        }

        /// <summary>
        /// If this is the first time this control has been shown, set up the column widths based on programmed 
        /// defaults.
        /// </summary>
        /// <param name="xiColumnWidths">A set of column to optionally supply rather than use the defaults specified in the original constructor.</param>
        public void RefreshColumnWidths(float[] xiColumnWidths)
        {
            if(!mRefreshing)
            {
                try
                {
                    mRefreshing = true;
                    // run through all columns in the first band and resize them.
                    if (xiColumnWidths != null && mGrid.DisplayLayout.Bands.Count > 0)
                    {
                        for (int i = 0; i < mGrid.DisplayLayout.Bands[0].Columns.Count && i < xiColumnWidths.Length; i++)
                        {
                            // Unlike the overload without arguments, this one applies every
                            // fraction as given. There is no check for zero, infinity or overflow
                            // past the grid width.
                            mGrid.DisplayLayout.Bands[0].Columns[i].Width = (int)(this.Width * xiColumnWidths[i]);
                        }
                    }
                }
                finally
                {
                    mRefreshing = false;
                }
            }
        }
        #endregion Column Widths

        /// <summary>
        /// Gets the highest ID available for events (use accross applicable controls to ensure
        /// no ID's crash on remapping.
        /// </summary>
        /// <returns>The map</returns>
        protected override int GetMaxRowId()
        {
            int maxId = 0;
            // Only milestone events count toward the maximum ID. With no milestones the result is
            // 0.
            foreach (TalraBex.DataModel.Objects.ReadOnly.IEventRO i in Interface.Instance.CurrentProject.Events)
            {
                if (i.Id > maxId && i.EventType == eEventType.Milestone)
                {
                    maxId = i.Id;
                }
            }
            return maxId;
        }

        #region EditableText Management

        /// <summary>
        /// Used by the GridBase editing controls to assign values back to the grid
        /// once the have been set with the GetEditableText function.
        /// </summary>
        /// <param name="xiTextToSet">New value</param>
        /// <param name="xiExecuteAsBatch">Call should be treated as part of a batch.</param>
        public override void SetText(EditableText xiTextToSet, bool xiExecuteAsBatch)
        {
            UltraGridCell ugc = xiTextToSet.Identifier as UltraGridCell;
            if (ugc != null)
            {
                UltraGridRow ugr = ugc.Row;
                ugc.Value = xiTextToSet.Text;
            }
        }

        /// <summary>
        /// Used by the GridBase editing controls to set values which will then be edited on
        /// them and then reassigned with SetEditableText.
        /// </summary>
        /// <returns>Current values in the grid</returns>
        public override EditableText[] GetText()
        {
            ArrayList ret = new ArrayList();
            foreach (UltraGridRow ugr in mGrid.Rows)
            {
                    foreach (UltraGridCell i in ugr.Cells)
                    {
                        if (i.CanEnterEditMode)
                        {
                            // A cell whose Value is null would throw in ToString. Bound cells
                            // normally hold DBNull instead of null.
                            ret.Add(new EditableText(i.Value.ToString(), i));
                        }
                    }
            }
            EditableText[] temp = new EditableText[ret.Count];
            ret.CopyTo(temp);
            return temp;
        }
        #endregion


        /// <summary>
        /// Prints out the status project report grid based on the supplied graphics objects.
        /// </summary>
        /// <param name="xiGraphics">Graphics object to interface with the renderer</param>
        /// <param name="xiTarget">Target rectangle to print within</param>
        public override void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
        {
            // depending on how the slide is scaled, we should scale the way we print the main grid as well.
            float ratio = (float)xiTarget.Width / (float)this.Width;

            Point p = xiTarget.Location;
            p.Offset((int)((this.lblTitle.Left) * ratio), (int)((this.lblTitle.Top) * ratio));

            xiTarget.Location.Offset((int)((this.lblNoDataLabel.Left) * ratio), (int)((this.lblNoDataLabel.Top) * ratio));

            int totalGridHeight = (int)(mGrid.Top * ratio);
            // The print area starts below the grid's top edge, so the title strip is left out of
            // the grid output.
            xiTarget.Y += totalGridHeight;
            xiTarget.Height -= totalGridHeight;
            // A hidden grid, shown as the no data state, prints nothing in the grid area.
            if (mGrid.Visible)
            {
                base.PrintControl(xiGraphics, xiTarget);
            }
        }

        /// <summary>
        /// Binds a data collection (specific to the grid) to the grid for display.
        /// </summary>
        /// <param name="xiData">Data collection</param>
        public override void BindData(TalraBex.Common.FilterableCollection xiData)
        {
            base.BindData(xiData);

            // allow for multiple header lines for the status report.
            mGrid.DisplayLayout.Bands[0].ColHeaderLines = 3;
            mGrid.DisplayLayout.Bands[0].Header.Appearance.TextHAlign = HAlign.Center;

            mGrid.DisplayLayout.Override.CellAppearance.ForeColorDisabled = CustomSettings.Colours.DefaultItemText;

            // The no data label is used only when the collection has exactly one item and that
            // item asks for it. The first item must be a ProjectStatusReportControlItemAssignment
            // or the cast throws.
            if (xiData.Count == 1 && ((P.ProjectStatusReportControlItemAssignment)xiData[0]).ShowNoDataLabel)
            {
                this.lblNoDataLabel.Visible = true;
                this.mGrid.Visible = false;
            }
            else
            {
                this.mGrid.Visible = true;
                this.lblNoDataLabel.Visible = false;
            }

            // FormatCells runs after binding because cell appearance and activation are set on the
            // rows that exist at that moment. Rows bound later do not get this formatting.
            FormatCells();
        }

        /// <summary>
        /// M-Gridbasesv grid should not be available as a place to add in new objects, return false.
        /// </summary>
        public override bool GridSupportsCreate
        {
            get { return false; }
        }

        /// <summary>
        /// Set up conditional formatting for relevant cells in the grid.
        /// </summary>
        private void FormatCells()
        {
            // Run through each row to set the appearance of the 'Slippage' cells.
            foreach (UltraGridRow ugr in mGrid.Rows)
            {
                // set the forered/backcolour for the cells displaying the 'due date Slippage'
                // for each cell, look to see if it's overdue or slippage is set for the status report.
                if (!(ugr.Cells[(GridControlState.eColumnName.DueDateSlip).ToString()].Value is DBNull))
                {
                    // The slip value is cast straight to int, so the DueDateSlip column must hold
                    // integers. Any other non-null type throws here.
                    if ((int)ugr.Cells[(GridControlState.eColumnName.DueDateSlip).ToString()].Value > 0)
                    {
                        ugr.Cells[GridControlState.eColumnName.DueDateSlip.ToString()].Appearance.BackColor = CustomSettings.Colours.StatusReportOverdueSlippageBack;
                        ugr.Cells[GridControlState.eColumnName.DueDateSlip.ToString()].Appearance.ForeColor = CustomSettings.Colours.StatusReportOverdueSlippageText;
                    }
                    else
                    {
                        // A slip of zero or less resets the background to the row colour. This
                        // undoes the overdue highlight left from an earlier pass.
                        ugr.Cells[GridControlState.eColumnName.DueDateSlip.ToString()].Appearance.BackColor = ugr.Appearance.BackColor;
                    }

                    // now set all cells to be readonly for shadow milestones
                    ReportMilestone checkItem = GetDataObjectFromRowIndex(ugr.Index) as ReportMilestone;

                    if (checkItem != null && checkItem.IsShadowMilestone)
                    {
                        foreach (UltraGridCell ugc in ugr.Cells)
                        {
                            // Activation on the cell locks the shadow milestone whatever the
                            // column level CellActivation says in UpdateControlState.
                            ugc.Activation = Activation.NoEdit;
                        }
                    }
                }
            }

            mGrid.Refresh();
        }
        
        /// <summary>
        /// Active grid column - used when changes are made so updates colour appropriately
        /// </summary>
        public override GridControlState.eColumnName ActiveColumn
        {
            get
            {
                return mActiveColumn;
            }
            set
            {
                mActiveColumn = value;
            }
        }

        /// <summary>
        /// Active row ID - used when rows are updated from within the object so don't get refreshed.
        /// </summary>
        public override int ActiveRowId
        {
            get
            {
                return mActiveRowId;
            }
            set
            {
                // The backing field is static, so setting the active row on one instance changes
                // it for every milestone grid.
                mActiveRowId = value;
            }
        }

        /// <summary>
        /// Do not allow editing!
        /// </summary>
        protected override bool ActivateCell
        {
            get
            {
                return false;//Programmatic property, if false grid behaves one way, if true other
            }
            set { } //Required by property type, this is not programmatic    
        }

        /// <summary>
        /// Track which rows are selected
        /// </summary>
        public override ArrayList SelectedRows
        {
            get { return null; }
        }

        /// <summary>
        /// Add row to selected row collection
        /// </summary>
        /// <param name="xiItem">Item to track</param>
        public override void AddSelectedRow(IProjectDataObjectBaseRO xiItem)
        {
        }

        /// <summary>
        /// Remove selected row from collection
        /// </summary>
        /// <param name="xiItem">Item to remove</param>
        public override void RemoveSelectedRow(IProjectDataObjectBaseRO xiItem)
        {
        }

        /// <summary>
        /// Redundant for this control
        /// </summary>
        public override void FireRowUpdateRequired(bool xiRequestScroll)
        {
        }

        /// <summary>
        /// Fit data to the space
        /// </summary>
        public override void FitDataToSpaceAvailable()
        {
        }

        /// <summary>
        /// Get the largest allowed row height
        /// controls based on available space
        /// </summary>
        public override int MaxRowHeight
        {
            get
            {
                int max = 0;
                if (mIsPaginationGrid)
                {
                    Size fixedSlideSize = ResizeManager.FixedSlideSize;

                    // Five percent of the slide height is kept as a margin. For example, a slide
                    // 800 high gives 760 before the header is taken off.
                    max = (int)(fixedSlideSize.Height * 0.95f);
                }
                else
                {
                    max = (int)(ResizeManager.SlideSize.Height * 0.95f);
                }

                max -= HeaderHeight();

                string fontFamilyName = Interface.Instance.CurrentProject.ProjectFontName;
                float fontSize = 12f;
                Font f = new Font(fontFamilyName, fontSize, FontHelper.Style(fontFamilyName, FontStyle.Bold));
                using (f)
                {
                    // Room is kept for a 12 point bold title of about 1.9 lines. The font is
                    // disposed straight after it is measured.
                    max -= (int)((ResizeManager.GetFontSizeInPoints(f, mIsPaginationGrid)) * 1.9f);
                }

                // The remaining height is split four ways, less 4 each. For example, 400 left
                // gives a maximum of 96.
                return (max / 4) - 4;
            }
        }
        

        /// <summary>
        /// Updates the selected rows ()
        /// </summary>
        public override void ClearSelectedRows()
        {
        }

        /// <summary>
        /// Environment update method
        /// </summary>
        /// <param name="sender">Event generator</param>
        /// <param name="e">Event args</param>
        public override void UpdateSelection(object sender, SelectionChangedArgs e)
        {
        }

        /// <summary>
        /// No checks for updates going on currently
        /// </summary>
        public override bool UpdatingSelection
        {
            get { return mUpdatingSelection; }
        }

        /// <summary>
        /// Column names helper for manual column construction
        /// </summary>
        public override GridBaseColumnHelper ColumnHelper
        {
            get
            {
                if (mColumnHelper == null)
                {
                    // The column helper is static and made on first use, so every instance of this
                    // grid shares one helper.
                    mColumnHelper = new ProjectStatusReportMilestoneColumnHelper();
                }
                return mColumnHelper;
            }
        }

        /// <summary>
        /// Control type identifier
        /// </summary>
        public override eControlType ControlType
        {
            get { return eControlType.ProjectStatusReportMilestoneGrid; }
        }

        /// <summary>
        /// Set controlaccepts
        /// </summary>
        protected override void SetControlAccepts()
        {
            ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.None;
        }

        /// <summary>
        /// Performs an add based on a mouse move operation
        /// </summary>
        /// <param name="X">X Position</param>
        /// <param name="Y">Y Position</param>
        protected override void PerformAdd(int X, int Y)
        {
        }
        
        /// <summary>
        /// Set up the active control type
        /// </summary>
        protected override void SetActiveControlType()
        {
            ApplicationStateManager.Instance.ActiveControl = eControlType.ProjectStatusReportMilestoneGrid;
        }

        /// <summary>
        /// Activate cell
        /// </summary>
        protected static bool mActivateCell = false;

        /// <summary>
        /// Project status report settings
        /// </summary>
        private ProjectStatusReportControlState ProjectStatusReportControlState
        {
            get { return mControlState as ProjectStatusReportControlState; }
            set { mControlState = value; }
        }

        /// <summary>
        /// Gets the height of the status report's header.
        /// </summary>
        public int TitleHeight
        {
            get { return this.lblTitle.Height; }
        }

        /// <summary>
        /// Title text for this grid.
        /// </summary>
        public string TitleText
        {
            get { return this.lblTitle.Text; }
            set { this.lblTitle.Text = value; }
        }

        /// <summary>
        /// Title font for this grid.
        /// </summary>
        public Font TitleFont
        {
            get { return this.lblTitle.Font; }
            set
            {
                this.lblTitle.Font = value;
                // The title and the no data notice always share one font.
                this.lblNoDataLabel.Font = value;
            }
        }

        /// <summary>
        /// When the column position is changed on this grid, the changes to the column positions need to 
        /// be saved into the correct location.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void mGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            base.mGrid_AfterColPosChanged(sender, e);

            // While widths are being refreshed, the handler does not run again. This keeps a width
            // change from looping back into a further refresh.
            if(!mRefreshing && e.ColumnHeaders.Length > 0 && e.ColumnHeaders[0] != null)
            {
                RefreshColumnWidths(SubControlType == P.ProjectStatusReportControlItemAssignment.eSubControlType.CurrentMilestones ? 
                    ProjectStatusReportControlState.CurrentMilestonesColumnWidths : 
                    ProjectStatusReportControlState.FutureMilestonesColumnWidths);
            }
        }

        /// <summary>
        /// The sub control type.
        /// </summary>
        public TalraBex.Pagination.ProjectStatusReportControlItemAssignment.eSubControlType SubControlType
        {
            get { return mSubControlType; }
            set { mSubControlType = value; }
        }

        /// <summary>
        /// The title background colour.
        /// </summary>
        public Color TitleBackColor
        {
            get { return this.lblTitle.BackColor; }
            // The text colour is chosen from the new background, so the title stays readable on
            // any back colour.
            set { this.lblTitle.BackColor = value; this.lblTitle.ForeColor = CustomSettings.Colours.GetSuitableTextColour(value); }
        }

        /// <summary>
        /// Resize the label with the main grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblTitle_SizeChanged(object sender, EventArgs e)
        {
            // The no data label sits just below the title and takes the title's width and height.
            // It is not sized to fill the grid area.
            this.lblNoDataLabel.Top = this.lblTitle.Bottom;
            this.lblNoDataLabel.Height = this.lblTitle.Height;
            this.lblNoDataLabel.Width = this.lblTitle.Width;
        }

        /// <summary>
        /// Is this grid the due milestones grid? this changes the colours.
        /// </summary>
        public bool IsDueMilestonesGrid 
        { 
            get { return mIsDueMilestonesGrid; }
            set { mIsDueMilestonesGrid = value; }
        }

        /// <summary>
        /// The sub-type of this control.
        /// </summary>
        private P.ProjectStatusReportControlItemAssignment.eSubControlType mSubControlType;

        private bool mIsDueMilestonesGrid;

        /// <summary>
        /// When acitvate is fired on the parent grid, set to current position here.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnStoredCellActivateRequired(EventArgs e)
        {
            EventHandler toInvokeStored = StoredCellActivateRequired;
            if (toInvokeStored != null)
            {
                // Event last fire list for recycle handling
                toInvokeStored(this, e);
            }
        }

        /// <summary>
        /// Fired when the stored grid cell is activated
        /// </summary>
        public static event EventHandler StoredCellActivateRequired;

        /// <summary>
        /// Disconnects the stored cell activation handler and tidies up the base grid.
        /// </summary>
        public override void TidyUp()
        {
            // The event is static. Unhooking it here and again in Dispose keeps the static list
            // from holding on to a control that has been tidied up.
            StoredCellActivateRequired -= GridBase_StoredCellActivateRequired;
            base.TidyUp();
        }

        /// <summary>
        /// Connect any cell activation events required.
        /// </summary>
        /// <param name="xiPaginationGrid">Is this a pagination grid</param>
        protected override void ConnectCellActivateEvents(bool xiPaginationGrid)
        {
            // do nothing here, just override the event connection which cascades downwards from
            // the grid base. This prevents the stored item recall after a cell value has been
            // updated in the parent grid.
        }

        /// <summary>
        /// Disconnect events
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            StoredCellActivateRequired -= GridBase_StoredCellActivateRequired;
        }

        /// <summary>
        /// Launches the project status report dialogue when clicking the top of this grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void mGrid_DoubleClickHeader(object sender, DoubleClickHeaderEventArgs e)
        {
            this.OnProjectStatusReportDialogueRequested(new EventArgs());
        }

        /// <summary>
        /// Fires the project status report dialogue requested event.
        /// </summary>
        /// <param name="xiArgs">Event args associated with this event.</param>
        protected void OnProjectStatusReportDialogueRequested(EventArgs xiArgs)
        {
            EventHandler toInvoke = PSRDialogueViewRequested;
            if (toInvoke != null)
            {
                // Event last fire list for recycle handling
                toInvoke(this, xiArgs);
            }
        }

        /// <summary>
        /// If the title is double-clicked on this grid, fire the show PSR dialoguw requested event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lblTitle_DoubleClick(object sender, EventArgs e)
        {
            this.OnProjectStatusReportDialogueRequested(new EventArgs());
        }
    }

    /// <summary>
    /// Sort comparer between event logs
    /// </summary>
    public class IssueLogSortComparer : IComparer
    {
        /// <summary>
        /// Compare function.
        /// This sorts on any column and stores it
        /// </summary>
        /// <param name="x">Object 1</param>
        /// <param name="y">Object 2</param>
        /// <returns>Comparison indicator</returns>
        public int Compare(object x, object y)
        {
            // Both arguments must be grid cells. Anything else throws instead of returning a
            // comparison, so this comparer only works where the grid hands it cells.
            if (!(x is UltraGridCell) || !(y is UltraGridCell))
            {
                throw new ArgumentException("Object passed to IssueLogSortComparer which was not an UltraGridCell");
            }

            UltraGridCell xcell = x as UltraGridCell;
            UltraGridCell ycell = y as UltraGridCell;

            object loltNextStep1 = null;
            object loltNextStep2 = null;

            // Get the cells by column
            object primaryCell1 = ((UltraGridCell)x).Value;
            object primaryCell2 = ((UltraGridCell)y).Value;

            // The secondary sort applies only when an earlier issue sort column has been recorded.
            // The LastIssueSort setter ignores an empty string, so once a column is stored it can
            // never be cleared back to empty.
            if (LastIssueSort != "")
            {
                //for these columns, run secondary sorts if available
                if (xcell.Column.Key == "ActionPointDescription" ||
                    xcell.Column.Key == "ActionPointResponsible" ||
                    xcell.Column.Key == "DueDate" ||
                    xcell.Column.Key == "Status" ||
                    xcell.Column.Key == "Performance")
                {
                    // Each cell is checked separately against the five listed column keys. A
                    // column outside the list leaves its value null, which skips the secondary
                    // step for that pair.
                    loltNextStep1 = xcell.Row.Cells[LastIssueSort].Value;
                }

                //for these columns, run secondary sorts if available
                if (ycell.Column.Key == "ActionPointDescription" ||
                    ycell.Column.Key == "ActionPointResponsible" ||
                    ycell.Column.Key == "DueDate" ||
                    ycell.Column.Key == "Status" ||
                    ycell.Column.Key == "Performance")
                {
                    loltNextStep2 = ycell.Row.Cells[LastIssueSort].Value;
                }
            }

            int ret = 0;
            //Secondary sort
            if (loltNextStep1 != null && loltNextStep2 != null)
            {
                // A DBNull value on either side leaves the result at zero, so the comparison falls
                // through to the primary cell values.
                if (!(loltNextStep1 is DBNull) && !(loltNextStep2 is DBNull))
                {
                    // This assumes the stored column's values implement IComparable and share a
                    // type. Anything else throws from the cast or from CompareTo.
                    ret = ((IComparable)loltNextStep1).CompareTo((IComparable)loltNextStep2);

                    // The recorded direction flips the result first. A descending indicator on the
                    // current column then flips it again, so descending plus descending gives back
                    // the ascending order.
                    if (!LastIssueSortAsc)
                    {
                        ret *= -1;
                    }

                    //Invert if sorted by descending
                    if (xcell.Column.SortIndicator == SortIndicator.Descending)
                    {
                        ret *= -1;
                    }
                }
               
            }

            //Primary sort
            if (ret != 0)
            {
                return ret;
            }
            //Do not do last sort any more, it stops the act of
            //by doing a straight object comparison, which can prevent
            //secondary sort functionality
            else
            {
                // A DateTime is IComparable, so the first branch already handles it and the
                // DateTime branch after it never runs.
                if (primaryCell1 is IComparable)
                {
                    // A primaryCell2 of a different type, such as DBNull against a value, can make
                    // CompareTo throw.
                    return ((IComparable)primaryCell1).CompareTo((IComparable)primaryCell2);
                }
                else if (primaryCell1 is DateTime)
                {
                    return ((DateTime)primaryCell1).CompareTo((DateTime)primaryCell2);
                }
            }

            // Values that cannot be compared are reported as equal, so their rows keep whatever
            // order the sort algorithm leaves them in.
            return 0; //Unknown - fail, return as equal            
        }

        /// <summary>
        /// Get/set last issue sort
        /// </summary>
        public static string LastIssueSort
        {
            get { return mLastIssueSort; }
            set
            {
                if (value != "")
                {
                    mLastIssueSort = value;
                } 
            }
        }

        /// <summary>
        /// Get/set last issue sort direction
        /// </summary>
        public static bool LastIssueSortAsc
        {
            get { return mLastIssueSortAsc; }
            set { mLastIssueSortAsc = value; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public IssueLogSortComparer()
        {
        }

        /// <summary>
        /// Last issue sort
        /// </summary>
        private static string mLastIssueSort = ""; //Column to sort by 2nd by
        
        /// <summary>
        /// Last issue sort direction
        /// </summary>
        private static bool mLastIssueSortAsc = true;
    }
}
