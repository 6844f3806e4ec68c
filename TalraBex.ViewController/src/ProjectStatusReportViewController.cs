using System;
using System.Collections;
using System.Collections.Specialized;

using System.Windows.Forms;

using DD = TalraBex.PageControlLib;
using UIS = TalraBex.DataModel.UIState;
using DMO = TalraBex.DataModel.Objects;
using ROO = TalraBex.DataModel.Objects.ReadOnly;
using MD = TalraBex.DataModel;
using CA = TalraBex.Commands;
using PT = TalraBex.Pagination;
using TalraBex.Utils.Trace;
using TalraBex.Language;
using TalraBex.Controller;

namespace TalraBex.ViewController
{
    /// <summary>
    /// ViewController for the ProjectStatusReportViewController
    /// </summary>
    public class ProjectStatusReportViewController : ViewControllerBase
    {
        private PT.ProjectStatusReportHelper mProjectStatusReportHelper;
        private WeakProjectStatusReportViewControllerContainer mWeakContainer;

        // the WeakProjectStatusReportViewControllerContainer should detect a garbage 
		// collected instance of a ProjectStatusReportViewController 
		private class WeakProjectStatusReportViewControllerContainer : System.WeakReference
		{
			public WeakProjectStatusReportViewControllerContainer(ProjectStatusReportViewController xiTarget) 
                : base(xiTarget)
			{
			}

			/// <summary>
			/// This handler encapulates and then RE-Raises the event it receive so that the
            /// ControlState UpdatedInDataModel events handled by it are passed to it from the
			/// ControlState. There is a chain of weak handlers, if this Container is still
			/// alive, so should be the target of this method to which we route the Event
			/// </summary>
			/// <param name="sender"></param>
			/// <param name="e"></param>
			public void ProjectStatusReportControlStateChanged(object sender, UIS.ControlStateUpdatedInDataModelArgs e)
			{
				Trace.Write(eTraceLevel.DEBUG, "WeakProjectStatusReportControlStateChanged");

				// Target goes null once the view controller has been garbage collected. Routing
				// through the WeakReference keeps the ControlState's event subscription from
				// holding the controller alive.
				ProjectStatusReportViewController viewController = Target as ProjectStatusReportViewController;

				if (viewController != null)
				{
					viewController.ProjectStatusReportControlStateChanged(sender, e);
				}
				else
				{
					// The controller is gone, so this container unsubscribes itself from the
					// ControlState that raised the event. Otherwise the dead handler would keep
					// firing on every change.
					UIS.ControlState controlState = sender as UIS.ControlState;

					if (controlState != null)
					{
						// A new delegate is built here, but removal still works because delegates
						// compare equal on target and method.
						controlState.ValueChanged -= new UIS.ControlStateBase.ValueChangedEventHandler(this.ProjectStatusReportControlStateChanged);
						Trace.Write(eTraceLevel.WARNING, "ProjectStatusReportViewController no longer exists, removing ViewOnDataModelChanged Handler");
					}
				}
			} //WeakProjectStatusReportControlStateChanged
		} //Close WeakProjectStatusReportViewControllerContainer

        // CONSTRUCTOR

		public ProjectStatusReportViewController() : 
			base(UIS.eViewType.ProjectStatusReport)
            {}

		public override string GetHelpString()
		{
			return "";
		} //GetHelpString

        public override string ViewTitleFormat
        {
            get
            {
                return "";
            }
        }

        public override string ViewTitle
        {
            get
            {
                return "";
            }
        }

        public override string ViewTitleSortBy
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// get the control state of the contents area of the view (i.e. not the command button bar
        /// or the classic menu).  In most cases this is the mCurrentState since the other two other areas
        /// are optional
        /// </summary>
        /// <returns>the  control state of the contents area of the view</returns>
        public override UIS.ControlState GetBodyControlState()
        {
            Trace.Write(eTraceLevel.DEBUG, "ViewControllerActivityBasedPlanning.GetBodyControlState() - enter");

            // The body of this view is the ProjectStatusReport ControlState.
            UIS.ControlState retVal = mState.GetControlState(UIS.eControlType.ProjectStatusReport);

            Trace.Write(eTraceLevel.DEBUG, "ViewControllerStatusReport.GetBodyControlState() - exit");
            return retVal;

        }   //GetBodyControlState


