/*
 * Hosts the main timeline control on a page, with a period panel on the page label that shifts,
 * extends or contracts the visible date range. The constructor creates the timeline with two
 * callbacks: AssignEventDialogueShow for choosing an activity group, and the shared format
 * dialogue. It then subscribes the timeline's framework events through a WeakPageControlContainer.
 * SetupControls applies the TIMELINE control state, and SetPageLabel builds or refreshes the
 * ChangePeriodPanel before setting its button enablement. Period-button clicks and header splitter
 * moves are not applied directly. Each is packed into a ControlStateChangedEventArgs keyed by
 * reflected TimelineControlState properties and raised through FireOnControlStateChanged.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.Collections;
using System.Diagnostics;

using ILOG.Views.Gantt.Windows.Forms;
using ILOG.Views.Gantt.Data;

using Common = TalraBex.Common;
using Controller = TalraBex.Controller;
using ConfigLibrary = TalraBex.ConfigLibrary;
using ControlLib = TalraBex.ControlLib;
using DataModel = TalraBex.DataModel;
using Dialogues = TalraBex.Dialogues;
using Trace = TalraBex.Utils.Trace.Trace;
using eTraceLevel = TalraBex.Utils.Trace.eTraceLevel;


using TalraBex.Common;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.PeriodPanel;

using TalraBex.Utils.Trace;

namespace TalraBex.PageControlLib
{
    /// <summary>
    /// The pagecontrol content of a page that contains the Timeline user control.
    /// </summary>
    public class TimelinePageControl : PageControlBase
    {
        #region Members

        /// <summary>
        /// The Ilog timeline user control
        /// </summary>
        [PageControlTag(DataModel.UIState.eControlType.TIMELINE)]
        [TalraBex.Common.Print(true, BorderWidth = 1)]
        protected ControlLib.Timeline.MainTimeline usrTimeline;

        /// <summary>
        /// The controls panel for the change period functionality
        /// </summary>
        protected ControlLib.PeriodPanel.ChangePeriodPanel mButtonPanel;

        /// <summary>
        /// The components container of this control.
        /// </summary>
        protected System.ComponentModel.Container components;

        /// <summary>
        /// Relay created in RegisterTimelineEventHandlers with this page; every timeline event
        /// subscribed there goes to one of its handler methods.
        /// </summary>
        private WeakPageControlContainer mWeakContainer;

        #endregion

        #region Constructor & Initialisation
        /// <summary>
        /// Constructor for the Timeline pagecontrol
        /// </summary>
        /// <param name="xiView"></param>
        public TimelinePageControl(DataModel.UIState.IViewState xiView)
            : base(xiView)
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::TimelinePageControl Constructor started");
            // The timeline receives AssignEventDialogueShow as a callback, so the choice of
            // activity group for a new item is made by this page's dialogue.
            usrTimeline = new ControlLib.Timeline.MainTimeline(AssignEventDialogueShow, ShowFormatDialogue);
            RegisterTimelineEventHandlers();
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::TimelinePageControl Constructor ended");
        }

        protected override ControlLib.Header.PageHeader usrHeader
        {
            get
            {
                // Each read fetches the header for the TIMELINE view type from the HEADER control
                // state; ComplexControls reads this property.
                return ControlLib.Header.PageHeader.GetPageHeaderControl(DataModel.UIState.eViewType.TIMELINE
                                                                          , mViewState.GetControlState(DataModel.UIState.eControlType.HEADER)
                                                                          , PageControlBase.ShowFormatDialogue);
            }
        }

        /// <summary>
        /// Registers event handlers for the Timeline User Control
        /// </summary>
        protected void RegisterTimelineEventHandlers()
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::RegisterTimelineEventHandlers() : Started");

            usrTimeline.AllowDrop = true;
            // Must exist before the eight subscriptions below, all of which bind to its methods.
            mWeakContainer = new WeakPageControlContainer(this);

			usrTimeline.OnControlChanged += new ControlLib.TalraBexComplexControlBase.ControlChangedEventHandler(mWeakContainer.ChangeEventHandler);
			usrTimeline.OnControlComplexEvent += new ControlLib.TalraBexComplexControlBase.ControlComplexEventHandler(mWeakContainer.ComplexEventHandler);
			usrTimeline.OnControlItemCreated += new ControlLib.TalraBexComplexControlBase.ControlItemCreatedEventHandler(mWeakContainer.CreateEventHandler);
			usrTimeline.OnControlDestroyed += new ControlLib.TalraBexComplexControlBase.ControlDestroyedEventHandler(mWeakContainer.DestroyEventHandler);
			usrTimeline.OnControlBatchStart += new ControlLib.TalraBexComplexControlBase.ControlBatchStartEventHandler(mWeakContainer.BatchStartEventHandler);
			usrTimeline.OnControlBatchEnd += new ControlLib.TalraBexComplexControlBase.ControlBatchEndEventHandler(mWeakContainer.BatchEndEventHandler);
			usrTimeline.OnControlStateChanged += new ControlLib.TalraBexComplexControlBase.ControlStateChangedEventHandler(mWeakContainer.StateChangedEventHandler);
			usrTimeline.OnViewChangeRequested += new ControlLib.TalraBexComplexControlBase.ViewChangeRequested(mWeakContainer.ViewChangeRequestedHandler);
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::RegisterTimelineEventHandlers() : Ended");
        }

        /// <summary>
        /// Display the Event dialogue for the Timeline
        /// </summary>
        /// <param name="xiActivityGroups"></param>
        /// <param name="xiTypeToAdd"></param>
        /// <param name="xiSheet"></param>
        /// <param name="xiDefaultAG"></param>
        /// <returns></returns>
        private DataModel.Objects.ReadOnly.IActivityGroupRO AssignEventDialogueShow(DataModel.Collections.ReadOnly.IActivityGroupCollectionRO xiActivityGroups, DataModel.eDataModelItemType xiTypeToAdd, ILOG.Views.Gantt.Windows.Forms.ScheduleSheet xiSheet,  DataModel.Objects.ReadOnly.IActivityGroupRO xiDefaultAG)
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::AssignEventDialogueShow(ActivityGroupCollection xiActivityGroups, DataModel.eDataModelItemType xiTypeToAdd, ILOG.Views.Gantt.Windows.Forms.ScheduleSheet xiSheet, ControlLib.Timeline.MainTimeline xiOwningTimeline)"
            );
            // A fresh dialogue is built on every call and filled from the groups, the item type
            // being added and the default group.
            Dialogues.TimelineAction.AssignEvent assignEvent = new Dialogues.TimelineAction.AssignEvent();
            assignEvent.InitialiseDialogue(xiActivityGroups, xiTypeToAdd, xiDefaultAG);
            // The schedule sheet passed in is the owner window of the modal dialogue.
            if (assignEvent.ShowDialog(xiSheet) == DialogResult.OK)
            {
                Trace.Write(eTraceLevel.INFO, "TimelinePageControl::AssignEventDialogueShow(ActivityGroupCollection xiActivityGroups...");
                // Only an OK result yields a group; every other result falls through to null,
                // which the caller receives as a cancel.
                return assignEvent.SelectedActivityGroup;
            }

            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::AssignEventDialogueShow(ActivityGroupCollection xiActivityGroups...");
            return null; //User chose to cancel
        }

        #region Overrides

        /// <summary>
        /// Refreshes UI from existing data for a specific control.
        /// </summary>
        public override void RefreshControlFromExistingData(DataModel.UIState.eControlType xiType)
        {
            // The base refresh runs for every type, while the timeline redraws its own UI only for
            // TIMELINE requests.
            base.RefreshControlFromExistingData(xiType);

            if (xiType == DataModel.UIState.eControlType.TIMELINE)
            {
                usrTimeline.RefreshUIFromExistingData();
            }
        }

        /// <summary>
        /// Performs setup for the controls post-construction
        /// </summary>
        /// <param name="xiViewState"> the current viewstate</param>
        protected override void SetupControls(DataModel.UIState.IViewState xiViewState)
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::SetupControls(IViewState xiViewState): Started");
            base.SetupControls(xiViewState);

            // A direct cast, so a view state whose TIMELINE entry is not a TimelineControlState
            // throws InvalidCastException here.
            DataModel.UIState.TimelineControlState lTimelineControlState = (DataModel.UIState.TimelineControlState) xiViewState.GetControlState(DataModel.UIState.eControlType.TIMELINE);
            // Layout is suspended while the state and mode are applied, and ResumeLayout(true)
            // then performs a single relayout.
            usrTimeline.SuspendLayout();
            usrTimeline.UpdateControlState(lTimelineControlState);

            // The mode is set separately after UpdateControlState, taken from the same control
            // state.
            usrTimeline.TimelineMode = lTimelineControlState.TimelineMode;

            usrTimeline.ResumeLayout(true);

            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::SetupControls(IViewState xiViewState): Started");
        }

        /// <summary>
        /// Enables or disables the contract and expand buttons from the timeline's current state,
        /// one extension period at a time. It does nothing when the state is not a
        /// TimelineControlState or when SetPageLabel has not yet created mButtonPanel.
        /// </summary>
        public override void SetPageLabelButtonStatus()
        {
            TalraBex.DataModel.UIState.TimelineControlState tcs = usrTimeline.ControlState as TalraBex.DataModel.UIState.TimelineControlState;
            if (tcs != null && mButtonPanel != null)
            {
                // Contract is disabled when removing one extension period would leave under 14:
                // with duration 20 and a 7-day extension, 13 disables it, while duration 21 gives
                // 14 and keeps it enabled.
                if ((tcs.TimelineDuration - tcs.ExtensionPeriod.Days) < 14)
                    mButtonPanel.SetContractButtonStatus(false);
                else mButtonPanel.SetContractButtonStatus(true);


                // Expand is disabled when adding one period would pass the configured maximum:
                // with a maximum of 365, duration 360 and a 7-day extension, 367 disables it,
                // while exactly 365 stays enabled.
                if (tcs.TimelineDuration + tcs.ExtensionPeriod.Days > ConfigLibrary.CustomSettings.Timeline.MaximumTimelineDuration)
                    mButtonPanel.SetExpandButtonStatus(false);
                else mButtonPanel.SetExpandButtonStatus(true);
            }
        }

        /// <summary>
        /// Initializes components for the form.
        /// </summary>
        protected override void CreatePanelControls()
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::CreatePanelControls started");

            base.CreatePanelControls();

            //
            // usrTimeline
            //           
            usrTimeline.Dock = DockStyle.Left;
            // Docked to the left edge of pnlContents, then added to it below after the base panel
            // setup.
            usrTimeline.Name = "usrTimeline";

            //
            // TimelinePageControl
            //
            pnlContents.Controls.Add(usrTimeline);

            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::CreatePanelControls ended");
        }

        /// <summary>
        ///  update the Activities Legend
        /// </summary>
        public void LegendTextChanged()
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::LegendTextChanged Started");
            // Passes false, whereas the project-font handler passes true for the same call.
            usrTimeline.LegendTextChanged(false);
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::LegendTextChanged Ended");
        }
        
        /// <summary>
        /// Method for handling when Header Split is moved
        /// </summary>
        /// <param name="xiHeaderHeightRatio"></param>
        protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl:SplitPageControlSplitterMoved(float xiHeaderHeightRatio): Started");

            base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            ListDictionary lCSPropertyValues = new ListDictionary();
            // The split property is found by reflection on the runtime type of the timeline's
            // control state, using the CONTROL_SPLIT enum name.
            PropertyInfo lSplitterPosProperty = usrTimeline.ControlState.GetType().GetProperty(ViewLogKeyEnum.CONTROL_SPLIT.ToString());
            // The header's share is converted to the timeline's share: a header ratio of 0.25 is
            // stored as 0.75.
            lCSPropertyValues.Add(lSplitterPosProperty, 1 - xiHeaderHeightRatio);

            // Create and Fire ControlStateChangedEventArgs
            ControlLib.Events.ControlStateChangedEventArgs lCSArgs = new  ControlLib.Events.ControlStateChangedEventArgs (usrTimeline.ControlState, lCSPropertyValues);
            // The state is not written here; the change is announced through the page's
            // state-changed event.
            FireOnControlStateChanged(this, lCSArgs);

            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::SplitPageControlSplitterMoved(float xiHeaderHeightRatio): Ended");
        }

        /// <summary>
        /// Sets resize properties.
        /// </summary>
        protected override void SetResizeProperties()
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::SetResizeProperties started");

            base.SetResizeProperties();

            // Sets up resizing for the control in the ResizeControl
            usrTimeline.Anchor = 
                AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::SetResizeProperties started");
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="UserControl" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::Dispose started");

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                // The page label is released only on explicit disposal, together with the
                // components container.
                if (usrPageLabel != null)
                {
                    usrPageLabel.Dispose();
                }

            }

            usrTimeline.Dispose();
            base.Dispose(disposing);

            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::Dispose ended");
        }

        /// <summary>
        /// Required method for ILOG tooling support.
        /// </summary>
        protected void InitializeComponent()
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::InitializeComponent started");

            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::InitializeComponent ended");
        }
        #endregion

        #endregion

        #region Title Controls
        /// <summary>
        /// Sets control titles and buttons based on a format, title, sort key, total pages, and page number.
        /// </summary>
        public override void SetPageLabel(String xiTitleFormat, String xiTitle, String xiSortBy, int xiTotalPages, String xiPageNumber)
        {
            // Creates the page label on first use, then fills in its title fields before
            // SetupTitleBar lays them out.
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::SetPageLabel Started");

            if (usrPageLabel == null)
                usrPageLabel = new ControlLib.PageLabel();

            usrPageLabel.TitleFormat = xiTitleFormat;
            usrPageLabel.TitleName = xiTitle;
            usrPageLabel.SortBy = xiSortBy;
            usrPageLabel.PageNumber = xiPageNumber;
            usrPageLabel.TotalPages = xiTotalPages;
            usrPageLabel.SetupTitleBar();

            //Ensure buttons are set up correctly.
            DataModel.UIState.TimelineControlState lTCS = mViewState.GetControlState(DataModel.UIState.eControlType.TIMELINE) as DataModel.UIState.TimelineControlState;
            // The period panel is built only while the label has no panel controls, so repeated
            // calls do not add a second one. mButtonPanel is assigned only in this branch.
            if (usrPageLabel.PanelControls.Length == 0)
            {
                mButtonPanel = new ControlLib.PeriodPanel.ChangePeriodPanel(DataModel.UIState.eViewType.TIMELINE);
                // Matches the label height so the panel fits inside the title bar.
                mButtonPanel.Height = usrPageLabel.Height;
                // Tooltips describe the current view period taken from the TIMELINE control state.
                mButtonPanel.UpdateToolTips(lTCS.ViewPeriod);
                // Button clicks come back to ViewPeriodChanged, which turns them into
                // control-state changes.
                mButtonPanel.OnChangeViewPeriod += new ControlLib.PeriodPanel.ChangePeriodPanel.ChangeViewPeriod(ViewPeriodChanged);
                usrPageLabel.AddControl(mButtonPanel);
            }
            else
            {
                // On later calls, any ChangePeriodPanel already in the label has its tooltips
                // refreshed for the current view period.
                foreach (Control c in usrPageLabel.PanelControls)
                {
                    if (c is ControlLib.PeriodPanel.ChangePeriodPanel)
                    {
                        ControlLib.PeriodPanel.ChangePeriodPanel cpp = c as ChangePeriodPanel;
                        cpp.UpdateToolTips(lTCS.ViewPeriod);
                    }
                }
            }

            // Runs after the panel exists so the enablement check can reach mButtonPanel.
            SetPageLabelButtonStatus();
        }
        #endregion
        #region Event Handlers
        protected override void OnProjectFontChangedHandler(object sender, EventArgs e)
        {
            // Font change notifications arriving after disposal are ignored.
            if (!IsDisposed)
            {
                usrTimeline.LegendTextChanged(true);
                // Reads mButtonPanel without a null check; it is set only once SetPageLabel has
                // built the panel.
                mButtonPanel.BackColor = TalraBex.ConfigLibrary.CustomSettings.Colours.GridTitle;
                base.OnProjectFontChangedHandler(sender, e);
            }

        }

        #endregion Event Handlers

        /// <summary>
        /// Converts a period-panel click into new view start and end values, keyed by reflected
        /// TimelineControlState properties in a Hashtable. No event is raised when the control
        /// state is not a TimelineControlState. A change kind not listed below still raises the
        /// event, with an empty change set.
        /// </summary>
        protected void ViewPeriodChanged(Object sender, ViewPeriodChangeEventArgs e)
        {
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::ViewPeriodChanged Started");
            TimelineControlState lTcs = mViewState.GetControlState(DataModel.UIState.eControlType.TIMELINE) as TimelineControlState;
            if (lTcs != null)
            {
                Hashtable lChanges = new Hashtable();

                PropertyInfo lViewEnd;
                PropertyInfo lViewStart;

                switch (e.ViewPeriodChange)
                {
                    case ControlLib.PeriodPanel.eViewPeriodChange.ExtendForwardPeriod:
                        // Extending forward moves only the view end, to the end date plus one
                        // extension period.
                        PropertyInfo prop = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_END.ToString());
                        // For a view of day 1 to day 28 with a 7-day extension, the end becomes
                        // day 35 and the start stays at day 1.
                        lChanges.Add(prop, lTcs.EndDate + lTcs.ExtensionPeriod);
                        break;
                    case ControlLib.PeriodPanel.eViewPeriodChange.MoveForwardPeriod:
                        lViewEnd = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_END.ToString());
                        lViewStart = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_START.ToString());

                        // Moving forward sets both view start and end forward by one extension
                        // period from the current dates.
                        lChanges.Add(lViewStart, lTcs.StartDate + lTcs.ExtensionPeriod);
                        // For day 1 to day 28 with a 7-day extension, the view becomes day 8 to
                        // day 35, keeping its length.
                        lChanges.Add(lViewEnd, lTcs.EndDate + lTcs.ExtensionPeriod);
                        break;
                    case ControlLib.PeriodPanel.eViewPeriodChange.ExtendBackPeriod:

                        lViewStart = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_START.ToString());
                        // Extending back moves only the view start earlier by one extension period, so the
                        // visible span grows at the start.
                        lChanges.Add(lViewStart, lTcs.StartDate - lTcs.ExtensionPeriod);
                        break;
                    case ControlLib.PeriodPanel.eViewPeriodChange.MoveBackPeriod:

                        lViewEnd = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_END.ToString());
                        lViewStart = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_START.ToString());
                        // Moving back moves both start and end earlier by one extension period.
                        lChanges.Add(lViewStart, lTcs.StartDate - lTcs.ExtensionPeriod);
                        // For day 8 to day 35 with a 7-day extension, the view becomes day 1 to
                        // day 28.
                        lChanges.Add(lViewEnd, lTcs.EndDate - lTcs.ExtensionPeriod);
                        break;
                    case ControlLib.PeriodPanel.eViewPeriodChange.ContractAtEnd:

                        lViewEnd = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_END.ToString());
                        // Contracting at the end moves only the view end earlier by one extension period.
                        lChanges.Add(lViewEnd, lTcs.EndDate - lTcs.ExtensionPeriod);
                        break;
                    case ControlLib.PeriodPanel.eViewPeriodChange.ContractAtStart:

                        lViewStart = typeof(DataModel.UIState.TimelineControlState).GetProperty(ViewLogKeyEnum.VIEW_START.ToString());
                        // Contracting at the start moves only the view start later by one extension period, so the
                        // visible span shrinks at the start.
                        lChanges.Add(lViewStart, lTcs.StartDate + lTcs.ExtensionPeriod);
                        break;
                }

                // The control state itself is left untouched here; handlers of the page's
                // state-changed event receive the new dates.
                ControlLib.Events.ControlStateChangedEventArgs lArgs = new ControlLib.Events.ControlStateChangedEventArgs(lTcs, lChanges);
                FireOnControlStateChanged(this, lArgs);
            }
            Trace.Write(eTraceLevel.INFO, "TimelinePageControl::ViewPeriodChanged Ended");
        }

        /// <summary>
        /// Returns the data item of the timeline row under a point. Allocation, task and resource
        /// rows are replaced by their parent row one level up, so the result is the data item of
        /// that enclosing row. Null comes back when there is no timeline, no row at the point, or
        /// the parent is not an ILOGTimelineRow.
        /// </summary>
        public DataModel.Objects.ReadOnly.ITimelineRowRO GetTimelineRowFromPosition(System.Drawing.Point xiPoint)
        {
            if (usrTimeline != null)
            {
                ControlLib.Timeline.Data.ILOGTimelineRow tr = usrTimeline.GetTimelineRowFromPosition(xiPoint);
                if (tr != null)
                {
                    if (tr.RowType == ControlLib.Timeline.Data.eILOGTimelineRowType.AllocationRow || 
                        tr.RowType == ControlLib.Timeline.Data.eILOGTimelineRowType.TaskRow ||
                        tr.RowType == ControlLib.Timeline.Data.eILOGTimelineRowType.ResourceRow)
                        tr = tr.Parent as ControlLib.Timeline.Data.ILOGTimelineRow;
                }
                if (tr != null)
                    return tr.DataItem;
            }

            return null;
        }

        /// <summary>
        /// Gets the complex controls hosted on this page.
        /// </summary>
        /// <returns></returns>
        public override ControlLib.TalraBexComplexControlBase[] ComplexControls()
        {
            // The header comes first, followed by the timeline; the header is obtained afresh
            // through the usrHeader property.
            return new ControlLib.TalraBexComplexControlBase[] { usrHeader, usrTimeline };
        }

    }
}
