/*
 * Hosts the project direction page in the standard page frame: it builds the page with the format
 * dialogue callback, docks it to fill the contents panel with the header splitter shrunk away, and
 * lists its controls as the header then the page. The page's events go through a
 * WeakProjectDirectionControlContainer rather than straight to this control, and bullet
 * right-clicks come back through it to be re-raised. Moving the header splitter becomes a control
 * state change carrying the body's share of the height.
 */
using System;
using System.Collections.Specialized;
using System.Reflection;
using System.Windows.Forms;

using TalraBex.Utils.Trace;

using TalraBex.Common;

using TalraBex.DataModel.UIState;

using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.ProjectDirection;

using TalraBex.PageControlLib.PageEventArgs;

namespace TalraBex.PageControlLib
{
    public class ProjectDirectionPageControl : PageControlBase
    {

        /// <summary>
        /// The container that the page's events point at; created once in
        /// RegisterProjectDirectionEventHandlers.
        /// </summary>
        private WeakProjectDirectionControlContainer mWeakContainer;

        [Print(true, BorderWidth = 1)]
        [PageControlTag(eControlType.eProjectDirection)]
        protected ProjectDirectionPage usrProjectDirection;
        public ProjectDirectionPageControl(IViewState xiView) : base(xiView)
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.Constructor()|Start");

            // The page must exist before RegisterProjectDirectionEventHandlers runs, since every
            // subscription there is made on it.
            usrProjectDirection = new ProjectDirectionPage(ShowFormatDialogue);

            // Unlike the events wired through the container, this refresh event points straight at
            // this control.
            usrProjectDirection.ProjectDirectionPageRefreshRequired += ProjectDirectionPageRefreshRequested;
           
            RegisterProjectDirectionEventHandlers();

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.Constructor()|Finish");

        }

        /// <summary>
        /// Evaluated on every access, looking up the header for the project direction view with the
        /// header control state taken from the view state.
        /// </summary>
        protected override PageHeader usrHeader => PageHeader.GetPageHeaderControl(eViewType.eProjectDirection, mViewState.GetControlState(eControlType.ePageHeader), ShowFormatDialogue);

        public override void DestroyPage()
        {
            base.DestroyPage();

            // Null-conditional, so tidying is skipped if the page field is null.
            usrProjectDirection?.TidyUp();
        }


        /// <summary>
        /// Rebuilds the bullets from cached data; runs when the page raises
        /// ProjectDirectionPageRefreshRequired.
        /// </summary>
        public void ProjectDirectionPageRefreshRequested(object sender, EventArgs e)
        {
            usrProjectDirection.RefreshProjectDirectionBulletsFromCache();
        }

        protected void RegisterProjectDirectionEventHandlers()
        {
            Trace.Write(eTraceLevel.INFORMATION, "PiechartPageControl.RegisterPageEventHandlers()|Start");

            mWeakContainer = new WeakProjectDirectionControlContainer(this);

            // Each handler belongs to the container, so for these events the page's delegates
            // point at the container rather than at this control.
            usrProjectDirection.OnControlChanged += mWeakContainer.ChangeEventHandler;

            usrProjectDirection.OnControlComplexEvent += mWeakContainer.ComplexEventHandler;

            usrProjectDirection.OnControlItemCreated += mWeakContainer.CreateEventHandler;

            usrProjectDirection.OnControlDestroyed += mWeakContainer.DestroyEventHandler;

            usrProjectDirection.OnControlBatchStart += mWeakContainer.BatchStartEventHandler;

            usrProjectDirection.OnControlBatchEnd += mWeakContainer.BatchEndEventHandler;

            usrProjectDirection.OnControlStateChanged += mWeakContainer.StateChangedEventHandler;

            usrProjectDirection.OnRequestUDSOSave += mWeakContainer.OnRequestUDSOSave;

            usrProjectDirection.OnRequestUDSOApply += mWeakContainer.OnRequestUDSOApply;

            usrProjectDirection.OnBulletControlRightClicked += mWeakContainer.BulletControlRightClicked;

            Trace.Write(eTraceLevel.INFORMATION, "PiechartPageControl.RegisterPageEventHandlers()|Finish");
        }

        /// <summary>
        /// Reached through the container's BulletControlRightClicked; passes the original sender
        /// and args on unchanged.
        /// </summary>
        private void BulletControlRightClicked(object sender, EventArgs e)
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.BulletControlRightClicked()|Start");