		protected override DD.PageControlBase CreatePageControl(int xiPage)
		{

            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.CreatePageControl() - enter");
			DD.PageControlBase retVal = new DD.ProjectStatusReportPageControl(mState); 
			Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.CreatePageControl() - exit");

			return retVal;

		}   //CreatePageControl


        protected override void RetrieveData(UIS.ControlState xiControl)
        {
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatus..ViewController.RetrieveData - begins");

            switch (xiControl.ControlType)
            {
                case UIS.eControlType.ProjectStatusReport:

                    // Report data is not loaded here; other control types fall through to the base
                    // class.
                    break;
                default:
                    base.RetrieveData(xiControl);
                    break;
            }

            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.RetrieveData - ends");
        }


        /// <summary>
        /// Checks whether or not any of the page controls for this view are displaying hidden milestone
		/// or activities that are not displayed in the DataModel
		/// used when deciding if need to allow user to undo their last hide operation (if any hiding has taken place)
        /// </summary>
        /// <returns></returns>
		public override bool HasHiddenItems()
		{
			return false;
		} //HasHiddenItems


		/// <summary> Builds an EventArgs object for a ViewControllerContext clipboard callback </summary>
		/// <param name="xiContext">"CanConsume" on paste/drag/OCB hoevering or "Consume" to execute paste/drag/OCB</param>
		/// <param name="xiObjectType">The Type of object currently on the clipboard</param>
		/// <param name="xiFirstObjectToPaste">First object to attempt to paste from an array of clipboard objects</param>
		/// <returns>ViewControllerContextClipboardCallbackArgs constructed from given parameters, or NULL</returns>
		public override object PasteContextCallback(
			MD.ePasteContext xiContext, 
			Type xiObjectType, 
			object xiFirstObjectToPaste
			)
		{

			return null;
		} //PasteContextCallback



		protected override PT.HelperBase GetPaginationHelper(
			UIS.ControlState xiControlState, 
			UIS.eViewType xiView)
		{
			Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController::GetPaginationHelper - begin");
			PT.HelperBase helperForControl = null;

			// Helpers are cached per ControlState, so a repeat request for the same state returns
			// the same helper and its handlers are not wired twice.
			if (mHelperCache.ContainsKey(xiControlState))
			{
				helperForControl = mHelperCache[xiControlState] as PT.HelperBase;
			}
			else
			{
				switch (xiControlState.ControlType)
				{
                    case UIS.eControlType.ProjectStatusReport:
                    {
                        // Only one ProjectStatusReportHelper is ever created. A second
                        // ProjectStatusReport ControlState would get this same instance added to
                        // the cache under its own key.
                        if (mProjectStatusReportHelper == null)
                        {
                            mProjectStatusReportHelper = new PT.ProjectStatusReportHelper(xiControlState, xiView);
                            // Repagination and refresh requests from the helper are routed back to
                            // this controller's overrides, which clear the stored CIAs before
                            // deferring to the base class.
                            mProjectStatusReportHelper.RepaginationRequiredHandler = new PT.ControlItemAssignment.RepaginationRequired(this.ViewRepaginationRequired);
                            mProjectStatusReportHelper.ControlRefreshRequiredHandler = new PT.ControlItemAssignment.ControlRefreshRequired(this.ControlRefreshRequiredDelayed);

                            mHelperCache[xiControlState] = mProjectStatusReportHelper;
                        }

                        helperForControl = mProjectStatusReportHelper;
                        break;
                    }
					default:
					{
						helperForControl = base.GetPaginationHelper(xiControlState, xiView);
						break;
					}
				}
			}

			Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController::GetPaginationHelper - end");
			return helperForControl;

		} //GetPaginationHelper

