/*
 * Shows a project status report as one composite control made of a header, two bullet boxes
 * (summary and issues), an activity group grid and two milestone grids (current and future),
 * stacked top to bottom. BindData sorts the incoming item assignments by sub-control type into one
 * collection per child, reads the height ratios from a ratio item, then lays the children out
 * through RefreshControlSizes. UpdateControlState pushes the shared control state, fonts, colours
 * and titles down to the children. Grid events are forwarded through this control's own Fire
 * methods, and bullet-box edits go through the base class's standard handlers and set ChangesMade
 * on the report. Cancel, paste, font and indent commands go to whichever child holds the focus,
 * and while the report is Final the edit menu items are disabled and child dialogue requests are
 * not raised.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinSpellChecker;
using Infragistics.Win.UltraWinGrid;

using TalraBex.DataModel;
using TalraBex.Controller;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib.BulletBox;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Pagination;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.Language;
using TalraBex.ControlLib.Grid;
using TalraBex.Utils.Trace;

// For Resize and Font management
using TalraBex.ResizeLib;
using TalraBex.ConfigLibrary;
using System.Collections;
using System.Reflection;
using System.ComponentModel.Design;


namespace TalraBex.ControlLib
{
    /// <summary>
	/// Summary description for ProjectStatusReport.
	/// </summary>
    public class ProjectStatusReport : TalraBexComplexControlBase
    {
        private bool mShowAGGridNoDataLabel;
        /// <summary>
        /// The summary and issues boxes are the same type; they are told apart by the BulletType
        /// set in the constructor and by which assignments BindData hands each of them.
        /// </summary>
        private ProjectStatusReportAGGrid usrAGGrid;
        private ProjectStatusReportIssuesBox usrSummaryBox;
        private ProjectStatusReportMilestoneGrid usrCurrentMilestonesGrid;
        private ProjectStatusReportMilestoneGrid usrFutureMilestonesGrid;
        private ProjectStatusReportHeader usrReportHeader;
        private ProjectStatusReportIssuesBox usrIssuesBox;

        /// <summary>
        /// Fractions of the height left below the header, one per child under it, copied from a
        /// ProjectStatusReportRatioCIA in BindData; they stay zero until such an item is seen, and
        /// RefreshControlSizes gives a child zero height when its ratio floors to zero.
        /// </summary>
        float mAGGridRatio;
        float mSummaryBoxRatio;
        float mCurrentMilestonesGridRatio;
        float mFutureMilestonesGridRatio;
        float mIssuesBoxRatio;

        /// <summary>
        /// Signature of PSRDialogueRequested; the args carry which section of the report asked for
        /// its dialogue.
        /// </summary>
        public delegate void PSRDialogueRequestHandler(object xiSender, PSRDialogueRequestArgs xiArgs);
        /// <summary>
        /// Raised through OnPSRDialogueRequested by the four child dialogue handlers at the end of
        /// this class, and only when the report is not Final.
        /// </summary>
        public event PSRDialogueRequestHandler PSRDialogueRequested;

        #region Constructor

        /// <summary>
        /// Creates the six children, wires their events to this control, sets the bullet types and
        /// milestone grid roles, and adds them to Controls; sizes and positions are not set here
        /// and come later from RefreshControlSizes.
        /// </summary>
        public ProjectStatusReport( TalraBexComplexControlBase.FormatDialogueDisplay xiDialogue )
            : base( xiDialogue )
        {
            // Only the activity group grid receives the format dialogue display passed in; both
            // milestone grids are built with null for it.
            usrAGGrid = new ProjectStatusReportAGGrid(xiDialogue, false);
            usrCurrentMilestonesGrid = new ProjectStatusReportMilestoneGrid( null, false );
            usrFutureMilestonesGrid = new ProjectStatusReportMilestoneGrid( null, false );

            // header fields
            usrReportHeader = new ProjectStatusReportHeader();

            //issues box
            usrIssuesBox = new ProjectStatusReportIssuesBox();

            // summary box
            usrSummaryBox = new ProjectStatusReportIssuesBox();

            // Register to the dialogue request events
            usrReportHeader.PSRDialogueViewRequested         += new EventHandler(usrReportHeader_PSRDialogueViewRequested);
            // Each child's dialogue request goes to its own handler below, which checks the save
            // state and names the requesting section before raising PSRDialogueRequested.
            usrCurrentMilestonesGrid.PSRDialogueViewRequested += new EventHandler(usrCurrentMilestonesGrid_PSRDialogueViewRequested);
            usrFutureMilestonesGrid.PSRDialogueViewRequested += new EventHandler(usrFutureMilestonesGrid_PSRDialogueViewRequested);
            usrAGGrid.PSRDialogueViewRequested += new EventHandler(usrAGGrid_PSRDialogueViewRequested);

            // The eight grid events of each grid are relayed to this control's Fire methods, so
            // listeners on this control see child edits as if they came from here; change events
            // pass through the FireOnControlChanged override, which adds future-milestone
            // bookkeeping for the current milestones grid.
            usrCurrentMilestonesGrid.OnControlChanged        += new ControlChangedEventHandler( FireOnControlChanged );
            usrCurrentMilestonesGrid.OnControlComplexEvent   += new ControlComplexEventHandler( FireOnControlComplex );
            usrCurrentMilestonesGrid.OnControlItemCreated    += new ControlItemCreatedEventHandler( FireOnControlItemCreated );
            usrCurrentMilestonesGrid.OnControlDestroyed      += new ControlDestroyedEventHandler( FireOnControlDestroyed );
            usrCurrentMilestonesGrid.OnControlBatchStart     += new ControlBatchStartEventHandler( FireOnBatchStart );
            usrCurrentMilestonesGrid.OnControlBatchEnd       += new ControlBatchEndEventHandler( FireOnBatchEnd );
            usrCurrentMilestonesGrid.OnControlStateChanged   += new ControlStateChangedEventHandler( FireOnControlStateChanged );
            usrCurrentMilestonesGrid.OnViewChangeRequested   += new ViewChangeRequested( FireOnViewChangeRequested );

            // Same relay as for the current grid; a change from this grid only reaches the base
            // handling, since the override below acts only when the sender is the current
            // milestones grid.
            usrFutureMilestonesGrid.OnControlChanged         += new ControlChangedEventHandler( FireOnControlChanged );
            usrFutureMilestonesGrid.OnControlComplexEvent    += new ControlComplexEventHandler( FireOnControlComplex );
            usrFutureMilestonesGrid.OnControlItemCreated     += new ControlItemCreatedEventHandler( FireOnControlItemCreated );
            usrFutureMilestonesGrid.OnControlDestroyed       += new ControlDestroyedEventHandler( FireOnControlDestroyed );
            usrFutureMilestonesGrid.OnControlBatchStart      += new ControlBatchStartEventHandler( FireOnBatchStart );
            usrFutureMilestonesGrid.OnControlBatchEnd        += new ControlBatchEndEventHandler( FireOnBatchEnd );
            usrFutureMilestonesGrid.OnControlStateChanged    += new ControlStateChangedEventHandler( FireOnControlStateChanged );
            usrFutureMilestonesGrid.OnViewChangeRequested    += new ViewChangeRequested( FireOnViewChangeRequested );

            // Same relay for the activity group grid, whose changes also stop at the base
            // handling.
            usrAGGrid.OnControlChanged                       += new ControlChangedEventHandler( FireOnControlChanged );
            usrAGGrid.OnControlComplexEvent                  += new ControlComplexEventHandler( FireOnControlComplex );
            usrAGGrid.OnControlItemCreated                   += new ControlItemCreatedEventHandler( FireOnControlItemCreated );
            usrAGGrid.OnControlDestroyed                     += new ControlDestroyedEventHandler( FireOnControlDestroyed );
            usrAGGrid.OnControlBatchStart                    += new ControlBatchStartEventHandler( FireOnBatchStart );
            usrAGGrid.OnControlBatchEnd                      += new ControlBatchEndEventHandler( FireOnBatchEnd );
            usrAGGrid.OnControlStateChanged                  += new ControlStateChangedEventHandler( FireOnControlStateChanged );
            usrAGGrid.OnViewChangeRequested                  += new ViewChangeRequested( FireOnViewChangeRequested );

            // Both boxes share one set of handlers named after the summary box; the handlers work
            // from the sender argument or the shared report state, so they behave the same for
            // either box.
            usrSummaryBox.OnNewBullet                       += new BulletBox.BulletBoxControl.NewBullet( usrSummaryBox_OnNewBullet );
            usrSummaryBox.OnBulletControlRightClicked       += new EventHandler( usrSummaryBox_OnBulletControlRightClicked );
            usrSummaryBox.OnBulletTextChanged               += new BulletBox.BulletBoxControl.BulletTextChanged( usrSummaryBox_OnBulletTextChanged );
            usrSummaryBox.OnDeleteEmptyBullet               += new BulletBox.BulletBoxControl.DeleteBullet( usrSummaryBox_OnDeleteEmptyBullet );
            usrSummaryBox.OnFormatBullet                    += new BulletBox.BulletBoxControl.FormatBullet( usrSummaryBox_OnFormatBullet );
            usrSummaryBox.OnMergeBullet                     += new BulletBox.BulletBoxControl.MergeBullet( usrSummaryBox_OnMergeBullet );
            usrSummaryBox.OnSwapBullet                      += new BulletBoxControl.SwapBullet( usrSummaryBox_OnSwapBullet );
            usrSummaryBox.OnBulletIndentChanged             += new BulletBoxControl.BulletIndentChanged( usrSummaryBox_OnBulletIndentChanged );

            // The issues box reuses the summary box handlers, so every bullet edit in it also sets
            // ChangesMade on the report.
            usrIssuesBox.OnNewBullet                        += new BulletBox.BulletBoxControl.NewBullet( usrSummaryBox_OnNewBullet );
            usrIssuesBox.OnBulletControlRightClicked        += new EventHandler( usrSummaryBox_OnBulletControlRightClicked );
            usrIssuesBox.OnBulletTextChanged                += new BulletBox.BulletBoxControl.BulletTextChanged( usrSummaryBox_OnBulletTextChanged );
            usrIssuesBox.OnDeleteEmptyBullet                += new BulletBox.BulletBoxControl.DeleteBullet( usrSummaryBox_OnDeleteEmptyBullet );
            usrIssuesBox.OnFormatBullet                     += new BulletBox.BulletBoxControl.FormatBullet( usrSummaryBox_OnFormatBullet );
            usrIssuesBox.OnMergeBullet                      += new BulletBox.BulletBoxControl.MergeBullet( usrSummaryBox_OnMergeBullet );
            usrIssuesBox.OnSwapBullet                       += new BulletBoxControl.SwapBullet( usrSummaryBox_OnSwapBullet );
            usrIssuesBox.OnBulletIndentChanged              += new BulletBoxControl.BulletIndentChanged( usrSummaryBox_OnBulletIndentChanged );

            // The data model types are actually always enum values within the bullet type
            // enum group.
            usrSummaryBox.BulletType                        = eBulletType.StatusReportSummary;
            usrIssuesBox.BulletType                         = eBulletType.StatusReportIssue;
            // The two milestone grids are the same type and differ only in this flag and in the
            // SubControlType set in UpdateControlState.
            usrCurrentMilestonesGrid.IsDueMilestonesGrid    = true;
            usrFutureMilestonesGrid.IsDueMilestonesGrid     = false;

            // Entering either box refreshes the selection, and leaving refreshes it again only if
            // focus is still somewhere inside this report.
            usrIssuesBox.Enter                              += new EventHandler( BulletBox_Enter );
            usrIssuesBox.Leave                              += new EventHandler( BulletBox_Leave );
            usrSummaryBox.Enter                             += new EventHandler( BulletBox_Enter );
            usrSummaryBox.Leave                             += new EventHandler( BulletBox_Leave );

            //
            // add controls to collection
            //
            this.Controls.Add( this.usrSummaryBox );
            // Collection order matters where Controls is walked: CurrentBulletBox and PrintControl
            // visit the children in this order, while positions come from RefreshControlSizes.
            this.Controls.Add( this.usrAGGrid );
            this.Controls.Add( usrCurrentMilestonesGrid );
            this.Controls.Add( usrFutureMilestonesGrid );
            this.Controls.Add( this.usrReportHeader );
            this.Controls.Add( usrIssuesBox );
        }

        #endregion

        /// <summary>
        /// Returns the Currently Selected Bullet Control and Bullet Item if any
        /// </summary>
        public BulletBoxControl CurrentBulletBox()
        {
            TalraBex.Utils.Trace.Trace.Write( eTraceLevel.VERBOSE, "Entry: ProjectStatusReport.CurrentBulletBox()" );

            BulletBoxControl blt = null;
            // Walks every child; only a ProjectStatusReportIssuesBox that contains the focus
            // yields a result, so the method returns null when focus is in a grid, the header, or
            // outside this control.
            foreach(Control c in this.Controls)
            {
                if (c.ContainsFocus)
                {
                    // Both the summary and issues boxes pass this type test, so the result is the
                    // inner BulletBox of whichever of them holds the focus.
                    if (c is ProjectStatusReportIssuesBox)
                        blt = ((ProjectStatusReportIssuesBox)c).BulletBox;
                }
            }

            TalraBex.Utils.Trace.Trace.Write( eTraceLevel.VERBOSE, "Exit: ProjectStatusReport.CurrentBulletBox()" );
            return blt;

        }

        /// <summary>
        /// Bullets here are ordered by the SortOrder property of Bullet, looked up by name through
        /// reflection; the swap handler uses the same property to exchange positions.
        /// </summary>
        public override PropertyInfo GetSortOrderProperty()
        {
            return typeof(Bullet).GetProperty("SortOrder");
        }

        /// <summary>
        /// Returns null: no property here marks items as hidden.
        /// </summary>
        public override PropertyInfo GetHiddenProperty()
        {
            return null;
        }


        /// <summary>
        /// Returns null, so switching to user sort produces no update command for this control.
        /// </summary>
        public override UpdateCommand ChangeToUserSort()
        {
            return null;
        }



        /// <summary>
        /// A new empty array on each read, so this control offers no format buttons of its own.
        /// </summary>
        public override ControlFormatButtonInfo[] FormatButtons
        {
            get { return new ControlFormatButtonInfo[]{}; }
        }

        /// <summary>
        /// Runs the base change handling for every sender first; extra work follows only for
        /// changes from the current milestones grid, where a DueDate edit decides whether a shadow
        /// copy of that milestone belongs in the report's future milestones.
        /// </summary>
        protected override void FireOnControlChanged(object xiSender, ControlChangedEventArgs xiArgs)
        {
            base.FireOnControlChanged (xiSender, xiArgs);
            // Changes from any other child, including the future grid and the activity group grid,
            // stop after the base call.
            if (xiSender == this.usrCurrentMilestonesGrid)
            {
                // No need to continue on to fire another chagned event and reshuffle afterwards,
                // so long as we just did what we need here:
                foreach (object prop in xiArgs.Properties.Keys)
                {
                    // Property keys that are not PropertyInfo objects are skipped by this null
                    // test.
                    PropertyInfo p = prop as PropertyInfo;
                    if (p != null && p.Name == "DueDate")
                    {
                        // The value stored for the DueDate key is read as a DateTime and compared
                        // with the report date.
                        DateTime newDate = (DateTime) xiArgs.Properties[prop];
                        // The test is strict: a due date equal to the report date goes to the else
                        // branch and is treated as not in the future. For a report dated the 10th,
                        // a due date of the 11th adds a shadow copy, while the 10th removes any
                        // existing one.
                        if (newDate > ControlState.StatusReport.ReportDate)
                        {
                            // A shadow already present means the future list is up to date;
                            // continue then moves to the next key and skips the break below.
                            if (StatusReport.FindShadowMilestone(ControlState.StatusReport.FutureMilestones, 
                                xiArgs.ObjectToChange as ReportMilestone) != null)
                                // then it already exists in the Future Milestones, and we shouldn't
                                // worry about the change (which is a double fire):
                                continue;
                            // Otherwise, we need to create a new shallow milestone in the Future:
                            IReportMilestoneRO[] newFutureMilestones = 
                                new IReportMilestoneRO[ControlState.StatusReport.FutureMilestones.Length + 1];
                            // The new array is one longer than the current list; the existing
                            // entries are copied to the front and the shadow goes in the last
                            // slot, so three future milestones become four with the shadow at
                            // index 3.
                            ControlState.StatusReport.FutureMilestones.CopyTo(newFutureMilestones, 0);
                            ReportMilestone shallowCopy = 
                                StatusReport.CreateShadowMilestone(xiArgs.ObjectToChange as ReportMilestone, false);
                            // The shadow's DueDate is set from the edited value rather than read
                            // from the source milestone.
                            shallowCopy.DueDate = newDate;
                            newFutureMilestones[ControlState.StatusReport.FutureMilestones.Length] = shallowCopy;
                            // The future list is replaced as a whole: the change event targets the
                            // report's FutureMilestones property with the new array as its value.
                            PropertyInfo FutureMilestonesChanged = 
                                typeof(StatusReport).GetProperty("FutureMilestones");
                            // Calls base directly with the future grid as sender, so this
                            // override's own checks are not run again for the generated change.
                            base.FireOnControlChanged(usrFutureMilestonesGrid, 
                                new ControlChangedEventArgs(
                                ControlState.StatusReport, FutureMilestonesChanged, newFutureMilestones));

                        }
                        else // current is < report date, so we need to remove it from the Future collection:
                        {
                            // Only an existing shadow of the edited milestone is removed; if none
                            // is found nothing further is fired.
                            ReportMilestone toRemove = 
                                StatusReport.FindShadowMilestone(ControlState.StatusReport.FutureMilestones, 
                                xiArgs.ObjectToChange as ReportMilestone);
                            if (toRemove != null)
                            {
                                IReportMilestoneRO[] newFutureMilestones = 
                                    new IReportMilestoneRO[ControlState.StatusReport.FutureMilestones.Length - 1];
                                // increment becomes 1 once the loop reaches the shadow and stays
                                // 1, so every later element is read from one place further on.
                                // With future list [A, B, C] and B as the shadow: i=0 copies A,
                                // i=1 sees B, sets increment and copies C, giving [A, C]. If the
                                // shadow is last, the loop ends before reaching it and the shorter
                                // array drops it.
                                int increment = 0;
                                for (int i = 0; i < newFutureMilestones.Length; i++)
                                {
                                    if (ControlState.StatusReport.FutureMilestones[i] == toRemove)
                                        increment = 1;
                                    newFutureMilestones[i] = ControlState.StatusReport.FutureMilestones[i + increment];
                                }
                                PropertyInfo FutureMilestonesChanged = 
                                    typeof(StatusReport).GetProperty("FutureMilestones");
                                base.FireOnControlChanged(usrFutureMilestonesGrid, 
                                    new ControlChangedEventArgs(
                                    ControlState.StatusReport, FutureMilestonesChanged, newFutureMilestones));
                            }
                        }
                        

                        // Only the first DueDate key is acted on; the break ends the key loop once
                        // it has been handled, except where continue skipped it above.
                        break;
                    }
                }

            }
        }


        /// <summary>
        /// Builds the context menu from the mouse position: one section-specific edit item
        /// depending on which grid lies under the pointer, then the report-wide items for the
        /// current save state, then the base items.
        /// </summary>
        public override ContextMenuItem[] GetContextMenuItemsFromPosition( Point xiMousePosition )
        {
            //
            // Check for a read only report, and supply different options:
            //
            ProjectStatusReportControlState psrcs = (ControlState as ProjectStatusReportControlState);
            // located is true when the report is Final; it is used only to turn the edit items
            // off.
            bool located = (psrcs.StatusReport.SaveState == eStatusReportSaveState.Final);
            eMenuEnabledType editOptions = eMenuEnabledType.True;
            if (located)
                editOptions = eMenuEnabledType.False;

            ArrayList cmi = new ArrayList();
            // xiMousePosition is converted to client coordinates before testing child bounds,
            // which are relative to this control. The activity group grid is tested first, and the
            // bullet boxes and header add no section-specific item.
            if (usrAGGrid.Bounds.Contains(PointToClient(xiMousePosition)))
            {
                cmi.Add(new ContextMenuItem("ContextMenuStatusReportEditAGIdentifier", editOptions));
            }
            else if (usrCurrentMilestonesGrid.Bounds.Contains(PointToClient(xiMousePosition)) ||
                     usrFutureMilestonesGrid.Bounds.Contains(PointToClient(xiMousePosition)))
            {
                cmi.Add(new ContextMenuItem("ContextMenuStatusReportEditEventsIdentifier", editOptions));    
            }

            // Edit dates follows the same enabled rule as the section items; the items after it
            // depend on save state.
            if (psrcs != null && psrcs.StatusReport != null)
            {
                cmi.Add(new ContextMenuItem("ContextMenuStatusReportEditDatesIdentifier", editOptions));
                // A Final report offers only the edit report item, enabled; Draft and any other
                // save state both offer save as draft and finalise.
                if (psrcs.StatusReport.SaveState == eStatusReportSaveState.Final)
                {
                    cmi.Add(new ContextMenuItem("ContextMenuStatusReportEditReportIdentifier", eMenuEnabledType.True));
                }
                else if (psrcs.StatusReport.SaveState == eStatusReportSaveState.Draft)
                {
                    cmi.Add(new ContextMenuItem("ContextMenuStatusReportSaveAsDraftIdentifier", eMenuEnabledType.True));
                    cmi.Add(new ContextMenuItem("ContextMenuStatusReportFinaliseReportIdentifier", eMenuEnabledType.True));
                }
                else
                {
                    cmi.Add(new ContextMenuItem("ContextMenuStatusReportSaveAsDraftIdentifier", eMenuEnabledType.True));
                    cmi.Add(new ContextMenuItem("ContextMenuStatusReportFinaliseReportIdentifier", eMenuEnabledType.True));
                }
            }
            
           // Base items are appended after this control's own items.
           cmi.AddRange(base.GetContextMenuItemsFromPosition(xiMousePosition));
           return (ContextMenuItem[])cmi.ToArray(typeof(ContextMenuItem));
        }

        /// <summary>
        /// Selection comes only from the bullet box holding the focus, with the issues box tested
        /// first; grids contribute nothing here, and with no box focused an empty array is returned
        /// rather than null.
        /// </summary>
        public override IProjectDataObjectBaseRO[] CurrentSelection(bool xiForceSelection)
        {
            if (usrIssuesBox.ContainsFocus)
                return usrIssuesBox.CurrentSelection;
            if (usrSummaryBox.ContainsFocus)
                return usrSummaryBox.CurrentSelection;
            return (new IProjectDataObjectBaseRO[] { });
        }


        /// <summary>
        /// Inserts Data from the underlying datatable into this report
        /// </summary>
        /// <param name="xiData"></param>
        public override void BindData(FilterableCollection xiData)
        {
            // Layout is suspended across the whole bind so the children's resizing and rebinding
            // happen in one pass; the matching ResumeLayout is the last call.
            SuspendLayout();

            // One collection per child: ag for the activity group grid, pa for the current
            // milestones grid, pm for the future milestones grid, sb for the summary box and ib
            // for the issues box.
            FilterableCollection agAssignments = new FilterableCollection();
            FilterableCollection paAssignments = new FilterableCollection();
            FilterableCollection pmAssignments = new FilterableCollection();
            FilterableCollection sbAssignments = new FilterableCollection();
            FilterableCollection ibAssignments = new FilterableCollection();

            // Each item may be a sub-control assignment, a ratio item, or neither; items of other
            // types are not routed to any child here but still reach base.BindData with the rest
            // of xiData.
            foreach (ControlItemAssignment cia in xiData)
            {
                // Assignments whose SubControlType matches none of the five cases are left out of
                // the per-child collections.
                ProjectStatusReportControlItemAssignment pcia = cia as ProjectStatusReportControlItemAssignment;
                if (pcia != null)
                {
                    switch (pcia.SubControlType)
                    {
                        case ProjectStatusReportControlItemAssignment.eSubControlType.SummaryBullet:
                            sbAssignments.Add(pcia);
                            break;
                        case ProjectStatusReportControlItemAssignment.eSubControlType.IssueBullet:
                            ibAssignments.Add(pcia);
                            break;
                        case ProjectStatusReportControlItemAssignment.eSubControlType.ActivityGroup:
                            agAssignments.Add(pcia);
                            break;
                        case ProjectStatusReportControlItemAssignment.eSubControlType.CurrentMilestones:
                            paAssignments.Add(pcia);
                            break;
                        case ProjectStatusReportControlItemAssignment.eSubControlType.FutureMilestones:
                            pmAssignments.Add(pcia);
                            break;
                    }                    
                }
                // When more than one ratio item is present, the values from the last one win.
                ProjectStatusReportRatioCIA ratioCIA = cia as ProjectStatusReportRatioCIA;
                if (ratioCIA != null)
                {
                    mAGGridRatio = ratioCIA.AGGridRatio;
                    mCurrentMilestonesGridRatio = ratioCIA.CurrentMilestonesGridRatio;
                    mFutureMilestonesGridRatio = ratioCIA.FutureMilestonesGridRatio;
                    mIssuesBoxRatio = ratioCIA.IssuesBoxRatio;
                    mSummaryBoxRatio = ratioCIA.SummaryRatio;
                }
            }

            // A grid is rebound only when its collection has items; with none, its BindData is not
            // called and it keeps whatever it already holds.
            if (agAssignments.Count > 0)
            {
                usrAGGrid.BindData(agAssignments);
            }

            if (paAssignments.Count > 0)
            {
                usrCurrentMilestonesGrid.BindData(paAssignments);
            }

            if (pmAssignments.Count > 0)
            {
                usrFutureMilestonesGrid.BindData(pmAssignments);
            }

            // Unlike the grids, the bullet boxes are cleared on every bind, so a bind without
            // summary or issue bullets leaves them empty.
            usrSummaryBox.ClearBullets();
            if (sbAssignments.Count > 0)
            {
                usrSummaryBox.BindBullets(sbAssignments);
            }

            usrIssuesBox.ClearBullets();
            if (ibAssignments.Count > 0)
            {
                usrIssuesBox.BindBullets(ibAssignments);
            }

            // Sizing runs after the ratio fields have been read in the loop above, so new ratios
            // take effect in this same bind.
            RefreshControlSizes();
            UpdateHeaderLabels();

            // The base class receives the full, unsplit collection.
            base.BindData(xiData);
            ResumeLayout();
        }
 
        /// <summary>
        /// This method is used to determine height for controls onscreen. 
        /// </summary>
        public override void FitDataToSpaceAvailable()
        {
        }

        /// <summary>
        /// Used to refresh the UI if necessary form the existing data.
        /// </summary>
        public override void RefreshUIFromExistingData()
        {
            // Rebuilds the bullet box layouts and header dates and asks each grid to refresh from
            // its current data; nothing is rebound or resized here.
            base.RefreshUIFromExistingData ();
            this.usrSummaryBox.CreateLayout();
            this.usrIssuesBox.CreateLayout();
            UpdateHeaderLabels();
            this.usrCurrentMilestonesGrid.RefreshUIFromExistingData();
            this.usrFutureMilestonesGrid.RefreshUIFromExistingData();
            this.usrAGGrid.RefreshUIFromExistingData();
        }




        #region Private Methods

        /// <summary>
        /// Copies the three date strings from the report control state into the header; the state
        /// is cast directly, so it must be a ProjectStatusReportControlState.
        /// </summary>
        private void UpdateHeaderLabels()
        {
            ProjectStatusReportControlState psrcs = (ProjectStatusReportControlState)mControlState;

            usrReportHeader.ReportDate          = psrcs.ReportDateString();
            usrReportHeader.PreviousReportDate  = psrcs.PreviousReportDateString();
            usrReportHeader.ExpectedNextReportDate = psrcs.ExpectedNextReportDateString();
        }

        #endregion

        /// <summary>
        /// The as-cast yields null when mControlState holds another kind of state, while the setter
        /// stores any value.
        /// </summary>
        private ProjectStatusReportControlState ControlState
        {
            get { return mControlState as ProjectStatusReportControlState; }
            set { mControlState = value; }
        }

        /// <summary>
        /// Fixed type identifying this control; SetActiveControlType below reports the same value.
        /// </summary>
        public override eControlType ControlType
        {
            get
            {
                return eControlType.ProjectStatusReport;
            }
        }

        /// <summary>
        /// Applies a new control state: the base call first, then each grid gets the state and its
        /// sub-control type, the layout is recomputed, and fonts, colours, titles and header fields
        /// are pushed to the children, all under suspended layout.
        /// </summary>
        public override void UpdateControlState(ControlState xiState)
        {
            base.UpdateControlState (xiState);

            SuspendLayout();			
            // Only the grids receive the state itself; the header and bullet boxes get values read
            // from psrcs further down.
            ProjectStatusReportControlState psrcs = xiState as ProjectStatusReportControlState;

            // AGGrid Control
            usrAGGrid.UpdateControlState (xiState);

            // Current Milestones
            usrCurrentMilestonesGrid.UpdateControlState (xiState);
            // The sub-control type is set after the state so each milestone grid knows which of
            // the two assignment groups it stands for.
            usrCurrentMilestonesGrid.SubControlType = ProjectStatusReportControlItemAssignment.eSubControlType.CurrentMilestones;

            // Future Milestones
            usrFutureMilestonesGrid.UpdateControlState (xiState);
            usrFutureMilestonesGrid.SubControlType  = ProjectStatusReportControlItemAssignment.eSubControlType.FutureMilestones;

            // Sizing runs before the fonts and titles below are assigned, using the header ratio
            // and column widths in the control state.
            RefreshControlSizes ();

            // The header font is only refreshed when one is stored and it differs from the default.
            if( ControlState.HeaderFont != null && ControlState.HeaderFont.Name != CustomSettings.Font.DefaultFontName )
            {
                ControlState.RefreshFonts();
            }

            // A single font, passed through ResizeManager.GetFont, is used for every child title
            // and for the header labels: the stored header font when there is one, else this
            // control's Font.
            Font f;
            if( ControlState.HeaderFont != null)
            {
                f = ResizeManager.GetFont( ControlState.HeaderFont );

            }
            else
            {
                f = ResizeManager.GetFont( Font );
            }
            
            usrCurrentMilestonesGrid.TitleFont      = f;
            usrFutureMilestonesGrid.TitleFont       = f;
            usrAGGrid.TitleFont             = f;
            usrIssuesBox.TitleFont              = f;
            usrSummaryBox.TitleFont             = f;
            usrReportHeader.TitleFont           = f;
            usrReportHeader.LabelFont           = f;

            // Milestone grids share one title colour and the activity group grid has its own,
            // while the two bullet boxes and the header title share the grid title colour.
            usrCurrentMilestonesGrid.TitleBackColor      = CustomSettings.Colours.Milestone;
            usrFutureMilestonesGrid.TitleBackColor       = CustomSettings.Colours.Milestone;
            usrAGGrid.TitleBackColor             = CustomSettings.Colours.ActivityGroup;
            usrIssuesBox.TitleBackColor              = CustomSettings.Colours.GridTitle;
            usrSummaryBox.TitleBackColor             = CustomSettings.Colours.GridTitle;
            usrReportHeader.TitleBackColor           = CustomSettings.Colours.GridTitle;
            usrReportHeader.LabelBackColor           = CustomSettings.Colours.GridHeader;

            // All six children get the same default item text colour.
            usrCurrentMilestonesGrid.ForeColor           = CustomSettings.Colours.DefaultItemText;
            usrFutureMilestonesGrid.ForeColor            = CustomSettings.Colours.DefaultItemText;
            usrAGGrid.ForeColor                  = CustomSettings.Colours.DefaultItemText;
            usrIssuesBox.ForeColor                   = CustomSettings.Colours.DefaultItemText;
            usrSummaryBox.ForeColor                  = CustomSettings.Colours.DefaultItemText;
            usrReportHeader.ForeColor                = CustomSettings.Colours.DefaultItemText;

            //
            // Note that all the control changes above do not take effect until the Control 
            // has a refresh command sent in some fashion. This is normally done by fitting data to space.
            // 
            usrCurrentMilestonesGrid.TitleText          = 
                string.Format(StringCache.Instance["StatusReportCurrentMilestonesGridTitle"], psrcs.PreviousReportDateString(), psrcs.ReportDateString());
            // Each milestone title is a format string filled with two dates: the current grid with
            // the previous and this report date, the future grid with this report date and the
            // expected next report date.
            usrFutureMilestonesGrid.TitleText           = 
                string.Format(StringCache.Instance["StatusReportFutureMilestonesGridTitle"], psrcs.ReportDateString(), psrcs.ExpectedNextReportDateString());
            // The remaining titles are plain lookups in the string cache with no arguments.
            usrAGGrid.TitleText                 = StringCache.Instance["StatusReportAGGridTitle"];
            usrIssuesBox.TitleText                  = StringCache.Instance["StatusReportIssuesBoxTitle"];
            usrSummaryBox.TitleText                 = StringCache.Instance["StatusReportSummaryBoxTitle"];
            usrReportHeader.TitleText               = StringCache.Instance["StatusReportHeaderTitle"];
            // Team leaders and sponsors are copied straight from the status report.
            usrReportHeader.TeamLeader             = psrcs.StatusReport.TeamLeaders;
            usrReportHeader.Sponsors               = psrcs.StatusReport.Sponsors;
            // Any save state other than Final is shown as draft.
            usrReportHeader.ReportIsDraft           = !(psrcs.StatusReport.SaveState == eStatusReportSaveState.Final);

            // Both bullet boxes take their title ratio from the header ratio in the control state,
            // the same ratio RefreshControlSizes uses for the header height.
            usrIssuesBox.TitleRatio                 = psrcs.HeaderRatio;
            usrSummaryBox.TitleRatio                = psrcs.HeaderRatio;

            ResumeLayout();
        }

        /// <summary>
        /// Records Unknown as the item type this control accepts in the application state.
        /// </summary>
        protected override void SetControlAccepts ()
        {
            ApplicationStateManager.Instance.ControlAccepts = eDataModelItemType.Unknown;
        }

        /// <summary>
        /// Records this report as the active control type in the application state.
        /// </summary>
        protected override void SetActiveControlType()
        {
            ApplicationStateManager.Instance.ActiveControl = eControlType.ProjectStatusReport;
        }

        public override void CancelAction()
        {
            // Only the first child that contains the focus gets the cancel, including when the
            // focus is on a control inside it.
            if (usrAGGrid.ContainsFocus)
            {
                usrAGGrid.CancelAction();
                return;
            }


            if (usrCurrentMilestonesGrid.ContainsFocus)
            {
                usrCurrentMilestonesGrid.CancelAction();
                return;
            }

            if (usrFutureMilestonesGrid.ContainsFocus)
            {
                usrFutureMilestonesGrid.CancelAction();
                return;
            }

            // The bullet boxes are tested after all three grids, the issues box before the summary
            // box.
            if (usrIssuesBox.ContainsFocus)
            {
                usrIssuesBox.CancelAction();
                return;
            }

            if (usrSummaryBox.ContainsFocus)
            {
                usrSummaryBox.CancelAction();
                return;
            }
        }

        /// <summary>
        /// Text may be pasted freely into either bullet box, while each grid decides for itself;
        /// with focus elsewhere, pasting text is refused.
        /// </summary>
        public override bool TextualPastePermitted
        {
            get 
            {
                if (usrIssuesBox.ContainsFocus)
                    return true;

                if (usrSummaryBox.ContainsFocus)
                    return true;

                if (usrCurrentMilestonesGrid.ContainsFocus)
                    return usrCurrentMilestonesGrid.TextualPastePermitted;

                if (usrFutureMilestonesGrid.ContainsFocus)
                    return usrFutureMilestonesGrid.TextualPastePermitted;

                if (usrAGGrid.ContainsFocus)
                    return usrAGGrid.TextualPastePermitted;

                return false;
            }
        }

        /// <summary>
        /// Only a focused bullet box takes a font change; with focus in a grid, the header or
        /// nowhere, the call does nothing.
        /// </summary>
        public override void FontChangeSelection(Font xiNewFont, Color xiNewColour, bool xiApplyToAll)
        {
            if (usrSummaryBox.ContainsFocus)
            {
                UpdateBulletFont( usrSummaryBox, xiNewFont, xiNewColour, xiApplyToAll );
            }
            else if (usrIssuesBox.ContainsFocus)
            {
                UpdateBulletFont( usrIssuesBox, xiNewFont, xiNewColour, xiApplyToAll );
            }
        }

        /// <summary>
        /// Same focus routing as FontChangeSelection, applied to a style change on the single
        /// selected bullet.
        /// </summary>
        public override void FontStyleChangeSelection(eFontStyleChange xiStyleChange, Color xiNewColour)
        {
            if (usrSummaryBox.ContainsFocus)
            {
                UpdateBulletFontStyle(usrSummaryBox, xiStyleChange, xiNewColour);
            }
            else if (usrIssuesBox.ContainsFocus)
            {
                UpdateBulletFontStyle(usrIssuesBox, xiStyleChange, xiNewColour);
            }
        }
        
        /// <summary>
        /// Overridden change indent so that the PSR will attempt to maintain the cursor position between changes.
        /// </summary>
        public override void ChangeItemIndent( eChangeIndent xiIndent )
        {
            // Only the bullet boxes support indenting here; box stays null when focus is anywhere
            // else.
            ProjectStatusReportIssuesBox box = null;
            if (usrSummaryBox.ContainsFocus)
            {
                box = usrSummaryBox;
            }
            else if (usrIssuesBox.ContainsFocus)
            {
                box = usrIssuesBox;
            }

            // Without a focused box, the base indent change is not called at all.
            if (box != null)
            {
                int selectionStart     = -1;
                int selectionLength     = 0;
                box.GetCursorPosition( out selectionStart, out selectionLength );
                                
                // The base class performs the indent; the cursor read just before is then restored
                // to the same start and length.
                base.ChangeItemIndent( xiIndent );

                box.SetCursorPosition( selectionStart, selectionLength );
            }
        }

        #region Private Methods continued

        /// <summary>
        /// Sends a font and colour change for the selected bullet, or for every bullet when
        /// xiApplyToAll is set, as one batch named "Updated font".
        /// </summary>
        protected void UpdateBulletFont(ProjectStatusReportIssuesBox xiBox, Font xiNewFont, Color xiNewColour, bool xiApplyToAll)
        {
            ArrayList selectedBullets = new ArrayList();

             // Applying to the selection needs exactly one selected item that is a bullet; with
             // none, several, or a non-bullet selected, the list stays empty and only an empty
             // batch is fired.
             if (!xiApplyToAll) // then it's just applying to the selection
             {
                IProjectDataObjectBaseRO[] sel = xiBox.CurrentSelection;
                if (sel != null && (sel.Length == 1))
                {
                    IBulletRO blt = sel[0] as IBulletRO;
                    if (blt!= null)
                        selectedBullets.Add(blt);
                }
             }
            else // we have to apply to every bullet
            {
                // Every bullet in the box is collected by index from 0 to BulletCount - 1.
                for (int i=0;i<xiBox.BulletCount;i++)
                {
                    selectedBullets.Add(xiBox.GetBullet(i));
                }
            }
            //
            // Fire off the batch event command and the changes for each item;
            //

			FireOnBatchStart( this, new ControlBatchEventArgs( "Updated font" ) );

            Hashtable changes;
            PropertyInfo fontProp;
            PropertyInfo colourProp;
			// Each bullet gets its own Hashtable holding two changes, Font and Colour, keyed by
			// PropertyInfo looked up on the bullet's runtime type. A box of three bullets fires
			// three change events between one batch start and one batch end.
			foreach( IBulletRO bullet in selectedBullets )
			{
                changes             = new Hashtable();
                fontProp        = bullet.GetType().GetProperty("Font");
                changes.Add( fontProp, xiNewFont );

                colourProp = bullet.GetType().GetProperty("Colour");
                changes.Add(colourProp, xiNewColour);


				FireOnControlChanged( this, new ControlChangedEventArgs( bullet, changes ) );
			}

			// The batch end is fired even when no bullet was collected.
			FireOnBatchEnd( this, new ControlBatchEventArgs() );
        }

        /// <summary>
        /// Applies a font style or colour change to the single selected bullet of the given box.
        /// </summary>
        protected void UpdateBulletFontStyle(ProjectStatusReportIssuesBox xiBox, eFontStyleChange xiStyleChange, Color xiNewColour)
        {
            //
            // Get a reference to our target:
            //
            IProjectDataObjectBaseRO target = null;
            // Acts on exactly one selected item; with none or several, target stays null and
            // nothing is fired.
            Font sourceFont                 = null;
            PropertyInfo fontProperty       = null;
            PropertyInfo colourProperty     = null;

            IProjectDataObjectBaseRO[] sel = xiBox.CurrentSelection;
            if (sel != null && sel.Length == 1)
            {
                target = sel[0];
            }

            if (target != null)
            {
                //
                // Get the stored font:
                //
                colourProperty = target.GetType().GetProperty("Colour");
                // The target is used as an IBulletRO to read its current font, which is the base
                // for the new style.
                sourceFont     = (target as IBulletRO).Font;
                fontProperty   = target.GetType().GetProperty("Font");

                // Handle colour change request:
                if (xiStyleChange == eFontStyleChange.Colour)
                {
                    // A colour request changes only the Colour property, in a batch of its own,
                    // and returns before the font branch; without a Colour property nothing is
                    // fired.
                    if (colourProperty != null)
                    {
                        this.FireOnBatchStart(this, new ControlBatchEventArgs());

                        this.FireOnControlChanged(this, new ControlChangedEventArgs(target, colourProperty, xiNewColour));

                        this.FireOnBatchEnd(this, new ControlBatchEventArgs());

                    }
                    return;
                }

                // Proceeding to handle the font changes...
                if (target != null && sourceFont != null && fontProperty != null)
                {
                    // Starts from the current style and adds or masks out one flag; each Not case
                    // keeps only the other two flags, so Bold|Italic with NotBold gives Italic.
                    // Any other request leaves the style as it was.
                    FontStyle newStyle    = sourceFont.Style;
                    switch (xiStyleChange)
                    {
                        case eFontStyleChange.Bold:
                            newStyle |= FontStyle.Bold;
                            break;

                        case eFontStyleChange.NotBold:
                            FontStyle excludeBold = FontStyle.Italic | FontStyle.Underline;
                            newStyle &= excludeBold;
                            break;

                        case eFontStyleChange.Italic:
                            newStyle |= FontStyle.Italic;
                            break;

                        case eFontStyleChange.NotItalic:
                            FontStyle excludeItalic = FontStyle.Bold | FontStyle.Underline;
                            newStyle &= excludeItalic;
                            break;

                        case eFontStyleChange.NotUnderline:
                            FontStyle excludeUnderline = FontStyle.Bold | FontStyle.Italic;
                            newStyle &= excludeUnderline;
                            break;

                        case eFontStyleChange.Underline:
                            newStyle |= FontStyle.Underline;
                            break;
                    }

                    // Change the font if required:
                    if (sourceFont.Style != newStyle)
                    {
                        // No batch is fired when the style is unchanged, for example Bold
                        // requested on an already bold font.
                        this.FireOnBatchStart(this, new ControlBatchEventArgs());

                        // The replacement font keeps the source name and size and changes only the
                        // style.
                        this.FireOnControlChanged(this, new ControlChangedEventArgs(target, fontProperty,
                                                        new Font(sourceFont.Name, sourceFont.Size, newStyle)));

                        this.FireOnBatchEnd(this, new ControlBatchEventArgs());

                    }
                }
            }
        }
        #endregion

        #region Private Methods


        // IControlPrintObject method overloads
        public override void PrintControl(Graphics xiGraphics, Rectangle xiTarget)
        {
            // Draw in a white background first so that we don't cascade through.
            using (SolidBrush sb = new SolidBrush(Color.White))
            {
                // The white fill covers the whole target before anything is drawn on it.
                xiGraphics.FillRectangle(sb, xiTarget);
	        }

            // One scale factor is taken from the widths and used for heights and positions too;
            // printing an 800 pixel wide control into a 1200 pixel target gives 1.5, so a child at
            // (0, 200) lands 300 pixels below the target's top.
            float scale = ((float)(xiTarget.Width)) / this.Width;
            // Paint this control's canvas
            PaintControlToBitmap(this, xiGraphics, xiTarget.X, xiTarget.Y,  scale, true );
      
            // Paint any subcontrols of interest
            // because we don't yet know how to reformat the data
            // within the grids in normal mode.
            foreach (Control sub in this.Controls)
            {
                // Children that are not TalraBexComplexControlBase are skipped by this loop.
                TalraBexComplexControlBase agControl = sub as TalraBexComplexControlBase;
                if (agControl != null)
                {
                    // The print attribute decides per child whether it is printed and what border
                    // it gets.
                    PrintAttribute pa = FindPrintAttribute(sub);
                    // The child's location is scaled and then shifted by the target's origin.
                    Point   subLoc  = agControl.Location;
                    subLoc.X        = (int) (scale * subLoc.X);
                    subLoc.Y        = (int) (scale * subLoc.Y);
                    subLoc.Offset(xiTarget.X,xiTarget.Y);
                    
                    // A child is printed only when its attribute enables it, it is visible and it
                    // has a non-zero size; its target rectangle is its own size times the scale.
                    if (pa.Enabled && agControl.Visible && agControl.Height > 0 && agControl.Width > 0)
                    {
                        agControl.PrintControl(xiGraphics, new Rectangle(subLoc.X, subLoc.Y,
                            (int)(agControl.Width*scale), (int)(agControl.Height*scale)));

                    }

                    // The border goes around the same scaled rectangle; its width is scaled and
                    // truncated, so a width of 3 at scale 0.5 becomes 1.
                    int borderWidth = pa.BorderWidth;
                    if (pa.Enabled && agControl.Visible && borderWidth > 0)
                    {
                        borderWidth     = (int) (borderWidth * scale);
                        xiGraphics.DrawRectangle(new Pen(pa.BorderColour, borderWidth),
                            new Rectangle(subLoc.X, subLoc.Y, (int)(agControl.Width*scale), (int)(agControl.Height*scale)));
                    }
                }
            }

            // we have to manually render report header so that 
            // it can call the needed method to draw it in.
            if (Environment.Version.Major >= 2)
            {
                // hdrLoc starts at (0, 0), so scaling leaves it at zero and the header is drawn at
                // the target's origin.
                Point hdrLoc    = new Point();
                hdrLoc.X        = (int) (scale * hdrLoc.X);
                hdrLoc.Y        = (int) (scale * hdrLoc.Y);
                hdrLoc.Offset(xiTarget.X,xiTarget.Y);
                // The header draws itself through DrawGrid with the same scale, and only when the
                // runtime's major version is 2 or higher.
                usrReportHeader.DrawGrid(xiGraphics, hdrLoc, scale);
            }
        }

        /// <summary>
        /// An empty override: receiving focus does nothing at this level.
        /// </summary>
        public override void ReceiveFocus(bool xiStart)
        {
        }

        /// <summary>
        /// Method that refreshes all of the control sizes - this assumes
        /// that these calculations have been done already
        /// </summary>
        private void RefreshControlSizes()
        {
            // Stacks the children from the top: the header first, then the summary box, activity
            // group grid, current milestones, future milestones and issues box, each as wide as
            // this control and as tall as its ratio of the height left under the header.
            SuspendLayout ();
            usrReportHeader.SuspendLayout();
            usrSummaryBox.SuspendLayout();
            usrAGGrid.SuspendLayout();
            usrCurrentMilestonesGrid.SuspendLayout();
            usrFutureMilestonesGrid.SuspendLayout();

            int actualTop  = 0;
            usrReportHeader.Top     = actualTop;
            usrReportHeader.Width   =this.Width;
            // Header height is three times the header ratio times the slide height, truncated
            // before the multiply: with ratio 0.04 and a 500 pixel slide, (int)20 times 3 gives
            // 60. Without a control state the header keeps its current height.
            if (mControlState != null)
                usrReportHeader.Height  =3* (int)(((ProjectStatusReportControlState)mControlState).HeaderRatio * ResizeManager.SlideSize.Height);

            actualTop      += usrReportHeader.Height;

            // Each child height is its ratio of this remaining height, rounded down. With Height
            // 800 and a 60 pixel header, 740 remains, and a summary ratio of 0.2 gives 148.
            // Flooring each ratio on its own can leave a few pixels unused at the bottom, and
            // ratios summing to more than 1 push the last children past the bottom edge.
            int curHeight   = this.Height - actualTop;
            int bulletBoxRatio = (int)Math.Floor(mSummaryBoxRatio * curHeight);
            int agControlRatio = (int)Math.Floor(mAGGridRatio * curHeight);
            int instControlRatio = (int)Math.Floor(mCurrentMilestonesGridRatio * curHeight);
            int ramControlRatio = (int)Math.Floor(mFutureMilestonesGridRatio * curHeight);
            int issuesBoxRatio = (int)Math.Floor(mIssuesBoxRatio * curHeight);
            // A zero height hides the summary box and does not advance actualTop, so the next
            // child moves up into its place.
            if (bulletBoxRatio == 0)
            {
                this.usrSummaryBox.Visible  = false;
                usrSummaryBox.Height        = bulletBoxRatio;

            }
            else
            {
                this.usrSummaryBox.Top      = actualTop;
                this.usrSummaryBox.Left     = 0;
                this.usrSummaryBox.Visible  = true;
                this.usrSummaryBox.Height   = bulletBoxRatio;
                this.usrSummaryBox.Width    = this.Width;
                // The box rebuilds its layout once its new bounds are set.
                this.usrSummaryBox.CreateLayout();
                actualTop                  += bulletBoxRatio;
            }

            // The activity group grid gets zero height when its ratio is zero, but its Visible
            // flag is left unchanged.
            if (agControlRatio == 0)
            {
                usrAGGrid.Height    = 0;
            }
            else
            {
                usrAGGrid.Top               = actualTop;
                usrAGGrid.Left              = 0;
                usrAGGrid.Height            = agControlRatio;
                usrAGGrid.Width             = this.Width;
                // Column widths are recalculated after the new width is set.
                usrAGGrid.RefreshColumnWidths();
                actualTop                  += agControlRatio;
                usrAGGrid.Refresh();

            }

            // The milestone grids are hidden at zero height; otherwise each gets its column widths
            // from the matching list in the control state.
            if (instControlRatio == 0)
            {
                usrCurrentMilestonesGrid.Visible  = false;
                usrCurrentMilestonesGrid.Height   = 0;
            }
            else
            {
                usrCurrentMilestonesGrid.Top           = actualTop;
                usrCurrentMilestonesGrid.Left          = 0;
                usrCurrentMilestonesGrid.Visible       = true;
                usrCurrentMilestonesGrid.Height        = instControlRatio;
                usrCurrentMilestonesGrid.Width         = this.Width;
                usrCurrentMilestonesGrid.RefreshColumnWidths( ControlState.CurrentMilestonesColumnWidths );
                usrCurrentMilestonesGrid.Refresh();
                actualTop                           += instControlRatio;
            }

            if (ramControlRatio == 0)
            {
                usrFutureMilestonesGrid.Visible          = false;
                usrFutureMilestonesGrid.Height           = 0;
            }
            else
            {
                usrFutureMilestonesGrid.Top        = actualTop;
                usrFutureMilestonesGrid.Left       = 0;
                usrFutureMilestonesGrid.Visible    = true;
                usrFutureMilestonesGrid.Height     = ramControlRatio;
                usrFutureMilestonesGrid.Width      = this.Width;
                usrFutureMilestonesGrid.RefreshColumnWidths( ControlState.FutureMilestonesColumnWidths );
                actualTop                         += ramControlRatio;
            }


            // Same zero-height rule for the issues box, the last child in the stack.
            if (issuesBoxRatio == 0)
            {
                usrIssuesBox.Visible  = false;
                usrIssuesBox.Height   = bulletBoxRatio;

            }
            else
            {
                usrIssuesBox.Top            = actualTop;
                usrIssuesBox.Left           = 0;
                usrIssuesBox.Visible        = true;
                usrIssuesBox.Height         = issuesBoxRatio;
                usrIssuesBox.Width          = this.Width;
                usrIssuesBox.CreateLayout();
                actualTop                  += issuesBoxRatio;
            }


            // Layout resumes on the children in reverse order of suspension, and on this control
            // last.
            usrFutureMilestonesGrid.ResumeLayout();
            usrCurrentMilestonesGrid.ResumeLayout();
            usrAGGrid.ResumeLayout();

            usrSummaryBox.ResumeLayout();
            usrReportHeader.ResumeLayout();
            ResumeLayout();

        }

        #endregion
        
        #region Resize Methods

        /// <summary>
        /// Only passes the event on; the children are not re-laid out here.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
			base.OnSizeChanged(e);
        }

        #endregion

        /// <summary>
        /// Raises PSRDialogueRequested only when it has subscribers; the sender is this control,
        /// not the child that asked.
        /// </summary>
        protected void OnPSRDialogueRequested(PSRDialogueRequestArgs xiArgs)
        {
            if (PSRDialogueRequested != null)
            {
                PSRDialogueRequested(this, xiArgs);
            }
        }

        #region BulletBox Events

        /// <summary>
        /// New bullets are created by the base handler against the report in the control state;
        /// ChangesMade is set after it so the report counts as modified.
        /// </summary>
        private void usrSummaryBox_OnNewBullet(object sender, NewBulletEventArgs e)
        {
            this.StandardOnNewBullet(sender, e, ((ProjectStatusReportControlState)(this.mControlState)).StatusReport);
            ((ProjectStatusReportControlState)(this.mControlState)).StatusReport.ChangesMade = true;
        }

        /// <summary>
        /// Right-clicks in either box need no handling at this level.
        /// </summary>
        private void usrSummaryBox_OnBulletControlRightClicked(object sender, EventArgs e)
        {
            // No context menu changes required
        }

        /// <summary>
        /// Text edits go through the base handler, then mark the report modified.
        /// </summary>
        private void usrSummaryBox_OnBulletTextChanged(object sender, BulletTextChangedEventArgs e)
        {
            this.StandardOnBulletTextChanged(sender, e);
            ((ProjectStatusReportControlState)(this.mControlState)).StatusReport.ChangesMade = true;
        }


        /// <summary>
        /// Deleting an empty bullet goes through the base handler, then marks the report modified.
        /// </summary>
        private void usrSummaryBox_OnDeleteEmptyBullet( object sender, BulletDeleteEventArgs e )
        {
            this.StandardOnDeleteEmptyBullet(sender, e);
            ((ProjectStatusReportControlState)(this.mControlState)).StatusReport.ChangesMade = true;
        }
        private void usrSummaryBox_OnFormatBullet( object xiSender, BulletFormatChangedEventArgs xiArgs )
        {
            // Handled in each sub control (dblclick and contextmenu)
        }

        /// <summary>
        /// Merging bullets goes through the base handler, then marks the report modified.
        /// </summary>
        private void usrSummaryBox_OnMergeBullet(object sender, MergeBulletEventArgs e)
        {
            this.StandardOnBulletMerge(sender, e);
            ((ProjectStatusReportControlState)(this.mControlState)).StatusReport.ChangesMade = true;
        }

        /// <summary>
        /// The report is marked modified first; the swap is then written as two change events in
        /// one batch, and the cursor is put at the second bullet's old sort position.
        /// </summary>
        private void usrSummaryBox_OnSwapBullet(object xiSender, BulletMovedEventArgs xiArgs)
        {
            // Custom handling rather than the standard one, so that
            // the cursor position is re-established
            ((ProjectStatusReportControlState)(this.mControlState)).StatusReport.ChangesMade = true;
            BulletBoxControl sender         = xiSender as BulletBoxControl;
            BulletMovedEventArgs args= xiArgs as BulletMovedEventArgs;

            int selectionLength 		    = -1;
		    int selectionStart   		    = -1;
		    int line2Pos  				    = -1;
            if ( sender != null )
            {
                sender.GetCursorPosition(out selectionStart, out selectionLength);
                // line2Pos keeps BulletTwo's sort order from before the swap, which is the
                // position BulletOne takes afterwards.
                line2Pos                        = args.BulletTwo.SortOrder;
            }

            Hashtable firstBulletChanges    = new Hashtable();
            Hashtable secondBulletChanges   = new Hashtable();

            // Both properties are looked up on Bullet, and SortOrder is read from each bullet
            // through reflection.
            PropertyInfo sortProp           = typeof(Bullet).GetProperty("SortOrder");
            PropertyInfo textProp           = typeof(Bullet).GetProperty("Text");
            
            // A null text leaves that bullet's text unchanged; only a supplied text is written.
            if (args.BulletOneText != null)
            {
                firstBulletChanges.Add(textProp, args.BulletOneText);
            }
            
            if (args.BulletTwoText != null)
            {
                secondBulletChanges.Add(textProp, args.BulletTwoText);
            }
            
            // Each bullet takes the other's sort order, and its text goes with it when supplied.
            firstBulletChanges.Add(sortProp, sortProp.GetValue(args.BulletTwo, null));
            // With BulletOne at sort order 3 and BulletTwo at 4, the first change sets BulletOne
            // to 4 and the second sets BulletTwo to 3.
            secondBulletChanges.Add(sortProp, sortProp.GetValue(args.BulletOne, null));

			// The batch is sent with the box as sender, while each change event is sent with its
			// own bullet as sender.
			FireOnBatchStart( xiSender, new ControlBatchEventArgs());

			FireOnControlChanged( args.BulletOne, new ControlChangedEventArgs( args.BulletOne, firstBulletChanges ));
			FireOnControlChanged( args.BulletTwo, new ControlChangedEventArgs( args.BulletTwo, secondBulletChanges ));

			FireOnBatchEnd( xiSender, new ControlBatchEventArgs());

            if (sender != null)
            {
                // The cursor goes to line2Pos, where BulletOne now sits, keeping the length
                // selected before; in the example above that is position 4.
                sender.SetCursorPosition(line2Pos,  /*start of 2nd line*/
                    selectionLength, true									/* length */);
            }

        }
        /// <summary>
        /// The report is marked modified in every case, while the cursor is saved and restored
        /// around the indent change only when the sender is a BulletBoxControl.
        /// </summary>
        private void usrSummaryBox_OnBulletIndentChanged(object xiSender, BulletIndentChangedEventArgs xiArgs)
        {
            ((ProjectStatusReportControlState)(this.mControlState)).StatusReport.ChangesMade = true;
            int selectionLength  = -1;
		    int selectionStart   = -1;
            BulletBoxControl sender = null;

            if (xiSender is BulletBoxControl)
            {
                sender       = (BulletBoxControl) xiSender;
                sender.GetCursorPosition(out selectionStart, out selectionLength);
            }
                
            // The base handler performs the indent change whatever the sender type.
            StandardOnBulletIndentChanged(xiSender, xiArgs);

            if (sender != null)
            {
                sender.SetCursorPosition(selectionStart, selectionLength, true);
            }
        }
        #endregion

        #region MessageLog Events
        
        /// <summary>
        /// Simple usability trick - if the user tabs into a box,
        /// refresh the selection so that the edit buttons always get
        /// refreshed no matter how focus is gained.
        /// </summary>
        private void BulletBox_Enter(object sender, System.EventArgs e)
        {
            SetSelectionChanged();
        }
        

        /// <summary>
        /// Simple usability trick - when the user leaves, we need 
        /// to set selection still. This is because a user clicking in
        /// another bulletbox will result in the new box firing 
        /// selection changed, then control will leave, which 
        /// makes the implementation trip up. So test which control
        /// has focus - if none, then irrelavant, but if we still have
        /// focus, do the refresh again.
        /// </summary>        
        private void BulletBox_Leave(object sender, System.EventArgs e)
        {            
            // ContainsFocus is asked of this whole report, so moving from one box to the other, or
            // to a grid, still refreshes the selection.
            if (ContainsFocus)
            {                                            
                SetSelectionChanged();
            }
        }
       
        #endregion

        /// <summary>
        /// A Final report raises nothing for the header; otherwise the request names the header
        /// section.
        /// </summary>
        private void usrReportHeader_PSRDialogueViewRequested(object sender, System.EventArgs e)
        {
            ProjectStatusReportControlState psrSelectionState = ControlState;
            if (psrSelectionState.StatusReport.SaveState != eStatusReportSaveState.Final)
            {
                OnPSRDialogueRequested(new PSRDialogueRequestArgs(PSRDialogueRequestArgs.ePSRSubControl.HeaderSection));
            }
        }

        /// <summary>
        /// Requests from the current milestones grid are raised as DueMilestoneGrid, under the same
        /// Final check.
        /// </summary>
        private void usrCurrentMilestonesGrid_PSRDialogueViewRequested(object sender, System.EventArgs e)
        {
            ProjectStatusReportControlState psrSelectionState = ControlState;
            if (psrSelectionState.StatusReport.SaveState != eStatusReportSaveState.Final)
            {
                OnPSRDialogueRequested(new PSRDialogueRequestArgs(PSRDialogueRequestArgs.ePSRSubControl.DueMilestoneGrid));
            }
        }

        /// <summary>
        /// Requests from the future milestones grid are raised as FutureMilestonesGrid, and Final
        /// reports are ignored the same way.
        /// </summary>
        private void usrFutureMilestonesGrid_PSRDialogueViewRequested(object sender, System.EventArgs e)
        {
            ProjectStatusReportControlState psrSelectionState = ControlState;
            if (psrSelectionState.StatusReport.SaveState != eStatusReportSaveState.Final)
            {
                OnPSRDialogueRequested(new PSRDialogueRequestArgs(PSRDialogueRequestArgs.ePSRSubControl.FutureMilestonesGrid));
            }
        }

        /// <summary>
        /// Activity group grid requests are raised as AGGrid under the same Final check.
        /// </summary>
        private void usrAGGrid_PSRDialogueViewRequested(object sender, System.EventArgs e)
        {
            ProjectStatusReportControlState psrSelectionState = ControlState;
            if (psrSelectionState.StatusReport.SaveState != eStatusReportSaveState.Final)
            {
                OnPSRDialogueRequested(new PSRDialogueRequestArgs(PSRDialogueRequestArgs.ePSRSubControl.AGGrid));
            }
        }

        

   }
}
