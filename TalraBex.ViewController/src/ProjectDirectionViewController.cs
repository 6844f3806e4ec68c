/*
 * Controls the project direction view, whose body is one matrix control state that displays the
 * current project's bullets. Data model events reach it in two ways. The matrix state's
 * ValueChanged goes through a weak-reference container, which forwards to the controller while it
 * is alive and unsubscribes itself once it has been collected; the forwarded call marks every page
 * dirty and repaginates. Project changes to top-level bullets are passed to ProjectBulletHelper.
 * The matrix state gets its own cached ProjectDirectionHelper and takes its data from the project
 * bullets, and all other control states fall back to the base class.
 */
using System;
using System.Text;
using TalraBex.DataModel.UIState;
using static TalraBex.DataModel.BulletHelper;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.PageControlLib;
using TalraBex.DataModel;
using TalraBex.Pagination;
using static TalraBex.Pagination.ControlItemAssignment;
using TalraBex.Dialogues.ControlFormat;
using TalraBex.Utils.Trace;

namespace TalraBex.ViewController
{
    public class ProjectDirectionViewController : ViewControllerBase
    {
        /// <summary>
        /// Holds the forwarding handler subscribed to the matrix state; RegisterDataModelHandlers
        /// creates a new one on each call.
        /// </summary>
        private WeakProjectDirectionContainer mWeakContainer;

        /// <summary>
        /// Passes eViewType.ProjectDirection to the base class; apart from tracing, the constructor
        /// does nothing else.
        /// </summary>
        public ProjectDirectionViewController(): base (eViewType.ProjectDirection)
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ProjectDirectionViewController()");
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ProjectDirectionViewController()");
        }

        #region Event Handlers

        #region Weak Containers
        /// <summary>
        /// The control state subscribes to this container rather than to the controller, and the
        /// container holds the controller only through a weak reference, so the event alone does
        /// not keep the controller reachable.
        /// </summary>
        private class WeakProjectDirectionContainer : WeakReference
        {
            public WeakProjectDirectionContainer(ViewControllerBase xiTarget) : base(xiTarget)
            {
                Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::WeakProjectDirectionContainer()");
                Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::WeakProjectDirectionContainer()");
            }

            public void ProjectDirectionControlStateChanged(object sender, ControlStateUpdatedInDataModelArgs e)
            {
                Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ProjectDirectionControlStateChanged()");
                // Null once the controller has been collected, and also null if the target is not
                // a ProjectDirectionViewController.
                ProjectDirectionViewController pvc = this.Target as ProjectDirectionViewController;

                if (pvc != null)
                {
                    pvc.ProjectDirectionControlStateChanged(sender, e);
                }
                else
                {
                    //Target is dead remove the event handler
                    ControlState cnt = sender as ControlState;
                    if (cnt != null)
                    {
                        // Detaches this container so later changes no longer reach it; only a
                        // sender that is a ControlState can be detached.
                        cnt.ValueChanged -= this.ProjectDirectionControlStateChanged;
                    }
                }
                Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ProjectDirectionControlStateChanged()");
            }
        }
        #endregion

        /// <summary>
        /// Invalidates every page rather than just the affected ones, then calls Repaginate with
        /// false, where the background worker passes true.
        /// </summary>
        private void ProjectDirectionControlStateChanged(object xiSender, ControlStateUpdatedInDataModelArgs xiArgs)
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ProjectDirectionControlStateChanged()");

            //Mark all the pages as dirty
            foreach (PageControlWrapper pcw in mPages)
            {
                pcw.IsDirty = true;
                if (pcw.Page != null)
                {
                    // Pages that already exist are told to rebind even when their bound data
                    // compares equal.
                    pcw.Page.RebindIfDataEqual = true;
                }
            }