        /// <summary>
        /// event raised when one of the PTModels for one of the PageControls
        /// used by the view determines that its data is out of date.
        /// </summary>
        /// <remarks>
        /// this event must be raised on a per-page basis, rather than an
        /// all-pages basis (as is done for repagination avoidance) . 
        /// in this case the targeted pages are accessed from the CIA that hold
        /// spare data
        /// </remarks>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlRefreshRequired(object sender, PT.ControlItemAssignment.RefreshRequiredEventArgs e)
        {
            // The cast assumes every page is a ProjectStatusReportPageControl. A null Page, or any
            // other page type, makes the call below throw.
            foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
            {
                DD.ProjectStatusReportPageControl pageControl = 
                    pageControlWrapper.Page as DD.ProjectStatusReportPageControl;
                
                pageControl.RefreshControlFromExistingData(UIS.eControlType.ProjectStatusReport);
            }

        }//ControlRefreshRequired


        protected override void Project_Changed(object sender, MD.DataObjectUpdatedEventArgs e)
        {
            base.Project_Changed(sender, e);

            if (mState != null)
            {
                UIS.ProjectStatusReportControlState pSRControlState =
                    mState.GetControlState(UIS.eControlType.ProjectStatusReport) as
                    UIS.ProjectStatusReportControlState;

                // Only changes to the report currently shown are passed on. These properties
                // change the page controls' setup, not the layout, so the pages call
                // ResetupControls and are not repaginated.
                if (e.OriginatingObject is DMO.StatusReport)
                {
                    //this event covers changes to the properties on the report...
                    switch (e.PropertyName)
                    {
                        case "SaveState":
                        case "ProjectTitle":
                        case "FinalReportText":
                        case "ReportedBy":
                        case "ProofedBy":
                        case "History":
                        {
                            //...so only bother with it if it indeed belongs to the active report

                            if (pSRControlState != null &&
                                pSRControlState.StatusReport == (DMO.StatusReport)e.OriginatingObject)
                            {
                                if (e.PropertyName == "SaveState")
                                {
                                    // The application-wide save status is updated here so it
                                    // tracks SaveState edits made through commands, including
                                    // undo.
                                    ApplicationStateManager.Instance.StatusReportSaveStatus = (DMO.eStatusReportSaveState)e.NewValue;
                                }
                                //...then cascade the change to the pages 
                                foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
                                {
                                    
                                    if (pageControlWrapper.Page != null)
                                    {
                                        pageControlWrapper.Page.ResetupControls();
                                    }

                                }
                            }
                            break;
                        } //switch end for events you care about
                    }
                }

                // Each date invalidates only the cached CIAs that depend on it: StartDate the
                // activities, EndDate the milestones. StatusDate passes the None sub-type. This
                // runs for any StatusReport, not just the active one.
                if (e.OriginatingObject is DMO.StatusReport && mProjectStatusReportHelper != null)
                {
                    switch (e.PropertyName)
                    {
                        case "StartDate":
                        {
                            // mProjectStatusReportHelper is only created in GetPaginationHelper,
                            // so it stays null until pagination has run.
                            mProjectStatusReportHelper.ClearStoredCIAs(PT.ProjectStatusReportControlItemAssignment.eSubControlType.ActivityGroup);
                            break;
                        }
                        case "EndDate":
                        {
                            mProjectStatusReportHelper.ClearStoredCIAs(PT.ProjectStatusReportControlItemAssignment.eSubControlType.CurrentMilestones);
                            mProjectStatusReportHelper.ClearStoredCIAs(PT.ProjectStatusReportControlItemAssignment.eSubControlType.FutureMilestones);
                            break;
                        }
                        case "StatusDate":
                        {
                            mProjectStatusReportHelper.ClearStoredCIAs(PT.ProjectStatusReportControlItemAssignment.eSubControlType.None);
                            break;
                        }
                    }
                }

                //this event covers all the moveable items i.e. anything where the contents have a dynamic impact
                //so lenghts of any text, or positions of milestones need updatng...
                //...also covers the need to redisplay when one or activities or milestones 
                //or mixtures of these are added and it comes from the view when isuch things can/are actioned

                if (e.OriginatingObject is DMO.StatusReport ||
                    e.OriginatingObject is DMO.ReportActivityGroup ||
                    e.OriginatingObject is DMO.ReportMilestone ||
                    (e.OriginatingObject is DMO.Bullet && (((ROO.IBulletRO)e.OriginatingObject)).Parent is 
                    DMO.StatusReport))
                {
                    bool doTheRebuild;

                    doTheRebuild = true;

                    //on Bullets, only certain types are relevant
                    if (e.OriginatingObject is DMO.Bullet &&
                        (e.PropertyName != "Significance"
                        && e.PropertyName != "IndentLevel"
                        && e.PropertyName != "State" 
                        && e.PropertyName != "Bullet_Change1"// <-- covers Description change 
                        && e.PropertyName != "DateDue"
                        && e.PropertyName != "BulletType")
                        )
                    {
                        doTheRebuild = false;
                    }

                    // Only CurrentWeek, NextWeek and General bullets appear on these pages, so a
                    // change to any other bullet type never triggers a rebuild.
                    if (e.OriginatingObject is DMO.Bullet
                        && ((DMO.Bullet)e.OriginatingObject).Type != DMO.eBulletType.CurrentWeek
                        && ((DMO.Bullet)e.OriginatingObject).Type != DMO.eBulletType.NextWeek
                        && ((DMO.Bullet)e.OriginatingObject).Type != DMO.eBulletType.General
                        )
                    {
                        doTheRebuild = false;
                    }

                    if (doTheRebuild)
                    {
                        foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
                        {
                            if (pageControlWrapper.Page != null)
                            {
                                // Pages are marked dirty and allowed to rebind even when their
                                // data compares equal. Without this, Repaginate could skip pages
                                // whose cached data looks unchanged.
                                pageControlWrapper.IsDirty = true;

                                if (pageControlWrapper.Page != null)
                                {
                                    pageControlWrapper.Page.RebindIfDataEqual = true;
                                }
                            }
                        }
                        
                        //Recalculate...

                        Repaginate(false, false);
                    }
                }
            }

        }//Project_Changed