            FireOnBulletControlRightClicked(sender, e);

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.BulletControlRightClicked()|Finish");

        }



        protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.HeaderSplitterMovedInternal()|Start");

            base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            // Reports the new split as a one-entry map from the state property, found by
            // reflection from the CONTROL_SPLIT key name, to its value. The value is the body's
            // share of the height: a header ratio of 0.25 stores 0.75. If the control state type
            // has no property by that name, GetProperty returns null and ListDictionary.Add throws
            // on the null key.
            var lDict = new ListDictionary();

            var lProp = usrProjectDirection.ControlState.GetType().GetProperty(ViewLogKeyEnum.CONTROL_SPLIT.ToString());

            lDict.Add(lProp, 1 - xiHeaderHeightRatio);

            var lArgs = new ControlStateChangedEventArgs(usrProjectDirection.ControlState, lDict);

            FireOnControlStateChanged(this, lArgs);

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.HeaderSplitterMovedInternal()|Finish");

        }

        protected override void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.SetResizeProperties()|Start");

            base.SetResizeProperties();

            // Anchoring to all four sides keeps the page stretched with its parent on resize.
            usrProjectDirection.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.SetResizeProperties()|Finish");
        }

        protected override void CreatePanelControls()
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.CreatePanelControls()|Start");

            base.CreatePanelControls();

            //BodyOnly so don't need the splitter, just shrink it
            splHeader.Height = 1;

            // Filling pnlContents gives the page the whole body area left by the one-pixel
            // splitter.
            usrProjectDirection.Dock = System.Windows.Forms.DockStyle.Fill;
            usrProjectDirection.Name = "usrProjectDirectionControl";

            pnlContents.Controls.Add(usrProjectDirection);

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.CreatePanelControls()|Finish");
        }

        public override void RefreshTokensInPage()
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.RefreshTokensInPage()|Start");

            usrProjectDirection.RefreshBulletBoxText();

            base.RefreshTokensInPage();

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.RefreshTokensInPage()|Finish");
        }

        public override void RefreshControlFromExistingData(eControlType xiType)
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.RefreshControlFromExistingData()|Start");

            base.RefreshControlFromExistingData(xiType);

            // Only a project direction refresh reaches the page; other control types get just the
            // base refresh.
            if (xiType == eControlType.eProjectDirection)
            {
                usrProjectDirection.RefreshUIFromExistingData();
            }

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.RefreshControlFromExistingData()|Finish");
        }

        /// <summary>
        /// Overrides without calling the base, so no label or button status is ever set for this
        /// page.
        /// </summary>
        public override void SetPageLabelButtonStatus()
        {
            //no label/buttons
            return;
        }

        public override TalraBexComplexControlBase[] ComplexControls()
        {
            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.ComplexControls()|Start");

            Trace.Write(eTraceLevel.INFORMATION, "ProjectDirectionPageControl.ComplexControls()|Finish");

            // A new two-element array on each call, header first, then the page.
            TalraBexComplexControlBase[] lReturnVal = { usrHeader, usrProjectDirection };

            return lReturnVal;
        }

        /// <summary>
        /// Relay that forwards page events to its target page control. This subclass adds the
        /// bullet right-click relay; the other handlers used above come from
        /// WeakPageControlContainer.
        /// </summary>
        protected class WeakProjectDirectionControlContainer : WeakPageControlContainer		
        {

            public WeakProjectDirectionControlContainer(PageControlBase xiTarget)
                : base(xiTarget)
            {
                Trace.Write(eTraceLevel.INFORMATION, "WeakProjectDirectionControlContainer.Constructor()|Start");
                Trace.Write(eTraceLevel.INFORMATION, "WeakProjectDirectionControlContainer.Constructor()|Finish");
            }



            public void BulletControlRightClicked(object sender, EventArgs e)
            {
                Trace.Write(eTraceLevel.INFORMATION, "WeakProjectDirectionControlContainer.BulletControlRightClicked()|Start");

                // When Target is not a ProjectDirectionPageControl, for example null, the relay
                // unsubscribes itself from the sending page so later right-clicks stop coming
                // here. If the sender is not a ProjectDirectionPage either, nothing happens.
                if (Target is ProjectDirectionPageControl lTargetPgCtrl)
                {
                    lTargetPgCtrl.BulletControlRightClicked(sender, e);
                }
                else if (sender is ProjectDirectionPage lPage)
                {
                    lPage.OnBulletControlRightClicked -= BulletControlRightClicked;
                }

                Trace.Write(eTraceLevel.INFORMATION, "WeakProjectDirectionControlContainer.BulletControlRightClicked()|Finish");
            }

        }
    }
}
