/*
 * Hosts the project status report control on a page and connects it to the page framework. The
 * constructor creates the report control with the shared format-dialogue callback.
 * RegisterEventHandlers then forwards the control's change, item, batch, state and view-change
 * events to a WeakPageControlContainer, and sends dialogue requests to a local handler that opens
 * the report editor. CreatePanelControls later fills pnlContents with the report. Rebinding is
 * skipped while the data is unchanged, and header splitter moves are republished as a change to
 * the report's split value.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Data;

using TalraBex.DataModel;
using TalraBex.DataModel.Collections;
using TalraBex.DataModel.Objects;
using static TalraBex.DataModel.Interface;
using TalraBex.DataModel.UIState;

using UIModel = TalraBex.DataModel.UIState;

using TalraBex.ControlLib;
using TalraBex.ConfigLibrary;
using TalraBex.ControlLib.Timeline;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.PeriodPanel;
using TalraBex.ControlLib.Events;

using TalraBex.Common;
using Item = TalraBex.DataModel.Objects;
using System.Reflection;

using System.Diagnostics;

using static TalraBex.DataModel.Interface;
using TalraBex.Dialogues;
using TalraBex.Dialogues.StatusReport;
using TalraBex.DataModel.Objects.ReadOnly;

using Trace = TalraBex.Utils.Trace.Trace;
using eTraceLevel = TalraBex.Utils.Trace.eTraceLevel;

namespace TalraBex.PageControlLib
{
    /// <summary>
    /// The pagecontrol content of a page that contains the PSR user control.
    /// </summary>
    public class ProjectStatusReportPageControl : PageControlBase
    {
        #region Members

        /// <summary>
        /// The ILOG PSR user control.
        /// </summary>
        [PageControlTag(eControlType.PROJECT_STATUS_REPORT_LAYOUT)]
        [Print(true, BorderWidth = 1)]
        private ControlLib.ProjectStatusReport usrProjectStatusReport;

        /// <summary>
        /// The components container of this control.
        /// </summary>
        protected System.ComponentModel.Container components;

        /// <summary>
        /// Relay created in RegisterEventHandlers with this page; eight of the report control's
        /// framework events are subscribed to its handler methods rather than to this page
        /// directly.
        /// </summary>
        private WeakPageControlContainer mWeakContainer;

        #endregion

        #region Constructor & Initialisation

        /// <summary>
        /// Construction from a viewstate.
        /// </summary>
        /// <param name="xiViewState"></param>

        public ProjectStatusReportPageControl(IViewState xiViewState)
            : base(xiViewState)
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::ProjectStatusReportPageControl(IViewState xiViewState): Constructor Started");
            // Created here, before RegisterEventHandlers, so the subscriptions have an instance to
            // attach to; it becomes visible only when CreatePanelControls adds it to pnlContents.
            usrProjectStatusReport = new ControlLib.ProjectStatusReport(PageControlBase.ShowFormatDialogue);
            RegisterEventHandlers();
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::ProjectStatusReportPageControl(IViewState xiViewState): Constructor Ended");
        }

        #region Overrides

        protected override PageHeader usrHeader
        {
            get
            {
                // Each read asks PageHeader.GetPageHeaderControl for the header of the status
                // report view type, using the HEADER control state held by the view state;
                // ComplexControls reads this property.
                return PageHeader.GetPageHeaderControl(eViewType.PROJECT_STATUS_REPORT, mViewState.GetControlState(eControlType.HEADER), PageControlBase.ShowFormatDialogue);
            }
        }

        #endregion Overrides

        /// <summary>
        /// Registers event handlers for this PSR control.
        /// </summary>
        protected void RegisterEventHandlers()
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::RegisterEventHandlers() : Started");
            usrProjectStatusReport.AllowDrop = true;
            // Must be created before the subscriptions below, which bind to its methods.
            mWeakContainer = new WeakPageControlContainer(this);

			usrProjectStatusReport.OnControlChanged += new TalraBexComplexControlBase.ControlChangedEventHandler(mWeakContainer.ChangeEventHandler);
			usrProjectStatusReport.OnControlComplexEvent += new TalraBexComplexControlBase.ControlComplexEventHandler(mWeakContainer.ComplexEventHandler);
			usrProjectStatusReport.OnControlItemCreated += new TalraBexComplexControlBase.ControlItemCreatedEventHandler(mWeakContainer.CreateEventHandler);
			usrProjectStatusReport.OnControlDestroyed += new TalraBexComplexControlBase.ControlDestroyedEventHandler(mWeakContainer.DestroyEventHandler);
			usrProjectStatusReport.OnControlBatchStart += new TalraBexComplexControlBase.ControlBatchStartEventHandler(mWeakContainer.BatchStartEventHandler);
			usrProjectStatusReport.OnControlBatchEnd += new TalraBexComplexControlBase.ControlBatchEndEventHandler(mWeakContainer.BatchEndEventHandler);
			usrProjectStatusReport.OnControlStateChanged += new TalraBexComplexControlBase.ControlStateChangedEventHandler(mWeakContainer.StateChangedEventHandler);
			usrProjectStatusReport.OnViewChangeRequested += new TalraBexComplexControlBase.ViewChangeRequested(mWeakContainer.ViewChangeRequestedHandler);
			// Only this event is handled by the page itself; the request is turned into an
			// EditReportDialogue by usrProjectStatusReport_PSRDialogueRequested.
			usrProjectStatusReport.PSRDialogueRequested += new ProjectStatusReport.PSRDialogueRequestHandler(usrProjectStatusReport_PSRDialogueRequested);
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::RegisterEventHandlers() : Ended");
        }

        #region Overrides

        /// <summary>
        /// Binds the data collection to the control.
        /// </summary>
        /// <param name="xiItems">The data collection.</param>
		public override void BindControlItemAssignments(FilterableCollection xiItems)
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl:BindControlItemAssignments(Collection xiItems): Started");
            // Rebinds when RebindIfDataEqual forces it or when DataItemsUnchanged reports a
            // difference. For example, with the flag false and the same items, the base binding is
            // not called at all. After a rebind the flag is cleared, so a forced rebind happens
            // only once.
            if (RebindIfDataEqual || !(DataItemsUnchanged(xiItems)))
            {
                base.BindControlItemAssignments(xiItems);
                RebindIfDataEqual = false;
            }
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl:BindControlItemAssignments(Collection xiItems): Ended ");
        }

        /// <summary>
        /// Refreshes UI from existing data for a specific control.
        /// </summary>
        public override void RefreshControlFromExistingData(eControlType xiType)
        {
            // The base refresh runs for every control type, while the report control redraws its
            // own UI only for PROJECT_STATUS_REPORT_LAYOUT requests.
            base.RefreshControlFromExistingData(xiType);

            if (xiType == eControlType.PROJECT_STATUS_REPORT_LAYOUT)
            {
                usrProjectStatusReport.RefreshUIFromExistingData();
            }
        }

        /// <summary>
        /// Initialises page label buttons.
        /// </summary>
        public override void SetPageLabelButtonStatus()
        {
        }

        /// <summary>
        /// Initializes components for the form.
        /// </summary>
        protected override void CreatePanelControls()
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::CreatePanelControls started");

            // Base panel setup runs before the report control is added to pnlContents below.
            base.CreatePanelControls();

            //
            // usrProjectStatusReport
            //           
            usrProjectStatusReport.Dock = DockStyle.Fill;
            usrProjectStatusReport.Name = "usrProjectStatusReport";
            // Initial size is copied from the page; the Fill dock and OnSizeChanged keep the two
            // matched afterwards.
            usrProjectStatusReport.Size = Size;
            usrProjectStatusReport.BackColor = Color.White;

            //
            // ProjectStatusReportPageControl
            //
            pnlContents.Controls.Add(usrProjectStatusReport);

            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::CreatePanelControls ended");
        }

        /// <summary>
        /// Sets control titles and buttons based on a format, title, sort key, total pages, and page number.
        /// </summary>
        public override void SetPageLabel(String xiTitleFormat, String xiTitle, String xiSortBy, int xiTotalPages, String xiPageNumber)
        {
            // The total page count is passed as 0 whatever the caller gave, and the label is then
            // both hidden and given zero height so it takes no space above the report.
            base.SetPageLabel(xiTitleFormat, xiTitle, xiSortBy, 0, xiPageNumber);
            //No point to display a blank title bar if no data.
            usrPageLabel.Visible = false;
            usrPageLabel.Height = 0;
        }

        /// <summary>
        /// Method for handling when Header Split is moved.
        /// </summary>
        /// <param name="xiHeaderHeightRatio">The header heigh.</param>
        protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl:SplitPageControlSplitterMoved(float xiHeaderHeightRatio): Started");

            base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            // Pairs the split property with its new value, in the form
            // ControlStateChangedEventArgs takes.
            ListDictionary lCSPropertyValues = new ListDictionary();
            // The property is found by reflection on the runtime type of the control state, using
            // the CONTROL_SPLIT enum name as the property name.
            PropertyInfo lSplitterPosProperty = usrProjectStatusReport.ControlState.GetType().GetProperty(ViewLogKeyEnum.CONTROL_SPLIT.ToString());
            // The argument is the header's share, so the report's split is stored as its
            // complement: a header ratio of 0.3 gives a split value of 0.7.
            lCSPropertyValues.Add(lSplitterPosProperty, 1 - xiHeaderHeightRatio);

            // Create and Fire ControlStateChangedEventArgs
            ControlStateChangedEventArgs lCSArgs = new ControlStateChangedEventArgs(usrProjectStatusReport.ControlState, lCSPropertyValues);
            // The control state is not written here; the change is announced through the page's
            // state-changed event for its handlers to apply.
            FireOnControlStateChanged(this, lCSArgs);

            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::SplitPageControlSplitterMoved(float xiHeaderHeightRatio): Ended");
        }

        /// <summary>
        /// Sets resize properties.
        /// </summary>
        protected override void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::SetResizeProperties started");

            base.SetResizeProperties();

            // Sets up resizing for the control in the ResizeControl
            usrProjectStatusReport.Anchor =
                AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::SetResizeProperties started");
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="UserControl" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::Dispose started");
            // Child controls are released only on explicit disposal. Clearing the field lets the
            // null check in OnSizeChanged skip the report afterwards.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                if (usrProjectStatusReport != null)
                {
                    usrProjectStatusReport.Dispose();
                    usrProjectStatusReport = null;
                }
            }
            base.Dispose(disposing);

            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::Dispose ended");
        }

        #endregion

        /// <summary>
        /// Required method for ILOG tooling support.
        /// </summary>
        protected void InitializeComponent()
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::InitializeComponent started");

            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::InitializeComponent ended");
        }

        #endregion

        #region Overrides

        /// <summary>
        /// Handles Size Change - need to update the location if the status bar is being displayed
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::OnSizeChanged Started");
            base.OnSizeChanged(e);
            // The field is null once Dispose has run, so resizing a disposed page does nothing to
            // the report.
            if (usrProjectStatusReport != null)
            {
                // Pinned to the origin and resized to the page on every size change, alongside its
                // Fill dock.
                usrProjectStatusReport.Location = new Point(0, 0);
                usrProjectStatusReport.Size = this.Size;
            }
            Trace.Write(eTraceLevel.INFO, "ProjectStatusReportPageControl::OnSizeChanged ended");
        }

        /// <summary>
        /// Gets the complex controls hosted on this page.
        /// </summary>
        /// <returns></returns>
        public override TalraBexComplexControlBase[] ComplexControls()
        {
            // The header comes first, followed by the report control; the header is obtained
            // afresh through the usrHeader property.
            return new TalraBexComplexControlBase[] { usrHeader, usrProjectStatusReport };
        }

        #endregion Overrides

        #region Dialogue

        /// <summary>
        /// Chooses the editor mode from the sub-control that raised the request. A Null sub-control
        /// ends the handler with nothing shown. For other sub-controls, Initialise is called only
        /// when the view state is a ProjectStatusReportViewState and the sub-control is one of
        /// those listed.
        /// </summary>
        private void usrProjectStatusReport_PSRDialogueRequested(object xiSender, PSRDialogueRequestArgs xiArgs)
        {
            // The dialogue is built before the view state is checked, so it exists in every case
            // that reaches ShowDialog.
            EditReportDialogue dialogue = new EditReportDialogue();
			// The as cast yields null for any other view state type, and then the switch is
			// skipped.
			ProjectStatusReportViewState lViewState = mViewState as ProjectStatusReportViewState;
			if (lViewState != null)
			{
				switch (xiArgs.SubControl)
				{
					case PSRDialogueRequestArgs.ePSRSubControl.Null:
						return;
					case PSRDialogueRequestArgs.ePSRSubControl.HeaderSection:
						dialogue.Initialise(lViewState.StatusReport, EditReportDialogue.eDisplayMode.Dates);
						break;
					case PSRDialogueRequestArgs.ePSRSubControl.AGGrid:
						dialogue.Initialise(lViewState.StatusReport, EditReportDialogue.eDisplayMode.ActivityGroups);
						break;
					// Both milestone grids open the editor on the milestones.
					case PSRDialogueRequestArgs.ePSRSubControl.DueMilestoneGrid:
					case PSRDialogueRequestArgs.ePSRSubControl.FutureMilestonesGrid:
                        dialogue.Initialise(lViewState.StatusReport, EditReportDialogue.eDisplayMode.Milestones);
						break;
					default:
						break;
				}
			}
			// Shown modally for every path except the Null sub-control, including those where
			// Initialise was not called.
			dialogue.ShowDialog();
        }
        #endregion Dialogue

        
    }
}