        protected override void GenerateStatusDialogueInternal()
        {
        }

        protected override void ViewRepaginationRequired(object sender, TalraBex.Pagination.ControlItemAssignment.RepaginationRequiredEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.ViewRepaginationRequired - enter");

            //ask all the pages to throw off their previously held pagination data
            //so that when they repaint and reacreate their PTModels there will be no
            //carry-over from the old concatenation

            ClearStoredCIAs(sender);

            foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
            {
                pageControlWrapper.IsDirty = true;
                if (pageControlWrapper.Page != null)
                {
                    pageControlWrapper.Page.RebindIfDataEqual = true;
                }
            }
            base.ViewRepaginationRequired(sender, e);

            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.ViewRepaginationRequired - exit");

        }   //ViewRepaginationRequired


        /// <summary>
        /// Synchronous response to lowest level refresh event - called in response to a delayed asynchronous request
        /// received from the repagination moderator
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected override void ControlRefreshRequiredDelayed(object sender, PT.ControlItemAssignment.RefreshRequiredEventArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.ControlRefreshRequiredDelayed - enter");

            ClearStoredCIAs(sender);

            base.ControlRefreshRequiredDelayed(sender, e);

            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.ControlRefreshRequiredDelayed - exit");
        }

        /// <summary>
        /// Clear stored CIAs that model the view.
        /// </summary>
        /// <remarks>The method offers different levels of granularity depending on the type that is passed to it.
        /// A null controlItemAssignment will clear all stored CIAs, however a specified 
        /// PT.ProjectStatusReportControlItemAssignment object will only clear the subtypes of CIA that are affected.</remarks>
        /// <param name="xiCIA">null to blank all CIAs modelling this view, or a 
        /// PT.ProjectStatusReportControlItemAssignment to selectively blank CIAs</param>
        protected void ClearStoredCIAs(object xiCIA)
        {
            Trace.Write(eTraceLevel.DEBUG, "ClearStoredCIAs - enter");

            // Only a ProjectStatusReportControlItemAssignment sender clears anything, and then
            // only its own sub-type. Any other sender, including null, clears nothing.
            PT.ProjectStatusReportControlItemAssignment pSRxiCIA = xiCIA as PT.ProjectStatusReportControlItemAssignment;

            if (pSRxiCIA != null && mProjectStatusReportHelper != null)
            {
                mProjectStatusReportHelper.ClearStoredCIAs(pSRxiCIA.SubControlType);
            }
            
            Trace.Write(eTraceLevel.DEBUG, "ClearStoredCIAs - enter");
        }   //ClearStoredCIAs