            Repaginate(false);
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ProjectDirectionControlStateChanged()");
        }
        #endregion

        /// <summary>
        /// Returns a resource key rather than display text.
        /// </summary>
        public override string GetHelpString()
        {
            return "PROJECT_DIRECTION_HELP";
        }

        /// <summary>
        /// The page index is not used: every page is a new ProjectDirectionPageControl over the
        /// same view state.
        /// </summary>
        protected override PageControlBase CreatePageControl(int xiPage)
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::CreatePageControl()");
            ProjectDirectionPageControl pdc = new ProjectDirectionPageControl((IViewState)mState);
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::CreatePageControl()");
            return pdc;
        }

        /// <summary>
        /// The base handler is skipped only when the view is active and the update is "SetTitle". A
        /// title change on an inactive view, or any other property on the active view, still
        /// reaches the base class.
        /// </summary>
        protected override void ControlRefreshRequiredDelayed(object sender, RefreshRequiredEventArgs e)
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ControlRefreshRequiredDelayed()");
            //if the title is being changed then dont repaginate as we dont need to for the page view
            //as we arent seeing the title otherwise mark it as dirty
            if (!mActive || e.UpdatedProperty != "SetTitle")
                base.ControlRefreshRequiredDelayed(sender, e);
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::ControlRefreshRequiredDelayed()");
        }

        /// <summary>
        /// Keeps one helper per control state in mHelperCache, so later calls for the same state
        /// return the same object and its handlers are wired only once.
        /// </summary>
        protected override HelperBase GetPaginationHelper(ControlState xiControlState, eViewType xiView)
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::GetPaginationHelper()");
            HelperBase helper = null;

            if (mHelperCache.ContainsKey(xiControlState))
            {
                helper = mHelperCache[xiControlState] as HelperBase;
            }
            else
            {

                switch (xiControlState.ControlType)
                {
                    //
                    //The bullet matrix control state may exist
                    //
                    case eControlType.ProjectDirectionMatrixCS:
                        // Routes refresh requests through this class's
                        // ControlRefreshRequiredDelayed, so the title filter applies, and
                        // registers no dimensions handler.
                        helper =
                            new ProjectDirectionHelper(xiControlState, xiView);

                        helper.ControlRefreshRequiredHandler = this.ControlRefreshRequiredDelayed;
                        helper.RepaginationRequiredHandler = this.ViewRepaginationRequired;
                        helper.ControlDeletedHandler = this.CIADeleted;
                        helper.DimensionsChangedHandler = null;

                        mHelperCache[xiControlState] = helper;
                        break;
                    default:
                        // Other control types come from the base class; this method does not cache
                        // them itself.
                        helper = base.GetPaginationHelper(xiControlState, xiView);
                        break;
                }
            }

            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::GetPaginationHelper()");
            return helper;
        }

        /// <summary>
        /// The container must exist before it is subscribed. Base registration runs first, and the
        /// matrix state is subscribed only if the view state contains one.
        /// </summary>
        protected override void RegisterDataModelHandlers()
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::RegisterDataModelHandlers()");
            mWeakContainer = new WeakProjectDirectionContainer(this);

            //We care about the matrix control state as it controls what is displayed and
            //whether the individual blocks should be hidden
            base.RegisterDataModelHandlers();
            ControlState projectDirectionControl = mState.GetControlState(eControlType.ProjectDirectionMatrixCS);
            if (projectDirectionControl != null)
                projectDirectionControl.ValueChanged += mWeakContainer.ProjectDirectionControlStateChanged;
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::RegisterDataModelHandlers()");
        }

        /// <summary>
        /// The matrix data is the current project's whole bullet collection, stored under the
        /// matrix control type and replacing any earlier entry.
        /// </summary>
        protected override void RetrieveData(ControlState xiControl)
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::RetrieveData()");
            IBulletCollectionRO bullets;
            switch (xiControl.ControlType)
            {
                //
                //The matrix control state is used to display the matrix
                //
                case eControlType.ProjectDirectionMatrixCS:
                    bullets = Interface.Instance.CurrentProject.Bullets;
                    if (mDataCache.ContainsKey(eControlType.ProjectDirectionMatrixCS))
                    {
                        mDataCache[eControlType.ProjectDirectionMatrixCS] = bullets;
                    }
                    else
                    {
                        mDataCache.Add(eControlType.ProjectDirectionMatrixCS, bullets);
                    }
                    break;
                default:
                    base.RetrieveData(xiControl);
                    break;
            }

            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::RetrieveData()");
        }

        /// <summary>
        /// This view never reports hidden items.
        /// </summary>
        public override bool HasHiddenItems()
        {
            return false;
        }

        /// <summary>
        /// Null when the view state has no matrix control state.
        /// </summary>
        public override ControlState GetBodyControlState()
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::GetBodyControlState()");
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::GetBodyControlState()");
            return mState.GetControlState(eControlType.ProjectDirectionMatrixCS);
        }

        /// <summary>
        /// Base handling runs first; after that, only bullets whose parent is the project itself
        /// are considered.
        /// </summary>
        protected override void Project_Changed(object sender, DataObjectUpdatedEventArgs e)
        {
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::Project_Changed()");
            base.Project_Changed(sender, e);

            IBulletRO bullet = e.OriginatingObject as IBulletRO;
            // Adds the bullet when its Cells change, or on an update with an empty property name
            // and no old value whose bullet type is neither NotSet nor Header. A change to any
            // other property name adds nothing.
            if (bullet != null && bullet.Parent is IProjectRO)
            {
                //Try to add the bullet in if it meets the right criteria
                if (e.PropertyName == "Cells"
                    || (e.PropertyName == "" && e.OldValue == null
                        && bullet.Type != eBulletType.NotSet && bullet.Type != eBulletType.Header))
                {
                    ProjectBulletHelper.AddBullet(bullet);
                }
            }
            Trace.Write(eTraceLevel.Debug3, "ProjectDirectionViewController::Project_Changed()");
        }

        /// <summary>
        /// Constructs the format dialogue without keeping a reference to it.
        /// </summary>
        protected override void GenerateStatusDialogueInternal()
        {
            new ProjectDirectionFormatDialogue();
        }

        #region ViewProperties

        /// <summary>
        /// The title format and the title both return the same localized PROJECT_DIRECTION string,
        /// so the title does not vary with the view's state.
        /// </summary>
        public override string ViewTitleFormat
        {
            get
            {
                Trace.Write(eTraceLevel.Debug2, "ProjectDirectionViewController::get_ViewTitleFormat()");
                return TalraBex.Language.StringCache.Instance.GetString("PROJECT_DIRECTION");
            }
        }

        public override string ViewTitle
        {
            get
            {
                Trace.Write(eTraceLevel.Debug2, "ProjectDirectionViewController::get_ViewTitle()");
                return TalraBex.Language.StringCache.Instance.GetString("PROJECT_DIRECTION");
            }
        }

        /// <summary>
        /// Returns an empty string, so there is no sort description.
        /// </summary>
        public override string ViewTitleSortBy
        {
            get
            {
                Trace.Write(eTraceLevel.Debug2, "ProjectDirectionViewController::get_ViewTitleSortBy()");
                return "";
            }
        }
        #endregion ViewProperties

    }
}