        protected void ClearStoredCIAs()
        {
            Trace.Write(eTraceLevel.DEBUG, "ClearStoredCIAs - enter");

            if (mProjectStatusReportHelper != null)
            {
                mProjectStatusReportHelper.ClearStoredCIAs();
            }

            Trace.Write(eTraceLevel.DEBUG, "ClearStoredCIAs - enter");
        }   //ClearStoredCIAs

		private void ProjectStatusReportControlStateChanged(object sender, UIS.ControlStateUpdatedInDataModelArgs e)
        {
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportControlStateChanged: - enter");
            
            // A different report, or no report at all, resets the save status (NoReport when null)
            // and drops every cached CIA, since none of them belong to the new report.
            if (e.UpdatedProperty == "StatusReport")
            {
                if (e.NewValue != null)
                {
                    Controller.ApplicationStateManager.Instance.StatusReportSaveStatus = ((DMO.StatusReport)e.NewValue).SaveState;
                }
                else
                {
                    Controller.ApplicationStateManager.Instance.StatusReportSaveStatus = DMO.eStatusReportSaveState.NoReport;
                }

                if (mProjectStatusReportHelper != null)
                {
                    mProjectStatusReportHelper.ClearStoredCIAs();
                }
            }

            // Repagination runs when the value actually changed or the old value was null.
            // ViewMode, StartDate and EndDate always force it, even when the old and new values
            // compare equal.
            if (e.OldValue == null ||
                !e.OldValue.Equals(e.NewValue) ||
                e.UpdatedProperty == "ViewMode" ||
                e.UpdatedProperty == "StartDate" || 
                e.UpdatedProperty == "EndDate")
            {
                foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
                {
                    if (pageControlWrapper != null && pageControlWrapper.Page != null)
                    {
                        pageControlWrapper.IsDirty = true;
                        if (pageControlWrapper.Page != null)
                        {
                            pageControlWrapper.Page.RebindIfDataEqual = true;
                        }
                    }
                }

                ClearStoredCIAs();

                Repaginate(false);
            }

            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportControlStateChanged: - exit");
        }


        protected override void RegisterDataModelHandlers()
        {
            // The weak container must exist before any handler below is attached, since both
            // subscriptions bind to its method and not to this controller.
            mWeakContainer = new WeakProjectStatusReportViewControllerContainer(this);

            base.RegisterDataModelHandlers();

            UIS.ControlState projectStatusReportControlState = mState.GetControlState(UIS.eControlType.ProjectStatusReport);

            if (projectStatusReportControlState != null)
            {
                UIS.ControlStateBase.ValueChangedEventHandler dataModelEventHandler = new UIS.ControlStateBase.ValueChangedEventHandler(
                    mWeakContainer.ProjectStatusReportControlStateChanged);

                //repagination
                projectStatusReportControlState.ValueChanged += dataModelEventHandler;
            }

            // This also listens to the body ControlState of the Status view, so changes there
            // repaginate this report too. Both events feed the same forwarding method.
            UIS.ControlState bodyControlState = ViewControllerManager.Instance.
                GetViewController(UIS.eViewType.Status).GetBodyControlState();

            if (bodyControlState != null)
            {
                //repagination
                bodyControlState.ValueChanged += new UIS.ControlStateBase.ValueChangedEventHandler(mWeakContainer.ProjectStatusReportControlStateChanged);
            }
        }

        private void Event_Created(object xiSender, MD.DataObjectCreatedEventArgs xiArgs)
        {
            
        }



        /// <summary>
        /// Method called from Controller to inform the View that a change has been made in 
        /// the DataModel that requires a repagination on the View
        /// </summary>
        public void ViewDataChanged()
        {
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.ViewDataChanged() - Enter");

            // This only flags that repagination is needed and marks the pages dirty; it does not
            // repaginate straight away.
            mRepaginationRequired = true;

            foreach (ViewControllerBase.PageControlWrapper pageControlWrapper in mPages)
            {
                if (pageControlWrapper.Page != null)
                {
                    pageControlWrapper.IsDirty = true;
                    if (pageControlWrapper.Page != null)
                    {
                        pageControlWrapper.Page.RebindIfDataEqual = true;
                    }
                }
            }

            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.ViewDataChanged() - exit");
        }   //ViewDataChanged

        public bool FinaliseReport()
        {
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController::FinaliseReport - begin");
            bool canContinue = false;

            DMO.ReadOnly.IStatusReportRO currentReport = ((UIS.ProjectStatusReportViewState)mState).StatusReport;

            // Finalising is refused for a missing, deleted or already final report, and returns
            // false in those cases.
            if (currentReport != null && currentReport.SaveState != DMO.eStatusReportSaveState.Final &&
                !currentReport.Deleted)
            {
                canContinue = this.Save(DMO.eStatusReportSaveState.Final, true);

            }
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController::FinaliseReport - end");
            return canContinue;
        }

        public void MakeFinalisedReportEditable()
        {
            DMO.ReadOnly.IStatusReportRO currentReport = ((UIS.ProjectStatusReportViewState)mState).StatusReport;

            // This is the reverse of FinaliseReport: only a final, non-deleted report is set back
            // to Draft. The change runs through a CommandGroup on the CommandManager.
            if (currentReport != null && currentReport.SaveState == DMO.eStatusReportSaveState.Final &&
                !currentReport.Deleted)
            {
                System.Collections.Hashtable changeCommandParameters = new System.Collections.Hashtable();

                changeCommandParameters.Add(typeof(DMO.StatusReport).GetProperty("SaveState"),
                    DMO.eStatusReportSaveState.Draft);

                CA.UpdateCommand changeCommand = new TalraBex.Commands.UpdateCommand((DMO.StatusReport)currentReport,
                    changeCommandParameters);

                ArrayList commandsForGroup = new ArrayList();
                commandsForGroup.Add(changeCommand);

                CA.CommandGroup command = new TalraBex.Commands.CommandGroup(commandsForGroup);
                CA.CommandManager.Instance.ExecuteCommand(command);

            }
        }


        public bool SaveDraft()
        {
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController::SaveDraft - begin");
            bool canContinue = false;

            DMO.ReadOnly.IStatusReportRO currentReport = ((UIS.ProjectStatusReportViewState)mState).StatusReport;

            // A final report cannot be saved as a draft here; MakeFinalisedReportEditable has to
            // move it back to Draft first.
            if (currentReport != null && currentReport.SaveState != DMO.eStatusReportSaveState.Final &&
                !currentReport.Deleted)
            {
                canContinue = this.Save(DMO.eStatusReportSaveState.Draft, true);
            }
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController::SaveDraft - end");
            return canContinue;
        }

        /// <summary>
        /// Gives the current report the save state through an UpdateReportSaveStateCommand, the
        /// mark that discarding later changes reverts back to.
        /// </summary>
        private bool Save(DMO.eStatusReportSaveState xiSaveState, bool xiUndoable)
        {
            DMO.StatusReport currentReport = ((UIS.ProjectStatusReportViewState)mState).StatusReport;
            if (currentReport == null)
            {
                return false;
            }

            CA.UpdateReportSaveStateCommand saveCommand = new CA.UpdateReportSaveStateCommand(currentReport,
                typeof(DMO.StatusReport).GetProperty("SaveState"), xiSaveState,
                xiUndoable ? CA.eUndoBehaviour.Normal : CA.eUndoBehaviour.NoUndo);

            return CA.CommandManager.Instance.ExecuteCommand(saveCommand);
        }

        public enum ePSRViewChange
        {
            /// <summary>
            /// Placeholder member: BeforeViewChange returns only Change,
            /// ChangeAndDiscardEntireReport or DoNotChange, never Null.
            /// </summary>
            Null,
            Change,
            ChangeAndDiscardEntireReport,
            DoNotChange,

            // Names the callers use for these answers.
            Cancel = DoNotChange,
            LeaveWithoutSaving = ChangeAndDiscardEntireReport
        }

		public ePSRViewChange BeforeViewChange()
		{
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.BeforeViewChange() - enter");
            // Defaults to Change, so with no report, or nothing to save, the view change goes
            // ahead.
            ePSRViewChange retVal = ePSRViewChange.Change;

            DMO.ReadOnly.IStatusReportRO statusReport = ((UIS.ProjectStatusReportViewState)mState).StatusReport;

            // The prompt only appears for a report that is unsaved (None) or a draft, not deleted,
            // and has ChangesMade set. A final report, or one with no changes, lets the view
            // change with no prompt.
            if (statusReport != null &&
                (statusReport.SaveState == DMO.eStatusReportSaveState.None || statusReport.SaveState == DMO.eStatusReportSaveState.Draft) &&
                !statusReport.Deleted && statusReport.ChangesMade)
            {
                //ask the user if they need to save

                Dialogues.StatusReport.SaveReportDialogue srDialogue = new TalraBex.Dialogues.StatusReport.SaveReportDialogue(statusReport.SaveState); ;

                srDialogue.CurrentReportSaveState = statusReport.SaveState;

                if (srDialogue.ShowDialog() == DialogResult.OK)
                {
                    if (srDialogue.ExitOption == Dialogues.StatusReport.SaveReportDialogue.eDialogueExitOption.Draft)
                    {
                        // ChangesMade is cleared only when the save succeeds. If the save fails,
                        // the report stays unsaved and will prompt again next time.
                        if (Save(DMO.eStatusReportSaveState.Draft, true))
                        {
                            DMO.StatusReport writableReport = statusReport as DMO.StatusReport;
                            writableReport.ChangesMade = false;
                        }

                        //no need to refresh anything, since the view doesn't change
                    }
                    else if (srDialogue.ExitOption == Dialogues.StatusReport.SaveReportDialogue.eDialogueExitOption.Finalise)
                    {
                        if (Save(DMO.eStatusReportSaveState.Final, true))
                        {
                            DMO.StatusReport writableReport = statusReport as DMO.StatusReport;
                            writableReport.ChangesMade = false;
                        }
                        //no need to refresh anything, since the view doesn't change
                    }
                    else if (srDialogue.ExitOption == Dialogues.StatusReport.SaveReportDialogue.eDialogueExitOption.Discard)
                    {
                        //warn that it is not undoable...
                        if (MessageBox.Show(StringCache.Instance["DialogueMessage:DiscardChangesWarning"],
                            StringCache.Instance["ApplicationTitle"], 
                            MessageBoxButtons.OKCancel) == DialogResult.OK)
                        {
                            // ChangesMade is cleared before the delete or revert commands run. The
                            // edits are being thrown away, so the report must not be treated as
                            // unsaved afterwards.
                            DMO.StatusReport writableReport = statusReport as DMO.StatusReport;
                            writableReport.ChangesMade = false;

                            // A report with SaveState None has never been saved, so discarding it
                            // deletes the report outright; a saved draft is instead reverted to
                            // its saved content further down.
                            if (statusReport.SaveState == DMO.eStatusReportSaveState.None)
                            {
                                // Deleted is set to true and the report destroyed in one
                                // CommandGroup, so both steps run as a single command through the
                                // CommandManager.
                                ArrayList commandsForGroup = new ArrayList();

                                ListDictionary changePropertyCommandParameters = new System.Collections.Specialized.ListDictionary();
                                changePropertyCommandParameters.Add(
                                        statusReport.GetType().GetProperty("Deleted"),
                                        true);

                                commandsForGroup.Add(new TalraBex.Commands.UpdateCommand(statusReport,
                                   changePropertyCommandParameters));

                                commandsForGroup.Add(new TalraBex.Commands.DestroyCommand((MD.ProjectDataObjectBase)statusReport));

                                //must also blank out the last created report date if there will no longer be
                                //any reports in the project
                                if (ApplicationStateManager.Instance.LastReportDatePreviouslyUnset)
                                {
                                    commandsForGroup.Add(new TalraBex.Commands.UpdateCommand
                                        (TalraBex.DataModel.Interface.Instance.CurrentProject,typeof(DMO.Project).
                                        GetProperty("LastReportDate"), TalraBex.Common.DateFormat.GlobalMinDate,
                                        TalraBex.Commands.eUndoBehaviour.NotApplicable));
                                }

                                if (commandsForGroup.Count > 0)
                                {
                                    TalraBex.Commands.CommandManager.Instance.
                                    ExecuteCommand(new TalraBex.Commands.CommandGroup(commandsForGroup));
                                }

                                // The caller is told the whole report was removed, not just its
                                // edits, so it can handle the report no longer existing.
                                retVal = ePSRViewChange.ChangeAndDiscardEntireReport;
                                
                            }
                            else
                            {
                                //there is extra trickery to make this undoable
                                TalraBex.Commands.CommandBase modifyGlobalUIStateCommand = 
                                    new TalraBex.Commands.ProjectStatusReportRevertCommand(TalraBex.Commands.eUndoBehaviour.NotApplicable);

                                CA.CommandManager.Instance.ExecuteCommand(modifyGlobalUIStateCommand);

                                retVal = ePSRViewChange.Change;
                            }

                        }
                        else
                        {
                            // The user backed out of the discard warning, so nothing is changed
                            // and the view stays put.
                            retVal = ePSRViewChange.DoNotChange;
                        }

                    }

                }
                else
                {
                    // Cancelling the save dialogue keeps the user on the report. Any other result
                    // from the dialogue is treated the same way.
                    retVal = ePSRViewChange.DoNotChange;
                }


            }
            Trace.Write(eTraceLevel.DEBUG, "ProjectStatusReportViewController.BeforeViewChange() - exit");
            return retVal;
		} //BeforeViewChange


		private CA.UpdateCommand GetUpdateCommandFromReportEvent(ROO.IReportMilestoneRO xiReportMilestone)
		{
            Trace.Write(eTraceLevel.DEBUG, "GetUpdateCommandFromReportEvent - Enter");

            CA.UpdateCommand retVal = null;

			//get the id of the event
			int id = xiReportMilestone.PrimaryId;

			//iterate through the current project and try to find the underlying event
			foreach(ROO.IEventRO milestone in TalraBex.DataModel.Interface.Instance.CurrentProject.Events)
			{
				if (milestone.Id == id)
				{
                    // A command is built only when the due dates differ, so this returns null when
                    // the dates match or no event has that Id.
                    if (xiReportMilestone.DueDate != milestone.DueDate)
                    {
                        ListDictionary changePropertyCommandParameters = new System.Collections.Specialized.ListDictionary();
                        changePropertyCommandParameters.Add(
                            milestone.GetType().GetProperty("DueDate"),
                            xiReportMilestone.DueDate); //the now altered value for the due date

                        retVal = new CA.UpdateCommand(milestone,
                            changePropertyCommandParameters);
                    }
				}
			}

            Trace.Write(eTraceLevel.DEBUG, "GetUpdateCommandFromReportEvent - Exit");
            return retVal;
		} //GetUpdateCommandFromReportEvent

    } //Close ProjectStatusReportViewController
}
