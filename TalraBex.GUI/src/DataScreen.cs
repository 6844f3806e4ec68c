using System;
using System.Collections;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using ILOG.Views.Gantt;
using ILOG.Views.Gantt.Windows.Forms;
using TalraBex.Commands;
using TalraBex.Common;
using TalraBex.Controller;
using TalraBex.ControlLib;
using TalraBex.ControlLib.BulletBox;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.TiledBitmapPanel;
using TalraBex.ControlLib.Timeline;
using TalraBex.DataModel;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.DataModel.UIState;
using TalraBex.Dialogues;
using TalraBex.Dialogues.ControlFormat;
using TalraBex.GUI.Events;
using TalraBex.GUI.UIControls;
using TalraBex.PageControlLib;
using TalraBex.ResizeLib;
using TalraBex.Utils.Trace;
using TalraBex.ViewController;
using Infragistics.Win.UltraWinGrid;
using Trace = TalraBex.Utils.Trace.Trace;

namespace TalraBex.GUI
{
	/// <summary>
	/// Summary description for DataScreen.
	/// </summary>
	public partial class DataScreen : System.Windows.Forms.UserControl, IViewChangeManager
	{
		private UserActivityHook mHook;
		private System.ComponentModel.Container components;
		private System.Windows.Forms.VScrollBar scrVertical;
		private System.Windows.Forms.HScrollBar scrHorizontal;
		/// <summary>
		/// This panel is the container for all the others.  It will never actually be visible.
		/// </summary>
		private TiledBitmapPanel pnlContainer;
		/// <summary>
		/// This panel is used for scrolling purposes only.  It is not visible normally, but will
		/// be put on top of the container if it is required to scroll.
		/// </summary>
		private TiledBitmapPanel pnlScrollContainer;
		private Timer mDragScrollTimer;
		private int mDragScrollSpeed;
		private eScrollDirection mDragScrollDirection;
		private Timer mScrollRefreshTimer;
		private bool mScrolledInLastTick;
		private bool mShowStaticBitmap;
		private Point mMiddleButtonClickStart;
		private Timer mMiddleButtonScrollTimer;
		private eScrollDirection mMiddleButtonScrollDirection;
		private int mMiddleButtonScrollAmount;
		private bool mMiddleButtonDown;
		private bool mViewChangeInProgress;
		private Stack mPreviousViews = new Stack();
		private Stack mNextViews = new Stack();
		private Point mPreviousControlPanelLocation = new Point(0, 0);

		public DataScreen()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen()");

			if (!DesignMode)
			{
				mHook = new UserActivityHook();
			}

			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// The scroll container is tied to the main panel so that it can show its image while
			// scrolling.
			this.pnlScrollContainer.SetMaster(this.pnlContainer);

			Trace.Write(eTraceLevel.DataScreen, "Exit:  DataScreen()");

			mScrollRefreshTimer = new Timer();
			mScrollRefreshTimer.Enabled = false;
			// This 50 ms tick decides when scrolling has stopped. The timer is enabled by each
			// scroll event and disables itself after one tick without one.
			mScrollRefreshTimer.Interval = 50;
			mScrollRefreshTimer.Tick += new EventHandler(mScrollRefreshTimer_Tick);
			mScrollRefreshTimer.Start();

			this.SetupControlHandlerEvents();
			TalraBex.Controller.DragDropManager.Instance.DragDropInProgress +=new EventHandler(CheckForScroll);
			TalraBex.Controller.DragDropManager.Instance.DragDropEnded += new EventHandler(EndDragScroll);

			PageControlBitmapManager.Instance.OnPriorityQueuedPageControlsChanged += new EventHandler(ChangeControlBarState);
			ViewControllerManager.Instance.OnPaginationStarted += new EventHandler(this.OnPaginationStarted);
			ViewControllerManager.Instance.OnPaginationFinished += new ViewControllerManager.PagePaginationCompletedEventHandler(this.OnPaginationFinished);
			pnlContainer.BackColor = TalraBex.ConfigLibrary.CustomSettings.Colours.PageSurrounds;
			pnlScrollContainer.BackColor = TalraBex.ConfigLibrary.CustomSettings.Colours.PageSurrounds;
			
			this.pnlContainer.Resize +=new EventHandler(pnlContainer_Resize);
			this.pnlContainer.Move += new EventHandler(pnlContainer_Move);
			
			// The scroll bars are registered with the bitmap manager as dependent controls.
			PageControlBitmapManager.Instance.AddDependentControl(scrHorizontal);
			PageControlBitmapManager.Instance.AddDependentControl(scrVertical);
		}

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad (e);
			if (!DesignMode)
			{
				mHook.OnMouseActivity+=new UserActivityHook.MouseHookEventHandler(OnMouseActivity);
				mHook.OnKeyDown+=new UserActivityHook.KeyDownEventHandler(OnKeyDown);
			}
		}

		protected override void OnResize(EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.OnResize()");
			int newWidth = this.Width - this.scrVertical.Width;
			// The container excludes the vertical bar always and the horizontal bar only when it
			// is shown.
			int newHeight = this.scrHorizontal.Visible ? (this.Height - this.scrHorizontal.Height) : this.Height;

			this.pnlContainer.Width = newWidth;
			this.pnlContainer.Height = newHeight;
			
			Size s = Size.Empty;
			if (OnSlideSizeChanged != null)
			{
				s = new Size(pnlContainer.Width, pnlContainer.Height);
				OnSlideSizeChanged(this, new SlideSizeChangedEventArgs(s));
			}

			base.OnResize (e);
			// Removing the handler before adding it keeps repeated resizes from subscribing the
			// handler more than once.
			ResizeManager.DataScreenResized -=new ResizeManager.ResizeEventHandler(ResizeManager_DataScreenResized);
			ResizeManager.DataScreenResized +=new ResizeManager.ResizeEventHandler(ResizeManager_DataScreenResized);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.OnResize()");
		}

		private void ResizeManager_DataScreenResized(object xiSender, EventArgs xiArgs)
		{
			// An empty slide size means no layout is known yet, so panels and pages are not
			// rebuilt.
			if (!ResizeManager.SlideSize.IsEmpty)
			{
				SetupPanels();
				if (ViewControllerManager.Instance.ActiveViewController != null)
				{
					DisplayView();
					ViewControllerManager.Instance.ActiveViewController.RefreshAllBitmaps();
				}
			}
		}
		
		private void SetupPanels()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.SetupPanels()");
			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerBase vc = ViewControllerManager.Instance.ActiveViewController;
				PageControlBase pcb = vc.PageAt(0, true);
				
				// This sizing must match DisplayView's pitch: the height plus top and bottom
				// margins per row, and the width plus the left margin per column.
				this.pnlContainer.Height = vc.ViewHeight * (pcb.Height + ResizeManager.SlideBottomMargin + ResizeManager.SlideTopMargin);
				this.pnlContainer.Width = vc.ViewWidth * (pcb.Width + ResizeManager.SlideLeftMargin);
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.SetupPanels()");
		}

		public event SlideSizeChangedHandler OnSlideSizeChanged;

		public event ActiveViewChangedHandler OnActiveViewChanged;

		#region OnNameTokensChanged
		public event EventHandler OnNameTokensChanged;
		#endregion

		#region OnAGLegendChanged
		public event EventHandler OnAGLegendChanged;
		#endregion


		/// <summary>
		/// Set UIControlHandler event handlers.
		/// </summary>
		private void SetupControlHandlerEvents()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.SetupControlHandlerEvents()");
			UIControlHandler.Instance.OnDeleteRequested +=new UIControlHandler.DeleteRequestedHandler(UIControlDeleteRequested);
			UIControlHandler.Instance.OnHideRequested +=new UIControlHandler.HideRequestedHandler(UIControlHideRequested);
			UIControlHandler.Instance.OnViewChangeRequested += new UIControlHandler.ViewChangeRequestedHandler(UIControlViewChangeRequested);
			UIControlHandler.Instance.OnPreviousViewRequested += new UIControlHandler.ViewHistoryHandler(UIControlOnPreviousViewRequested);
			UIControlHandler.Instance.OnNextViewRequested += new UIControlHandler.ViewHistoryHandler(UIControlOnNextViewRequested);
			UIControlHandler.Instance.OnFontChangeRequested +=new UIControlHandler.FontChangeRequestedHandler(UIControlFontChangeRequested);
			UIControlHandler.Instance.OnUnhideRequested +=new UIControlHandler.UnhideRequestedHandler(UIControlUnhideRequested);
			UIControlHandler.Instance.OnCopyRequested +=new UIControlHandler.CopyRequestedHandler(UIControlCopyRequested);
			UIControlHandler.Instance.OnCutRequested +=new UIControlHandler.CutRequestedHandler(UIControlCutRequested);
			UIControlHandler.Instance.OnPasteRequested +=new UIControlHandler.PasteRequestedHandler(UIControlPasteRequested);
			UIControlHandler.Instance.OnSaveUDSORequested += new UIControlHandler.SaveUDSORequestedHandler(UIControlSaveUDSORequested);
			UIControlHandler.Instance.OnApplyUDSORequested += new UIControlHandler.ApplyUDSORequestedHandler(UIControlApplyUDSORequested);
			UIControlHandler.Instance.OnWeekRangeChangeRequested += new UIControlHandler.WeekRangeChangeRequestedHandler(UIControlOnWeekRangeChangeRequested);
			UIControlHandler.Instance.OnChangeItemUDSORequested +=new UIControlHandler.ChangeItemUDSOHandler(UIControlChangeItemUDSORequested);
			UIControlHandler.Instance.OnIndentChangeRequested +=new UIControlHandler.IndentChangeRequestedHandler(UIControlIndentChangeRequested);
			UIControlHandler.Instance.OnSortChangeRequested += new UIControlHandler.SortChangeRequestedHandler(UIControlSortChangeRequested);
			UIControlHandler.Instance.OnClearFiltersRequested +=new UIControlHandler.ClearFiltersRequestedHandler(UIControlClearFiltersRequested);
			UIControlHandler.Instance.OnAddObjectRequested +=new UIControlHandler.AddObjectRequestedHandler(UIControlOnAddObjectRequested);
			UIControlHandler.Instance.OnColourAGRequested += new UIControlHandler.ColourAGRequestedHandler(UIControlOnColourAGRequested);
			UIControlHandler.Instance.OnDeleteTimelineRowRequested += new UIControlHandler.DeleteTimelineRowRequestedHandler(UIControlOnDeleteTimelineRowRequested);
			UIControlHandler.Instance.OnAddTimelineRowRequested += new UIControlHandler.AddTimelineRowRequestedHandler(UIControlOnAddTimelineRowRequested);
			UIControlHandler.Instance.OnClearBulletBoxRequested +=new UIControlHandler.ClearBulletBoxRequestedHandler(UIControlOnClearBulletBoxRequested);
			UIControlHandler.Instance.OnFormatBulletBoxRequested +=new UIControlHandler.FormatBulletBoxRequestedHandler(UIControlOnFormatBulletBoxRequested);
			UIControlHandler.Instance.OnContextMenuSortChangeRequested += new UIControlHandler.ContextMenuSortChangeRequestedHandler(UIControlOnContextMenuSortChangeRequested);
			UIControlHandler.Instance.OnFontStyleChangeRequested += new UIControlHandler.FontStyleChangeRequestedHandler(UIControlOnFontStyleChangeRequested);
			UIControlHandler.Instance.OnOutlookExportRequested += new UIControlHandler.OutlookExportRequestedHandler(UIControlOnOutlookExportRequested);
			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.SetupControlHandlerEvents()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that delete has been
		/// requested.  The underlying view will return the control which it thinks will be the
		/// correct one to be deleted, and delete it.  The various controls themselves should
		/// determine whether the delete is actually allowable.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlDeleteRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlDeleteRequested()");
			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerManager.Instance.ActiveViewController.DeleteSelection(true);
			}

			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.UIControlDeleteRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that cut has been
		/// requested.  The underlying view will return the control which it thinks will be the
		/// correct one to be cut, and cut it.  The various controls themselves should
		/// determine whether the cut is actually allowable.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlCutRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlCutRequested()");
			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerManager.Instance.ActiveViewController.CutSelection();
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.UIControlCutRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that copy has been
		/// requested.  The underlying view will return the control which it thinks will be the
		/// correct one to be copied, and copy it.  The various controls themselves should
		/// determine whether the copy is actually allowable.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlCopyRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlCopyRequested()");
			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerManager.Instance.ActiveViewController.CopySelection();
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.UIControlCopyRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that paste has been
		/// requested.  The underlying view will return the control which it thinks will be the
		/// correct one for paste, and paste the currently held data into it.  The various
		/// controls themselves should determine whether the paste is actually allowable.
		/// Paste takes one extra argument: the right click position.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlPasteRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlPasteRequested()");

			try
			{
				if (ViewControllerManager.Instance.ActiveViewController != null)
				{
					// A paste from the context menu pastes at the right-click position. A menu or
					// keyboard paste uses the view's default target.
					if (e is ContextMenuEventArgs)
					{
						ViewControllerManager.Instance.ActiveViewController.PasteSelection(
							((ContextMenuEventArgs)e).RightClickPosition);
					}
					else
					{
						ViewControllerManager.Instance.ActiveViewController.PasteSelection();
					}
				}
			}
			catch (TalraBex.DataModel.DataModelLimitException xc)
			{
				MainForm.ShowDataModelLimitException(xc);
			}
			// The view recentres on the active page after every paste, including one that hit the
			// data limit.
			CentreOnActivePage();

			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.UIControlPasteRequested()");
		}
		
		/// <summary>
		/// Handler.  Called when a font change is requested by the menu.  There are two
		/// relevant arguments here - the new font and the new font color.  One or both
		/// of these can be null, indicating that only one of font or fontcolor is changing.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlFontChangeRequested(object sender, FontChangeEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlFontChangeRequested()");
			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerManager.Instance.ActiveViewController.FontChangeSelection(
					e.NewFont, e.NewColor, e.ApplyToAll);
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.UIControlFontChangeRequested()");
		}

		/// <summary>
		/// Handler.  Called when a font change is requested by the menu.
		/// This handler has been defined to accommodate changes to the font style
		/// of items on the active view and its subviews, in addition to just the active view.
		/// internal use only.  
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlOnFontStyleChangeRequested(object sender, FontStyleChangeEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlFontStyleChangeRequested()");
			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerManager.Instance.ActiveViewController.FontStyleChangeSelection(
					e.NewFontStyle, e.NewFontColour);
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlFontStyleChangeRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that Hide has been
		/// requested.  The underlying view will return the control which it thinks will be the
		/// correct one to be hidden, and hide it.  The various controls themselves should
		/// determine whether the hide is actually allowable.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlHideRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlHideRequested()");

			if (ViewControllerManager.Instance.ActiveViewController != null)
			{
				ViewControllerManager.Instance.ActiveViewController.HideSelection();
			}

			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.UIControlHideRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that unhide has been
		/// requested.  The underlying view will return a dialogue box showing the hidden
		/// items, and if the user selects some of them, these will be unhidden.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlUnhideRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlUnhideRequested()");
			
			UnhideObjectFormatDialogue itemUnhideDialogue = new UnhideObjectFormatDialogue();

			//Determine whether the current active page is a Timeline page by
			//querying for its timeline control state.
			if (ViewControllerManager.Instance.ActiveViewController.State.GetControlState(eControlType.Timeline) != null)
			{
				itemUnhideDialogue.LoadItems(
					ViewControllerManager.Instance.ActiveViewController.State,
					typeof(ActivityGroup).GetProperty("TimelineHidden"),
					typeof(Event).GetProperty("TimelineHidden"));
				itemUnhideDialogue.ShowDialog(this);
			}
			else if (ViewControllerManager.Instance.ActiveViewController is
				ActionListOverTimeViewController)
			{
				ActionListOverTimeViewState alotState = ViewControllerManager.Instance.
					ActiveViewController.State as ActionListOverTimeViewState;
				if (alotState != null)
				{
					ActionListOverTimeControlState alotControlState = alotState.
						GetControlState(eControlType.ALOTBody) as ActionListOverTimeControlState;
					if (alotControlState != null)
					{
						// In Action List Over Time, the unhide list follows the grouping: activity
						// groups or people, each together with events.
						if (alotControlState.GroupBy == eColumn.ActivityGroup)
						{
							itemUnhideDialogue.LoadItems(
								ViewControllerManager.Instance.ActiveViewController.State,
								typeof(ActivityGroup).GetProperty("ActionListOverTimeHidden"),
								typeof(Event).GetProperty("ActionListOverTimeHidden"));
							itemUnhideDialogue.ShowDialog(this);
						}
						else if (alotControlState.GroupBy == eColumn.Person)
						{
							itemUnhideDialogue.LoadItems(
								ViewControllerManager.Instance.ActiveViewController.State,
								typeof(Contact).GetProperty("ActionListOverTimeHidden"),
								typeof(Event).GetProperty("ActionListOverTimeHidden"));
							itemUnhideDialogue.ShowDialog(this);
						}
					}
				}
			}
			else if (ViewControllerManager.Instance.ActiveViewController is
				ActionListViewController)
			{
				itemUnhideDialogue.LoadItems(
					ViewControllerManager.Instance.ActiveViewController.State,
					typeof(Event).GetProperty("ActionListHidden"));
				itemUnhideDialogue.ShowDialog(this);
			}
			else if (ViewControllerManager.Instance.ActiveViewController is
				ActivityGroupSummaryViewController)
			{
				itemUnhideDialogue.LoadItems(
					ViewControllerManager.Instance.ActiveViewController.State,
					typeof(ActivityGroup).GetProperty("ActivityGroupSummaryHidden"));
				itemUnhideDialogue.ShowDialog(this);
			}
			else if (ViewControllerManager.Instance.ActiveViewController is
				ActivityGroupDetailViewController)
			{
				itemUnhideDialogue.LoadItems(
					ViewControllerManager.Instance.ActiveViewController.State,
					typeof(Event).GetProperty("ActivityGroupDetailHidden"));
				itemUnhideDialogue.ShowDialog(this);
			}
			else if (ViewControllerManager.Instance.ActiveViewController is
				ContactListViewController)
			{
				itemUnhideDialogue.LoadItems(
					ViewControllerManager.Instance.ActiveViewController.State,
					typeof(Contact).GetProperty("ContactListHidden"));
				itemUnhideDialogue.ShowDialog(this);
			}
			else if (ViewControllerManager.Instance.ActiveViewController
				is IssueLogViewController)
			{
				itemUnhideDialogue.LoadItems(
					ViewControllerManager.Instance.ActiveViewController.State,
					typeof(Issue).GetProperty("IssueLogHidden"));
				itemUnhideDialogue.ShowDialog(this);
			}
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that calender export to
		/// Outlook has been requested.  This function launches the CalendarExportDialogue.
		/// </summary>
		private void UIControlOnOutlookExportRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOutlookExportRequested()");

			CalendarExportDialogue calendarExportDialogue = new CalendarExportDialogue();
			calendarExportDialogue.Initialise();
			calendarExportDialogue.ShowDialog(this);

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOutlookExportRequested()");
		}

        /// <summary>
        /// Handler.  Called when a view change is requested by the menu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void UIControlViewChangeRequested(object sender, ViewChangeEventArgs xiArgs)
        {
            Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlViewChangeRequested()");

            // This flag makes the global mouse hook ignore input while the view is switching,
            // including wheel and middle-button scrolling.
            mViewChangeInProgress = true;

            // The current view is captured before the change, so that it can be pushed as the
            // entry Back will return to.
            ViewChangeEventArgs currentView = new ViewChangeEventArgs(this.GetCurrentViewType(), this.GetCurrentData());
            this.ExecuteViewChange(xiArgs, mPreviousViews, currentView);

            // A new navigation starts a fresh branch of history, so every forward entry is
            // dropped.
            mNextViews.Clear();

            // The history state flags are published so that menu commands can enable or disable
            // Back and Forward.
            ApplicationStateManager.Instance.PreviousViewStackEmpty = mPreviousViews.Count == 0;
            ApplicationStateManager.Instance.NextViewStackEmpty = true;

            mViewChangeInProgress = false;

            Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.UIControlViewChangeRequested()");
        }

		/// <summary>
		/// Performs a view change and pushes the current view onto the given view stack.
		/// </summary>
		/// <param name="e"></param>
		private void ExecuteViewChange(ViewChangeEventArgs e,  Stack xiViewStack, ViewChangeEventArgs xiCurrentView)
		{
			bool dataChangeOK = true;
			bool pushToViewStack = true;
			//Check whether critical path changes are unsaved for PSR view changes. 
			if (this.GetCurrentViewType() == eViewType.ProjectStatusReport)
			{
				ProjectStatusReportViewController.ePSRViewChange intermediateChoice =
					((ProjectStatusReportViewController)ViewControllerManager.Instance.ActiveViewController).BeforeViewChange();
				// Cancel aborts the change entirely. LeaveWithoutSaving still changes the view but
				// does not record the status report in history.
				if (intermediateChoice == ProjectStatusReportViewController.ePSRViewChange.Cancel)
				{
					dataChangeOK = false;
				}
				else if (intermediateChoice == ProjectStatusReportViewController.ePSRViewChange.LeaveWithoutSaving)
				{
					pushToViewStack = false;
				}
			}

			if (dataChangeOK)
			{
				//Screen Mode - do not put a command on the stack, just change the view
				if (this.GetCurrentViewType() == eViewType.Screen)
				{
					this.ChangeActiveMode(e.Data, e.ViewType);
					this.ChangeActiveView(e.ViewType);
				}

				//Note: The order in which commands are added to the stack has been altered for View Changes for the
				//pagination. Changes have also been made to the way data resource changes are restored, to fit
				//in with the new ordering.

				//if changetype is not timeline or timelineuniversalso then REFRESH 
				//**ONLY**: reload any data that has possible changed since the last view
				//data is sorted out in the events change command.
				else if (this.GetCurrentViewType() != e.ViewType || (e.Data != null &&
					((this.GetCurrentViewType() == eViewType.Timeline && this.GetCurrentTimelineMode() != (eTimelineViewMode)e.Data)
					|| (this.GetCurrentViewType() ==  eViewType.ActionListOverTime && this.GetCurrentALOTMode() != (eTimeScaleType)e.Data))
					|| e.ViewType == eViewType.ProjectStatusReport || e.ForceChange))
				{
					// Switching from Action List Over Time to Action List Over Time goes through
					// the branch below, so that the timescale dates are stored with the change.
					if (!(this.GetCurrentViewType() == eViewType.ActionListOverTime && e.ViewType == eViewType.ActionListOverTime))
					{
						//Change the view directly
						ViewChangeCommand command = new ViewChangeCommand(e.ViewType, e.Data, this);
						try
						{
							CommandManager.Instance.ExecuteCommand(command);
						}
						catch (Exception)
						{
							//Change the view then refresh the view and issue the command.
							ViewControllerManager.Instance.ActiveViewController.RecreatePages();
							CommandManager.Instance.ExecuteCommand(command);
						}
					}
					else
					{
						//Change the view using a command group, in order to store screen attributes upon view change.
						ViewChangeCommand viewChangeCommand = new ViewChangeCommand(e.ViewType, e.Data, this);
						ArrayList commands = new ArrayList();
						//Get the screen attributes and truncate them if required.
						ListDictionary fieldValues = new ListDictionary();
						ViewControllerBase alotViewController = ViewControllerManager.Instance.
							GetViewController(eViewType.ActionListOverTime);
						ActionListOverTimeControlState controlState =
							alotViewController.State.GetControlState(eControlType.ALOTBody) as
							ActionListOverTimeControlState;
						DateTime timescaleStartDate = controlState.TimescaleStartDate;
						DateTime timescaleEndDate = controlState.TimescaleEndDate;
						DayOfWeek weekendStartDay = controlState.WeekendStartDay;
						DayOfWeek firstDayInWorkingWeek = Interface.Instance.CurrentProject.FirstDayInWorkingWeek;
						eTimeScaleType toTimeScaleMode = eTimeScaleType.Auto;
						// Dates are truncated only when the target is a Day, Week or Month scale.
						// Only fields that actually change are written, so an empty dictionary
						// issues no update.
						if (e.Data is eTimeScaleType)
						{
							toTimeScaleMode = (eTimeScaleType)e.Data;

							if (toTimeScaleMode == eTimeScaleType.Day
								|| toTimeScaleMode == eTimeScaleType.Week
								|| toTimeScaleMode == eTimeScaleType.Month)
							{
								ActionListOverTimeControlState.TruncateDates(ref timescaleStartDate,
									ref timescaleEndDate, toTimeScaleMode, weekendStartDay, firstDayInWorkingWeek);
							}

							if (controlState.TimescaleStartDateStored != timescaleStartDate)
							{
								fieldValues.Add(typeof(ActionListOverTimeControlState).GetProperty
									("TimescaleStartDateStored"), timescaleStartDate);
							}
							if (controlState.TimescaleEndDateStored != timescaleEndDate)
							{
								fieldValues.Add(typeof(ActionListOverTimeControlState).GetProperty
									("TimescaleEndDateStored"), timescaleEndDate);
							}
						}

						if (fieldValues.Count != 0)
						{
							commands.Add(new UpdateCommand(controlState, fieldValues));
						}

						try
						{
							CommandManager.Instance.ExecuteCommand(viewChangeCommand);
						}
						catch (Exception)
						{
							//Change the view then refresh the view and issue the command.
							ViewControllerManager.Instance.ActiveViewController.RecreatePages();
							CommandManager.Instance.ExecuteCommand(viewChangeCommand);
						}
						// The date update runs after the view change, as a separate command group.
						if (commands.Count != 0)
						{
							CommandManager.Instance.ExecuteCommand(new CommandGroup(commands));
						}
					}
					// A view is pushed only on a real type change away from a view. Mode changes
					// within one view type, such as Timeline modes, never create a history entry.
					if (pushToViewStack && xiCurrentView.ViewType != eViewType.Screen &&
						e.ViewType != xiCurrentView.ViewType)
					{
						xiViewStack.Push(xiCurrentView);
					}
				}
			}
		}

		/// <summary>
		/// Handler. Called when a mode or other change is requested by the menu.
		/// </summary>
		/// <param name="xiViewData"></param>
		/// <param name="xiViewType"></param>
		public void ChangeActiveMode(object xiViewData, eViewType xiViewType)
		{
			if (xiViewData != null)
			{
				if (ActiveView != null)
				{
					switch (xiViewType)
					{
						case eViewType.ActionList:
							//currently no input data for action list
							break;
						// The view data is cast directly to the mode enum. A Timeline request must
						// therefore carry an eTimelineViewMode, or the cast throws.
						case eViewType.Timeline:
							eTimelineViewMode newMode = (eTimelineViewMode)xiViewData;

							TimelineViewController timelineView = (TimelineViewController)ViewControllerManager.Instance.
								GetViewController(eViewType.Timeline);
							timelineView.ChangeViewMode(newMode);
							ApplicationStateManager.Instance.TimelineViewMode = newMode;
							break;
						case eViewType.ActivityGroupDetail:
							ActivityGroup targetActivityGroup = xiViewData as ActivityGroup;
							ViewControllerBase viewController = ViewControllerManager.Instance.
								GetViewController(eViewType.ActivityGroupDetail);
							ActivityGroupDetailViewState state = (ActivityGroupDetailViewState)viewController.State;
							state.ActivityGroup = targetActivityGroup;
							break;
						case eViewType.ActionListOverTime:
							eTimeScaleType alotTimeScaleType = (eTimeScaleType)xiViewData;
							// Auto keeps the control's existing scale. The stored application mode
							// is always read back from the control, so it matches what is shown.
							if (alotTimeScaleType != eTimeScaleType.Auto)
							{
								((ActionListOverTimeControlState)ViewControllerManager.Instance.GetViewController(eViewType.ActionListOverTime).
									GetBodyControlState()).TimeScaleType = alotTimeScaleType;
							}
							ApplicationStateManager.Instance.ActionListOverTimeViewMode =
								((ActionListOverTimeControlState)ViewControllerManager.Instance.GetViewController(
								eViewType.ActionListOverTime).GetBodyControlState()).TimeScaleType;
							break;
						case eViewType.ProjectStatusReport:
							StatusReport targetStatusReport = xiViewData as StatusReport;
							ViewControllerBase viewController1 = ViewControllerManager.Instance.
								GetViewController(eViewType.ProjectStatusReport);
							ProjectStatusReportViewState state1 = (ProjectStatusReportViewState)viewController1.State;
							state1.StatusReport = targetStatusReport;
							((ProjectStatusReportViewController)viewController1).ViewDataChanged();
							break;
						default:
							break;
					}
				}
			}
			else
			{
				// Even without new data, the Action List Over Time mode is refreshed from the
				// control, so the toolbar state stays current.
				if (ActiveView != null)
				{
					if (ActiveView.ViewType == eViewType.ActionListOverTime)
					{
						ApplicationStateManager.Instance.ActionListOverTimeViewMode =
							((ActionListOverTimeControlState)ViewControllerManager.Instance.ActiveViewController.
							GetBodyControlState()).TimeScaleType;
					}
				}
			}

			//Refresh the mode toolbar statuses when mode change have been detected.
			if (OnActiveViewChanged != null)
			{
				OnActiveViewChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// Get the current content sensitive data.
		/// </summary>
		/// <returns></returns>
		public object GetCurrentData()
		{
			eViewType currentViewType = GetCurrentViewType();
			object data = null;

			// Only Timeline and Action List Over Time carry mode data. Every other view yields
			// null, which ExecuteViewChange treats as "no mode change".
			switch (currentViewType)
			{
				case eViewType.Timeline:
					data = TalraBex.Controller.ApplicationStateManager.Instance.TimelineViewMode;
					break;
				case eViewType.ActionListOverTime:
					data = TalraBex.Controller.ApplicationStateManager.Instance.ActionListOverTimeViewMode;
					break;
			}
			
			return data;
		}

		/// <summary>
		/// Gets the active view and returns its type e.g. Screen, Timeline etc.
		/// </summary>
		/// <returns></returns>
		public eViewType GetCurrentViewType()
		{
			// A missing controller is reported as Screen, which ExecuteViewChange handles as a
			// direct switch with no command.
			if (ActiveView == null)
			{
				return eViewType.Screen;
			}

			return ActiveView.ViewType;
		}

		public eTimelineViewMode GetCurrentTimelineMode()
		{
			// This dereferences ActiveView without a null check, so an active view must exist. A
			// mismatched view type returns Auto.
			if (this.ActiveView.ViewType == eViewType.Timeline)
			{
				return ((TimelineViewController)ViewControllerManager.Instance.ActiveViewController).GetTimelineMode();
			}
			return eTimelineViewMode.Auto;
		}

		public eTimeScaleType GetCurrentALOTMode()
		{
			if (this.ActiveView.ViewType == eViewType.ActionListOverTime)
			{
				return ((ActionListOverTimeViewController)ViewControllerManager.Instance.ActiveViewController).GetActionListOverTimeMode();
			}
			return eTimeScaleType.Auto;
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that Save UDSO has been
		/// requested.  The alternative view will return reference to the sub view srchs as the
		/// Activity GroupDetail view and Timeline and save the view provided it's has an UDSO.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlSaveUDSORequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlSaveUDSORequested()");

			ViewControllerManager.Instance.ActiveViewController.SaveUDSO();

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlSaveUDSORequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that Apply UDSO has been
		/// requested.  The alternative view will return reference to the sub view srchs as the
		/// Activity GroupDetail view and Timeline and apply the views UDSO's provided they
		/// have one.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlApplyUDSORequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlApplyUDSORequested()");

			ViewControllerManager.Instance.ActiveViewController.ApplyUDSO();

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlApplyUDSORequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that Week Range Change has
		/// been requested.  The alternative view expands or contracts the week range, if it has one
		/// to alter.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlOnWeekRangeChangeRequested(object sender, WeekRangeChangeEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOnWeekRangeChangeRequested()");

			ViewControllerManager.Instance.ActiveViewController.ChangeWeekRange((int)e.Change);

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOnWeekRangeChangeRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that To Head, 1 Up, 1 Down
		/// or To Tail has been requested.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlChangeItemUDSORequested(object sender, ChangeItemUDSOEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlChangeItemUDSORequested()");
			try
			{
				// Menu layout is suspended during the move and always resumed, even if the move
				// throws.
				ApplicationStateManager.Instance.SuspendMenuLayout();
				ViewControllerManager.Instance.ActiveViewController.MoveItemUDSO(e.Action);
			}
			finally
			{
				ApplicationStateManager.Instance.ResumeMenuLayout();
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlChangeItemUDSORequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that an indent level has been
		/// altered.  There are two relevant arguments to this function - whether the indent is
		/// going up or down, and whether it's affecting a selection or the entire task table.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlIndentChangeRequested(object sender, ChangeItemIndentEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlIndentChangeRequested()");

			ViewControllerManager.Instance.ActiveViewController.ChangeItemIndent(e.NewIndentLevel);

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlIndentChangeRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that the column sort 
		/// order has changed.  After some processing, this function will pass a call through to the
		/// View Controller, which will sort all the relevant tables accordingly.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlSortChangeRequested(object sender, SortChangeEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlSortChangeRequested()");

			ViewControllerManager.Instance.ActiveViewController.ChangeColumnSort(e.SortOrder);

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlSortChangeRequested()");
		}

		private void UIControlOnContextMenuSortChangeRequested(object sender, ContextMenuSortChangeEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOnContextMenuSortChangeRequested()");

			ViewControllerManager.Instance.ActiveViewController.ChangeColumnSortAtPosition(e.RightClickPosition, e.SortOrder);

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOnContextMenuSortChangeRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that Clear Filters has been
		/// requested.  The underlying view will return each of the objects that can have its filter
		/// details returned to its normal state.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlClearFiltersRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlClearFiltersRequested()");

			ViewControllerManager.Instance.ActiveViewController.ClearFilters();

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlClearFiltersRequested()");
		}

		private static void UIControlOnAddObjectRequested(object sender, ContextMenuAddItemEventArgs e)
		{
			ViewControllerManager.Instance.ActiveViewController.AddObjectRequested(e.RightClickPosition, e.ObjectToAdd);
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that a colour change has been
		/// made.  Either the colour changes because the user has selected a different colour (in which
		/// case XLCI will be the index of the new colour), or the user has clicked on the same colour
		/// again, which will cause XLCI to be -1, indicating that we revert to the activity group/
		/// resource default colour.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlOnColourAGRequested(object sender, ColourAGEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOnColourAGRequested()");

			//Always pass through our data as an integer, it doesn't matter what the meaning is.
			ViewControllerManager.Instance.ActiveViewController.ColourCurrentItem(e.LegendIndex,
				UIControlHandler.Instance.mRightClickPosition);

			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOnColourAGRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that Delete Timeline Row
		/// has been requested.  
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlOnDeleteTimelineRowRequested(object sender, ContextMenuEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOnDeleteTimelineRowRequested()");
			
			TalraBexComplexControlBase control = null;
			control = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition(e.RightClickPosition);
			// Row edits apply only when the control under the click is a MainTimeline. Any other
			// control does nothing.
			if (control != null && control is MainTimeline)
			{
				((MainTimeline)control).DeleteTimelineRowAtPosition(e.RightClickPosition);
			}
				
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOnDeleteTimelineRowRequested()");
		}

		/// <summary>
		/// Handler.  Called when the menu has informed the UI Handler that Add Timeline Row
		/// has been requested.  
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlOnAddTimelineRowRequested(object sender, ContextMenuEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOnAddTimelineRowRequested()");
			
			TalraBexComplexControlBase control = null;
			control = ViewControllerManager.Instance.ActiveViewController.GetControlFromPosition(e.RightClickPosition);
			if (control != null && control is MainTimeline)
			{
				((MainTimeline)control).AddTimelineRowAtPosition(e.RightClickPosition);
			}
				
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOnAddTimelineRowRequested()");
		}
		/// <summary>
		/// Clears the bullet box under the right click position from UI Controlhandler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlOnClearBulletBoxRequested(object sender, ContextMenuEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOnClearBulletBoxRequested()");
			ViewControllerManager.Instance.ActiveViewController.ClearBulletBoxRequested(e.RightClickPosition);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOnClearBulletBoxRequested()");
		}

		
		/// <summary>
		/// Formats the bullet box under the right click position from UI Controlhandler.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void UIControlOnFormatBulletBoxRequested(object sender, ContextMenuFontChangeEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.UIControlOnFormatBulletBoxRequested()");
			ViewControllerManager.Instance.ActiveViewController.FormatBulletBoxRequested(e.RightClickPosition, e.NewFont, e.NewColor);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.UIControlOnFormatBulletBoxRequested()");
		}

		/// <summary>
		/// Obtains a reference to the current View Controller in TalraBex, whatever it is. If there isn't one, this method
		/// returns null and the current view (whatever it is) is not editable.
		/// </summary>
		public ViewControllerBase ActiveView
		{
			get
			{
				return ViewControllerManager.Instance.ActiveViewController;
			}
		}

		/// <summary>
		/// Recreates the pages for the active view, places them within a panel and sets scroll bar max values, as well
		/// as resizes all panels.
		/// </summary>
		private void DisplayView()
		{
			Trace.Write(eTraceLevel.DataScreen, "DataScreen.DisplayView entry");

			// Bitmap rendering stays paused while pages are swapped. On the branch where there is
			// no view controller, no Resume follows here.
			PageControlBitmapManager.Instance.Pause();
			ViewControllerBase vc = ViewControllerManager.Instance.ActiveViewController;

			if (vc == null)
			{
				scrHorizontal.Visible = false;
				scrVertical.Visible = true;
				scrVertical.Maximum = this.pnlContainer.Height;
				scrVertical.Enabled = false;
			}
			else
			{
				if (vc.ViewWidth < 2)
				{
					scrHorizontal.Visible = false;
				}
				else
				{
					scrHorizontal.Visible = true;
					scrHorizontal.BringToFront();
				}

				// Find focus control first
				Control focusControl = this.ActiveControl;
				Control newFocusControl = focusControl;

				// This walks down nested containers to the innermost active control, so that focus
				// can be restored to it once the pages have been rebuilt.
				while (newFocusControl != null)
				{
					focusControl = newFocusControl;
					if (focusControl is ContainerControl)
						newFocusControl = ((ContainerControl)focusControl).ActiveControl;
					else
						break;
				}

				((MainForm)ApplicationStateManager.Instance.MainForm).txtFocusBox.Focus();

				PageControlBase currentPageControl = vc.PageAt(0, true);

				pnlContainer.SuspendLayout();


				// The collection is copied first because removing controls while enumerating
				// pnlContainer.Controls directly would invalidate the enumerator.
				System.Collections.ArrayList controlsToRemove = new System.Collections.ArrayList(pnlContainer.Controls);
				foreach (Control control in controlsToRemove)
				{
					//We must destroy the page controls
					if (!vc.ContainsPageControl((control as PageControlBase)))
					{
						// Focus is moved to the main form before a focused child is removed. This
						// keeps focus from being left on a control that is leaving the form.
						if (control.ContainsFocus)
						{
							ApplicationStateManager.Instance.MainForm.Focus();
						}

						int index = pnlContainer.Controls.IndexOf(control);
						pnlContainer.Controls.RemoveAt(index);
					}
						
					//Also remove any PictureBox within the panel.
					if (control is PictureBox && pnlContainer.Controls.Contains(control))
					{
						if (control.ContainsFocus)
						{
							ApplicationStateManager.Instance.MainForm.Focus();
						}

						int index = pnlContainer.Controls.IndexOf(control);
						pnlContainer.Controls.RemoveAt(index);
					}
				}

				pnlContainer.ResumeLayout();

				//Work out the size of each page, plus its margins
				Size currentPageSize = ResizeManager.PageSize;
				int actualPageHeight = currentPageSize.Height + ResizeManager.SlideTopMargin +
					ResizeManager.SlideBottomMargin;
				int actualPageWidth = ResizeManager.PageSize.Width + ResizeManager.SlideLeftMargin;

				PageControlBase[] pagesToAdd = new PageControlBase[vc.ViewHeight * vc.ViewWidth];
				int arrayCounter = 0;
				bool anyPagesAdded = false;

				for (int y = 0; y < vc.ViewHeight; y++)
				{
					for (int x = 0; x < vc.ViewWidth; x++)
					{
						// Page (0,0) was already fetched before the loop with visibility forced to
						// true. Only the other cells ask for their own visibility.
						if (x > 0 || y > 0)
						{
							// The visibility test uses the container's current offset. Pages that
							// are off screen are fetched without their visible state, and
							// PerformScroll binds them later when they scroll into view.
							currentPageControl = vc.PageAt(x, y, PageIsVisible(x, y));
						}

						currentPageControl.EnableBitmapBuffer();

						// Row pitch is the page height plus the top and bottom margins, and column
						// pitch is the page width plus the left margin. Each page is then offset
						// by one more top or left margin. Example: a page 500 high with margins of
						// 10 and 10 puts row 1 at a Top of 530.
						currentPageControl.Top = y * actualPageHeight + ResizeManager.SlideTopMargin;
						currentPageControl.Left = x * actualPageWidth + ResizeManager.SlideLeftMargin;
						if (PageIsVisible(currentPageControl))
						{
							currentPageControl.BindStoredControlItemAssignments();
							currentPageControl.SetPageLabelButtonStatus();
						}

						if (!pnlContainer.Controls.Contains(currentPageControl))
						{
							pagesToAdd[arrayCounter++] = currentPageControl;
							// The screen subscribes to the page's destroy event when the page is
							// added. The handler removes the page from the panel and unsubscribes
							// itself.
							currentPageControl.OnPageDestroyStarting += new PageControlBase.PageDestroyStartingEventHandler(RemovePageControlFromScreen);
							currentPageControl.Refresh();
							anyPagesAdded = true;
						}
						else
						{
							pagesToAdd[arrayCounter] = null;
						}
					}
				}

				if (anyPagesAdded)
				{
					if (pagesToAdd.Length > 0)
					{
						pnlContainer.Controls.AddRange(pagesToAdd);
					}
				}

				//Changing the height here so that Center on active page works correctly. Resize also forces recalculation.
				//Resize the container panel if it's not big enough to hold the pages...
				int oldWidth = this.pnlContainer.Width;
				int oldHeight = this.pnlContainer.Height;

				// The panel is resized from the last page placed, so every page is assumed to
				// share that page's size. The width gets one extra left margin as right-hand
				// padding; the height does not.
				this.pnlContainer.Height = vc.ViewHeight * (currentPageControl.Height + ResizeManager.SlideBottomMargin + ResizeManager.SlideTopMargin);
				this.pnlContainer.Width = vc.ViewWidth * (currentPageControl.Width + ResizeManager.SlideLeftMargin) + ResizeManager.SlideLeftMargin;

				//Force a repaint every time.
				this.pnlContainer.Refresh();

				// When the panel shrinks, it is scrolled back by its whole current offset. The
				// view then returns to the top or left edge instead of being left beyond the new
				// extent.
				if (this.pnlContainer.Height < oldHeight)
				{
					this.PerformScroll(eScrollDirection.Up, -pnlContainer.Top);
				}

				if (this.pnlContainer.Width < oldWidth)
				{
					this.PerformScroll(eScrollDirection.Left, -pnlContainer.Left);
				}

				// While the static bitmap is shown, the bars stay disabled. Their ranges are
				// recalculated when ShowStaticBitmap is switched off.
				if (mShowStaticBitmap == false)
				{
					//Set up the scroll bars - max value etc...
					SetupScrollBars();
				}
				//Don't want to enforce focus on current control, if user has left focus elsewhere
				if (focusControl != null && focusControl.FindForm() == this.FindForm())
				{
					// Schedule sheets and resource tables get focus back only inside a timeline
					// that is not editing text. This avoids interrupting an edit that is in
					// progress.
					if (!(focusControl is ScheduleSheet) && !(focusControl is ResourceTable))
					{
						// An Action List Over Time grid that still holds focus is left alone,
						// since focusing it again is unnecessary.
						if (!(vc is ActionListOverTimeViewController
							&& focusControl.ContainsFocus
							&& focusControl is UltraGrid))
						{
							// A bullet control can ask to skip one refocus. The flag is consumed
							// here so that it applies only to this single rebuild.
							if ((focusControl.Parent is BulletControl) &&
								((BulletControl)focusControl.Parent).SuppressFocus)
							{
								((BulletControl)focusControl.Parent).SuppressFocus = false;
							}
							else
							{
								focusControl.Focus();
							}
						}
					}
					else
					{
						Control parent = focusControl.Parent;

						while (parent != null)
						{
							if (parent is MainTimeline)
							{
								break;
							}
							parent = parent.Parent;
						}

						if ((parent is MainTimeline && (((MainTimeline)parent).TextEditInProgress == false)))
						{
							focusControl.Focus();
						}
					}
				}

				PageControlBitmapManager.Instance.Resume();
				Trace.Write(eTraceLevel.DataScreen, "DataScreen.DisplayView exit");
			}
		}
		
		/// <summary>
		/// Truncates the vertical and horizontal static scroll values if they are outside the 
		/// maximum and minimum range for the scroll bar and changes the scroll bar values
		/// to the new static values.
		/// </summary>
		/// <param name="xiBar">Scroll Bar to adjust</param>
		/// <param name="xiValue">static value for the scroll bar.</param>
		protected void MoveScrollBar(ScrollBar xiBar, int xiValue)
		{
			// The upper bound is Maximum minus LargeChange because a WinForms scroll bar cannot
			// reach Maximum by user interaction. Its thumb covers LargeChange units. Example:
			// Maximum 2000 and LargeChange 600 cap the value at 1400.
			int val = xiValue;
			if (val < xiBar.Minimum)
			{
				val = xiBar.Minimum;
			}
			else if (val > xiBar.Maximum - xiBar.LargeChange)
			{
				val = xiBar.Maximum - xiBar.LargeChange;
			}
			//Suppress error when this function is called when the maximum
			//for the scroll bars have been assigned.
			if (val < 0)
			{
				val = 0;
			}
						
			xiBar.Value = val;
			// The panel is always re-placed from both bars, not just the one passed in. Each call
			// therefore also brings the other axis back in line with its bar's current value.
			pnlContainer.Location = new Point(-scrHorizontal.Value, -scrVertical.Value);
		}

		/// <summary>
		/// Calculates correct maximum value for the vertical and horizontal scroll bars.
		/// </summary>
		protected void SetupScrollBars()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.SetupScrollBars()");
			ViewControllerBase vc = ViewControllerManager.Instance.ActiveViewController;
			if (vc != null)
			{
				scrVertical.Maximum = pnlContainer.Height;
				// One large vertical step equals the control's full height. A bar is disabled once
				// that step covers the whole panel, because there is then nothing to scroll.
				scrVertical.LargeChange = this.Height;
				scrVertical.SmallChange = scrVertical.LargeChange / 10;
				if (scrVertical.LargeChange >= scrVertical.Maximum)
				{
					scrVertical.Enabled = false;
				}
				else
				{
					scrVertical.Enabled = true;
				}

				scrHorizontal.Maximum = this.pnlContainer.Width;
				// LargeChange is one column of the page grid. Example: a panel width of 2400 with
				// 3 columns gives 800, so one large step moves one page across. ViewWidth must be
				// non-zero.
				scrHorizontal.LargeChange = scrHorizontal.Maximum / vc.ViewWidth;
				// The horizontal small step is derived from the vertical LargeChange, that is a
				// tenth of this control's height. It is not taken from the horizontal bar.
				scrHorizontal.SmallChange = scrVertical.LargeChange / 10;
				if (scrHorizontal.LargeChange >= scrHorizontal.Maximum)
				{
					scrHorizontal.Enabled = false;
				}
				else
				{
					scrHorizontal.Enabled = true;
				}
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.SetupScrollBars()");
		}

		private void ActiveViewController_RepaginationOccurred(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.RepaginationOccurred()");
			// Causes redisplay of changed header panels
			this.SuspendLayout();
			this.DisplayView();
			this.ResumeLayout(true);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.RepaginationOccurred()");
		}

		private void ActiveViewController_ViewChangeRequested(object xiSender, ViewChangeEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.ActiveViewController_ViewChangeRequested");
			UIControlHandler.GoTo(xiSender, xiArgs);
			Trace.Write(eTraceLevel.DataScreen, "Exit: DataScreen.ActiveViewController_ViewChangeRequested");
		}

		private void ActiveViewController_PageMoveRequired(object sender, PageMoveEventArgs e)
		{
			if (e.Page != null)
			{
				int lTop, lBottom, lLeft, lRight;
				lTop = e.VisibleRectangle != Rectangle.Empty ? e.VisibleRectangle.Top : e.Page.Top;
				lBottom = e.Page.Bottom;
				lLeft = e.Page.Left;
				lRight = e.Page.Right;

				// If the event contains a visible rectangle (in page coordinates) then recalculate the bottom
				// edge to be based on the vertical top edge of the page + the height of the visible region.
				if (e.VisibleRectangle != Rectangle.Empty)
				{
					lBottom = lTop + e.VisibleRectangle.Height;
				}

				// The visible top is the panel's offset as a positive number. A page above it
				// scrolls up to its top plus one top margin, and a page below scrolls down just
				// far enough to show its bottom.
				if (lTop < Math.Abs(pnlContainer.Top))
				{
					PerformScroll(eScrollDirection.Up, Math.Abs(pnlContainer.Top) - lTop +
						ResizeManager.SlideTopMargin);
				}
				else if (lBottom > Math.Abs(pnlContainer.Top) + this.Height)
				{
					PerformScroll(eScrollDirection.Down, lBottom - (Math.Abs(pnlContainer.Top) +
						this.Height));
				}
				
				if (lLeft < Math.Abs(pnlContainer.Left))
				{
					PerformScroll(eScrollDirection.Left, Math.Abs(pnlContainer.Left) - lLeft);
				}
				else if (lRight > Math.Abs(pnlContainer.Left) + this.Width)
				{
					PerformScroll(eScrollDirection.Right, lLeft - Math.Abs(pnlContainer.Left));
				}
			}
		}

		#region ActiveViewController_NameTokenChangeOccurred
		private void ActiveViewController_NameTokenChangeOccurred(object sender, System.EventArgs e)
		{
			if (OnNameTokensChanged != null)
			{
				OnNameTokensChanged(this, new EventArgs());
			}
			TalraBex.ViewController.ViewControllerManager.Instance.RefreshTokensFromCache();
		}
		#endregion


		#region ActiveViewController_AGLegendChanged
		private void ActiveViewController_AGLegendChanged(object sender, System.EventArgs e)
		{
			if (OnAGLegendChanged != null)
			{
				OnAGLegendChanged(this, new EventArgs());
			}
		}
		#endregion



		protected override void Dispose(bool disposing)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.Dispose()");
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}

			if (mHook != null)
			{
				// The global hook is stopped even when disposing is false, so that it outlives
				// this control as little as possible.
				mHook.Stop(true, true, false);
			}

			base.Dispose (disposing);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.Dispose()");
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.InitializeComponent()");
			this.pnlContainer = new TiledBitmapPanel();
			this.pnlScrollContainer = new TiledBitmapPanel();
			this.scrVertical = new System.Windows.Forms.VScrollBar();
			this.scrHorizontal = new System.Windows.Forms.HScrollBar();
			this.pnlContainer.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlContainer
			// 
			this.pnlContainer.Controls.Add(this.scrHorizontal);
			this.pnlContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlContainer.Name = "pnlContainer";
			this.pnlContainer.Size = new System.Drawing.Size(648, 536);
			this.pnlContainer.TabIndex = 0;
			// 
			// pnlScrollContainer
			// 
			this.pnlScrollContainer.Location = new System.Drawing.Point(0, 0);
			this.pnlScrollContainer.Name = "pnlScrollContainer";
			this.pnlScrollContainer.Size = new System.Drawing.Size(648, 536);
			this.pnlScrollContainer.TabIndex = 0;
			this.pnlScrollContainer.SendToBack();
			// 
			// scrVertical
			// 
			this.scrVertical.Dock = System.Windows.Forms.DockStyle.Right;
			this.scrVertical.Location = new System.Drawing.Point(632, 0);
			this.scrVertical.Name = "scrVertical";
			this.scrVertical.Size = new System.Drawing.Size(16, 536);
			this.scrVertical.TabIndex = 1;
			this.scrVertical.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrVertical_Scroll);
			// 
			// scrHorizontal
			// 
			this.scrHorizontal.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.scrHorizontal.Location = new System.Drawing.Point(0, 520);
			this.scrHorizontal.Name = "scrHorizontal";
			this.scrHorizontal.Size = new System.Drawing.Size(632, 16);
			this.scrHorizontal.TabIndex = 2;
			this.scrHorizontal.Scroll += new System.Windows.Forms.ScrollEventHandler(this.scrHorizontal_Scroll);
			this.scrHorizontal.Visible = false;
			// 
			// DataScreen
			// 
			this.Controls.Add(this.scrVertical);
			this.Controls.Add(this.scrHorizontal);
			this.Controls.Add(this.pnlContainer);
			this.Controls.Add(this.pnlScrollContainer);
			this.Name = "DataScreen";
			this.pnlContainer.ResumeLayout(false);
			this.ResumeLayout(false);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.InitializeComponent()");
		}
		#endregion

		#region MouseWheelResizing
		protected override void OnSizeChanged(EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.OnSizeChanged()");
			base.OnSizeChanged (e);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.OnSizeChanged()");
		}

		#endregion

		/// <summary>
		/// This method is called when widgetfind needs to show a hand on a control (for example when the
		/// user is searching for a text field) which is not currently visible on the screen. The method
		/// calculates the amount of scroll required to bring the control into view and then performs the
		/// scroll action so that the control will appear on screen. The scrolling required is to bring the
		/// widget into view (since it would be pointless just scrolling it next to the widget or some other
		/// random control).
		/// </summary>
		/// <param name="xiControlToShow">A reference to the widget which is not currently visible on the
		/// screen.</param>
		public void MovePageControlIntoView(PageControlBase xiControlToShow)
		{
			//New Static Values - Work out the new positions for the scrollbars.
			int staticHorizontalValue = Math.Min((xiControlToShow.Left > 0 ?
				xiControlToShow.Left : 0), scrHorizontal.Maximum);
			int staticVerticalValue = Math.Min((xiControlToShow.Top > 0 ?
				xiControlToShow.Top : 0), scrVertical.Maximum);
			
			//Move the scroll bars.
			this.MoveScrollBar(scrHorizontal, staticHorizontalValue);
			this.MoveScrollBar(scrVertical, staticVerticalValue);
		}

		/// <summary>
		/// Virtually called when the vertical scroll bar is scrolled. Moves the pnlContainer parent of the active scroll bar
		/// accordingly.
		/// </summary>
		/// <param name="sender">N/A</param>
		/// <param name="e">Holding the changes due to the scroll occurring.</param>
		private void scrVertical_Scroll(object sender, ScrollEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.Scroll()");
			this.pnlContainer.SuspendLayout();
			
			// Small scroll steps automatically scroll by some strange increment. We need to
			// scroll by a more predefined and predictable level.
			if (e.Type == ScrollEventType.SmallDecrement || e.Type == ScrollEventType.SmallIncrement)
			{
				// The snap step is one page row, taken as the panel height divided by the number
				// of rows. Example: a height of 3000 with 3 rows gives 1000, so a small step lands
				// on 0, 1000 or 2000 when it falls within half a SmallChange of one of them.
				// ViewHeight must be non-zero here or the division throws.
				int increment = scrVertical.Maximum / ActiveView.ViewHeight;
				// If no row edge lies within half a SmallChange of the requested value, the loop
				// ends without a match. NewValue is then kept as the scroll bar computed it.
				for (int i = 0; i < scrVertical.Maximum; i += increment)
				{
					if ((i <= e.NewValue && i + scrVertical.SmallChange/2 >= e.NewValue)
						|| (i >= e.NewValue && i - scrVertical.SmallChange/2 <= e.NewValue))
					{
						e.NewValue = i;
						break;
					}
				}
			}

			PageControlBitmapManager.Instance.Pause();
			// Sending the live panel behind the scroll container shows the static scroll container
			// during the move. Page bitmap rendering is paused meanwhile and resumes from the
			// refresh timer once scrolling stops.
			pnlContainer.SendToBack();
			// This flag makes the next refresh tick skip the restore. The static view therefore
			// stays up for as long as scroll events keep arriving within one timer interval.
			mScrolledInLastTick = true;
			mScrollRefreshTimer.Enabled = true;
			pnlContainer.Top = -e.NewValue;
			pnlContainer.ResumeLayout();
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.Scroll()");
		}

		/// <summary>
		/// Virtually called when the horizontal scroll bar is scrolled. Moves the pnlContainer parent of the
		/// active scroll bar accordingly.
		/// </summary>
		/// <param name="sender">N/A</param>
		/// <param name="e">Holding the changes due to the scroll occurring.</param>
		private void scrHorizontal_Scroll(object sender, ScrollEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.Scroll()");
			this.pnlContainer.SuspendLayout();

			// Small scroll steps automatically scroll by some strange increment. We need to
			// scroll by a more predefined and predictable level.
			if (e.Type == ScrollEventType.SmallDecrement || e.Type == ScrollEventType.SmallIncrement)
			{
				// Column snapping steps by LargeChange, which SetupScrollBars sets to the width of
				// one page column. It does not use a width divided by a count as the vertical bar
				// does.
				for (int i = 0; i < scrHorizontal.Maximum; i += scrHorizontal.LargeChange)
				{
					if ((i <= e.NewValue && i + scrHorizontal.SmallChange/2 >= e.NewValue)
						|| (i >= e.NewValue && i - scrHorizontal.SmallChange/2 <= e.NewValue))
					{
						e.NewValue = i;
						break;
					}
				}
			}

			PageControlBitmapManager.Instance.Pause();
			pnlContainer.SendToBack();
			mScrolledInLastTick = true;
			mScrollRefreshTimer.Enabled = true;
			pnlContainer.Left = -e.NewValue;
			pnlContainer.ResumeLayout();
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.Scroll()");
		}

		private void RemovePageControlFromScreen(object xiSender, EventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.RemovePageControlFromScreen()");
			if (((Control)xiSender).ContainsFocus)
			{
				ApplicationStateManager.Instance.MainForm.Focus();
			}
			pnlContainer.Controls.Remove((Control)xiSender);
			((PageControlBase)xiSender).OnPageDestroyStarting -= new PageControlBase.PageDestroyStartingEventHandler(RemovePageControlFromScreen);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.RemovePageControlFromScreen()");
		}

		private void CentreOnActivePage()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.CentreOnActivePage()");
			PageControlBase pageToShow = ActiveView.ActivePage();
			if (pageToShow != null)
			{
				// The panel is placed so that the active page sits one margin from the top-left
				// corner. The bars are then synced to match.
				this.pnlContainer.Left = ResizeManager.SlideLeftMargin - pageToShow.Left;
				this.pnlContainer.Top = ResizeManager.SlideTopMargin - pageToShow.Top;
				MoveScrollBar(scrHorizontal, -pnlContainer.Left);
				MoveScrollBar(scrVertical, -pnlContainer.Top);
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.CentreOnActivePage()");
		}

		private bool PageIsVisible(PageControlBase lPage)
		{
			int visibleLeftEdge = -pnlContainer.Left;
			int visibleTopEdge = -pnlContainer.Top;
			// The right edge is taken from the vertical scroll bar's Left, which is the width of
			// the visible area not counting that bar. The bottom edge uses the full control
			// height, including any horizontal bar.
			int visibleRightEdge = visibleLeftEdge + this.scrVertical.Left;
			int visibleBottomEdge = visibleTopEdge + this.Height;

			// The comparisons are strict, so a page that only touches an edge of the visible area
			// counts as not visible.
			if (lPage.Top < visibleBottomEdge && lPage.Bottom > visibleTopEdge
				&& lPage.Left < visibleRightEdge && lPage.Right > visibleLeftEdge)
			{
				return true;
			}
			return false;
		}

		private bool PageIsVisible(int xiColumn, int xiRow)
		{
			int visibleLeftEdge = -pnlContainer.Left;
			int visibleTopEdge = -pnlContainer.Top;
			int visibleRightEdge = visibleLeftEdge + this.scrVertical.Left;
			int visibleBottomEdge = visibleTopEdge + this.Height;

			// This must give the same coordinates that DisplayView assigns, so that visibility can
			// be judged before the page exists. Example: a row height of 500 with top and bottom
			// margins of 10 gives row 1 a top of 500 + 20 + 10 = 530.
			int pageTop = xiRow * ResizeManager.PageSize.Height + ((xiRow + 1) * ResizeManager.SlideTopMargin) +
				xiRow * ResizeManager.SlideBottomMargin;
			int pageLeft = xiColumn * ResizeManager.PageSize.Width + ((xiColumn + 1) *
				ResizeManager.SlideLeftMargin);
			int pageBottom = pageTop + ResizeManager.PageSize.Height;
			int pageRight = pageLeft + ResizeManager.PageSize.Width;

			if (pageTop < visibleBottomEdge && pageBottom > visibleTopEdge
				&& pageLeft < visibleRightEdge && pageRight > visibleLeftEdge)
			{
				return true;
			}
			return false;
		}
		
		/// <summary>
		/// Method that obtains the most recent view if any from the next view stack and then displays the next view.
		/// </summary>
		private void DisplayNextView()
		{
			if (mNextViews.Count > 0)
			{
				// The popped entry is replayed through the same path as a menu change. The view
				// being left goes onto the opposite stack, so that Back and Forward mirror each
				// other.
				ViewChangeEventArgs nextView = mNextViews.Pop() as ViewChangeEventArgs;
				ViewChangeEventArgs currentView = new ViewChangeEventArgs(this.GetCurrentViewType(), this.GetCurrentData());
				if (nextView != null)
				{
					this.ExecuteViewChange(nextView, mPreviousViews, currentView);
				}
				//Sets NextViewStackEmpty to the result of checking if the next view stack is empty
				ApplicationStateManager.Instance.NextViewStackEmpty = mNextViews.Count == 0;
				//Sets PreviousViewStackEmpty to false, as there must be a previous view if a next view was displayed.
				ApplicationStateManager.Instance.PreviousViewStackEmpty = false;
			}
		}

		/// <summary>
		/// Method that obtains the most recent view if any from the previous view stack and then displays the previous view.
		/// </summary>
		private void DisplayPreviousView()
		{
			if (mPreviousViews.Count > 0)
			{
				ViewChangeEventArgs previousView = mPreviousViews.Pop() as ViewChangeEventArgs;
				ViewChangeEventArgs currentView = new ViewChangeEventArgs(this.GetCurrentViewType(), this.GetCurrentData());
				if (previousView != null)
				{
					this.ExecuteViewChange(previousView, mNextViews, currentView);
				}
				//Sets PreviousViewStackEmpty to the result of checking if the previous view stack is empty
				ApplicationStateManager.Instance.PreviousViewStackEmpty = mPreviousViews.Count == 0;
				//Sets NextViewStackEmpty to false, as there must be a next view if a previous view was to be displayed.
				ApplicationStateManager.Instance.NextViewStackEmpty = false;
			}
		}

		private void UIControlOnPreviousViewRequested(object sender, EventArgs e)
		{
			this.DisplayPreviousView();
		}

		private void UIControlOnNextViewRequested(object sender, EventArgs e)
		{
			this.DisplayNextView();
		}

		private void mScrollRefreshTimer_Tick(object sender, EventArgs e)
		{
			// The restore needs one full 50 ms tick with no scroll and the left button released.
			// Holding the thumb with the left button keeps the static view up even while the bar
			// is not moving.
			if (!mScrolledInLastTick && Control.MouseButtons != MouseButtons.Left)
			{
				this.pnlScrollContainer.SendToBack();
				PageControlBitmapManager.Instance.Resume();
				mScrollRefreshTimer.Enabled = false;
			}
			else
			{
				// Clearing the flag here means the restore happens on the following tick unless
				// another scroll sets the flag again.
				mScrolledInLastTick = false;
			}
		}
		#region Keep Scroll Container in line with our movements
		private void pnlContainer_Resize(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreenSizing, "Entry: DataScreen.pnlContainer_Resize()");
			if (mShowStaticBitmap == false)
			{
				// The scroll container follows the panel's size and position except while the
				// static bitmap is shown, when it must stay frozen.
				pnlScrollContainer.Size = pnlContainer.Size;
				pnlScrollContainer.Location = pnlContainer.Location;
			}
			Trace.Write(eTraceLevel.DataScreenSizing, "Exit: DataScreen.pnlContainer_Resize()");
		}

		private void pnlContainer_Move(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreenSizing, "Entry: DataScreen.pnlContainer_Move()");
			if (mShowStaticBitmap == false)
			{
				pnlScrollContainer.Size = pnlContainer.Size;
				pnlScrollContainer.Location = pnlContainer.Location;
			}
			Trace.Write(eTraceLevel.DataScreenSizing, "Exit: DataScreen.pnlContainer_Move()");
		}
		#endregion

		/// <summary>
		/// Check if the mouse is hovering in either of the 40 pixel regions that will
		/// start timed scrolling.  Start a timer if so.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void CheckForScroll(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry : DataScreen.CheckForScroll()");

			const int kAutomatedScrollRegion = 40;
			Point relMousePos = pnlContainer.PointToClient(Control.MousePosition);
			// This tests whether the pointer lies inside the visible viewport in panel
			// coordinates. Adding the panel's offset converts it to screen-area coordinates.
			bool insideArea = relMousePos.Y > -pnlContainer.Top && relMousePos.Y <
				-pnlContainer.Top + scrVertical.Bottom && relMousePos.X > -pnlContainer.Left
				&& relMousePos.X < -pnlContainer.Left + scrHorizontal.Right;

			eScrollDirection direction = eScrollDirection.Nowhere;

			if (relMousePos.X + pnlContainer.Left > 0 && relMousePos.X + pnlContainer.Left <
				kAutomatedScrollRegion)
			{
				if (insideArea)
				{
					// Speed grows toward the edge in steps of one pixel for every 3 pixels of
					// depth. Example: 10 px inside the left region gives (40 - 10) / 3 = 10 px per
					// tick. When the pointer is in a corner, the last region tested decides the
					// speed.
					mDragScrollSpeed = (kAutomatedScrollRegion - relMousePos.X - pnlContainer.Left) / 3;
					// Directions are combined as flags, but PerformScroll acts on only one of
					// them, so a diagonal corner moves along a single axis.
					direction |= eScrollDirection.Left;
				}
			}

			if (relMousePos.Y + pnlContainer.Top > 0 && relMousePos.Y + pnlContainer.Top <
				kAutomatedScrollRegion)
			{
				if (insideArea)
				{
					mDragScrollSpeed = (kAutomatedScrollRegion - relMousePos.Y - pnlContainer.Top)
						/ 3;
					direction |= eScrollDirection.Up;
				}
			}

			if (relMousePos.X + pnlContainer.Left - scrHorizontal.Right < 0 &&
				relMousePos.X + pnlContainer.Left - scrHorizontal.Right > -kAutomatedScrollRegion)
			{
				if (insideArea)
				{
					mDragScrollSpeed = (kAutomatedScrollRegion + relMousePos.X + pnlContainer.Left -
						scrHorizontal.Right) / 3;
					direction |= eScrollDirection.Right;
				}
			}

			if (relMousePos.Y + pnlContainer.Top - scrVertical.Bottom < 0 &&
				relMousePos.Y + pnlContainer.Top - scrVertical.Bottom > -kAutomatedScrollRegion)
			{
				if (insideArea)
				{
					mDragScrollSpeed = (kAutomatedScrollRegion + relMousePos.Y + pnlContainer.Top -
						scrVertical.Bottom) / 3;
					direction |= eScrollDirection.Down;
				}
			}

			// This comparison depends on eScrollDirection.Nowhere being zero and every real
			// direction flag being positive.
			if (direction > 0)
			{
				// The timer is created only once per drag. Later checks just update the direction
				// and speed it reads on each 100 ms tick.
				if (mDragScrollTimer == null)
				{
					//Create a timer that ticks on scroll interval, and scrolling direction.
					//Stop the timer when the mouse is no longer within the 40 pixel region for
					//this particular direction.
					mDragScrollTimer = new Timer();
					mDragScrollTimer.Interval = 100;
					mDragScrollTimer.Tick += new EventHandler(DragScroll);
					mDragScrollTimer.Start();
				}
				mDragScrollDirection = direction;

			}
			else
			{
				if (mDragScrollTimer != null)
				{
					mDragScrollTimer.Stop();
					this.EndDragScroll();
				}
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.CheckForScroll()");
		}

		private void EndDragScroll(object sender, EventArgs e)
		{
			this.EndDragScroll();
		}

		private void EndDragScroll()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry : DataScreen.EndDragScroll()");
			if (mDragScrollTimer != null)
			{
				//Kill the timer when the drag event ends anywhere but within a scroll region.
				mDragScrollTimer.Enabled = false;
				mDragScrollTimer.Dispose();
				mDragScrollTimer = null;
				mDragScrollSpeed = 0;
				mDragScrollDirection = eScrollDirection.Nowhere;
			}

			// These run even when no timer existed, so the end of any drag restores the live panel
			// and resumes rendering.
			this.pnlScrollContainer.SendToBack();
			PageControlBitmapManager.Instance.Resume();
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.EndDragScroll()");
		}

		private void DragScroll(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry : DataScreen.DragScroll()");
			this.pnlContainer.SuspendLayout();
			PageControlBitmapManager.Instance.Pause();
			this.pnlContainer.SendToBack();

			this.PerformScroll(mDragScrollDirection, mDragScrollSpeed);
			this.pnlContainer.ResumeLayout();
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.DragScroll()");
		}

		/// <summary>
		/// Change the control bar of the application to show what is going on.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ChangeControlBarState(object sender, EventArgs e)
		{
			uint count = PageControlBitmapManager.Instance.
				PriorityPageControlsToRender;
		}

		/// <summary>
		/// Handles a DataScreen_MouseWheel event, scrolling up or down only
		/// if no modifier is pressed. Requires an Events framework.
		/// </summary>
		/// <param name="e">Handle this, it contains the amount the wheel has scrolled and Keyboard modifiers</param>
		private void MouseWheel(MouseEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.DataScreen_MouseWheel()");

			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.Normal)
			{
				// A standard wheel notch of 120 gives 30 px. Example: a delta of -240 scrolls down
				// 60 px.
				int scrollAmount = e.Delta / 4;
				eScrollDirection scrollDirection = eScrollDirection.Up;
				//Positive scroll ament = up.
				if (scrollAmount > 0)
				{
					scrollDirection = eScrollDirection.Up;
				}
				//Negative scroll ament = down.
				else if (scrollAmount < 0)
				{
					//The amount is normalised to be displayed correctly to the user.
					scrollAmount = Math.Abs(scrollAmount);
					scrollDirection = eScrollDirection.Down;
				}
				else
				{
					scrollAmount = 0;
				}
				if (scrollAmount != 0)
				{
					PerformScroll(scrollDirection, scrollAmount);
				}
			
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.DataScreen_MouseWheel");
		}
		private void OnKeyDown(object xiSender, KeyEventArgs e)
		{
			// Keys are ignored while any owned form, such as a dialog, is open over this form.
			if (this.ParentForm.OwnedForms.Length > 0) return;
			ViewControllerManager.Instance.LastActionTime=System.DateTime.Now.ToFileTimeUtc();
			switch (e.KeyData)
			{
				case Keys.Next:
					UIControlHandler.CommitActiveControl();
					// Page Up and Page Down commit the control being edited before scrolling one
					// screen height.
					this.PerformScroll(eScrollDirection.Down, scrVertical.LargeChange);
					break;
				case Keys.Prior:
					UIControlHandler.CommitActiveControl();
					this.PerformScroll(eScrollDirection.Up, scrVertical.LargeChange);
					break;
				case Keys.Home:
					UIControlHandler.CommitActiveControl();
					// A large amount is reduced by MoveScrollBar to the bar's range, jumping to
					// the top or bottom.
					this.PerformScroll(eScrollDirection.Up, int.MaxValue);
					break;
				case Keys.End:
					UIControlHandler.CommitActiveControl();
					this.PerformScroll(eScrollDirection.Down, scrVertical.Maximum);
					break;
				case (Keys.Control | Keys.Up):
					// Ctrl with the arrow keys scrolls only in Action List Over Time. Other views
					// leave these keys to their controls.
					if (ViewControllerManager.Instance.ActiveViewController is ActionListOverTimeViewController)
					{
						UIControlHandler.CommitActiveControl();
						PerformScroll(eScrollDirection.Up, scrVertical.LargeChange);
					}
					break;
				case (Keys.Control | Keys.Down):
					if (ViewControllerManager.Instance.ActiveViewController is ActionListOverTimeViewController)
					{
						UIControlHandler.CommitActiveControl();
						PerformScroll(eScrollDirection.Down, scrVertical.LargeChange);
					}
					break;
				case (Keys.Control | Keys.Right):
					if (ViewControllerManager.Instance.ActiveViewController is ActionListOverTimeViewController)
					{
						UIControlHandler.CommitActiveControl();
						PerformScroll(eScrollDirection.Right, scrHorizontal.LargeChange);
					}
					break;
				case (Keys.Control | Keys.Left):
					if (ViewControllerManager.Instance.ActiveViewController is ActionListOverTimeViewController)
					{
						UIControlHandler.CommitActiveControl();
						PerformScroll(eScrollDirection.Left, scrHorizontal.LargeChange);
					}
					break;
				case Keys.F1:
					if (!this.Focused)
						this.OnHelpRequested(new HelpEventArgs(Control.MousePosition));
						break;
			}
		}
		/// <summary>
		/// Handles all mouse messages and determines whether the mouse is within the dimensions of the screen
		/// if so handles any mouse input outside of the applications events framework.
		/// </summary>
		/// <param name="sender">UserActivityHook global hook</param>
		/// <param name="e">Mouse Handle</param>
		public void OnMouseActivity(object sender, MouseHookEventArgs e)
		{
			//Update the last action time every time an event is processed.
			ViewControllerManager.Instance.LastActionTime=System.DateTime.Now.ToFileTimeUtc();
			// Mouse input is ignored while the view is changing and while a menu is open.
			if (!mViewChangeInProgress && ApplicationStateManager.Instance.CurrentMode != eApplicationMode.Menu)
			{
				//Only execute mouse wheel events if the mouse is inside of the useable screen area.
				if (e.Delta != 0)
				{
					Rectangle screenRectangle = this.RectangleToScreen(this.ClientRectangle);

					//Only act on mouse wheel messages when the mouse is contained within the applications
					//Screen Area
					if (screenRectangle.Contains(e.X, e.Y))
					{
						//Suppress scrolling in timeline column headings
						if (this.FindForm().OwnedForms.Length != 0)
						{
							return;
						}
						if (ViewControllerManager.Instance.ActiveViewController != null)
						{
							PageControlBase p = ViewControllerManager.Instance.ActiveViewController.ActivePage();
							if (p != null)
							{
								Control subControl = p.ActiveControl;
								// When a page is active, the wheel scrolls only if its active
								// control is a complex control that permits it. The control can
								// then keep the wheel for itself.
								if (!(subControl is TalraBexComplexControlBase))
								{
									return;
								}
								TalraBexComplexControlBase c = subControl as TalraBexComplexControlBase;
								if (c == null || c.MouseWheelPermitted == false)
								{
									return;
								}
							}
						}
						MouseWheel(e);
						return;
					}
				}
				
				//OK, we know that it's not a left/right movement. So now see if it's a roller button event.
				if (e.MiddleButtonState == eMiddleButtonState.MiddleButtonDown)
				{
					// Is that middle button down, eh?
					Rectangle screenRectangle = this.RectangleToScreen(this.ClientRectangle);
					
					if (screenRectangle.Contains(e.X, e.Y))
					{
						// A press only records the anchor point. Autoscroll begins when the
						// pointer moves with the button held, or when the button is released
						// inside the screen.
						mMiddleButtonDown = true;
						mMiddleButtonClickStart = new Point(e.X, e.Y);
						return;
					}
				}
				if (e.MiddleButtonState == eMiddleButtonState.MiddleButtonUp)
				{
					// A second release while autoscroll is running ends it. A release from normal
					// mode enters autoscroll with no direction yet.
					if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.MouseWheelScroll)
					{
						ApplicationStateManager.Instance.ChangeToNormalMode();
						this.Cursor = ApplicationStateManager.Instance.ActiveCursor;
						StopMiddleButtonScrollTimer();
					}
					else
					{
						Rectangle screenRectangle = this.RectangleToScreen(this.ClientRectangle);

						if (screenRectangle.Contains(e.X, e.Y))
						{
							ApplicationStateManager.Instance.ChangeToMouseWheelScrollMode();
							ApplicationStateManager.Instance.MouseScrollDirection =
								ApplicationStateManager.eMouseScrollDirection.Nowhere;
							this.Cursor = ApplicationStateManager.Instance.ActiveCursor;
						}
					}
					mMiddleButtonDown = false;
				}
				else
				{
					// Any left or right button press cancels autoscroll, wherever the pointer is.
					if (e.Button == MouseButtons.Left || e.Button == MouseButtons.Right)
					{
						// Stop middle button scroll if any pointer button is pressed
						if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.MouseWheelScroll)
						{
							ApplicationStateManager.Instance.ChangeToNormalMode();
							this.Cursor = ApplicationStateManager.Instance.ActiveCursor;
							StopMiddleButtonScrollTimer();
						}
					}
					else if (this.RectangleToScreen(
						this.ClientRectangle).Contains(e.X, e.Y))
					{
						// Otherwise handle MiddleButton behaviours
						if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.MouseWheelScroll)
						{
							SetMiddleButtonScrollParams(e.X, e.Y);
							StartMiddleButtonScrollTimer();
						}
						else if (mMiddleButtonDown)
						{
							ApplicationStateManager.Instance.ChangeToMouseWheelScrollMode();
							ApplicationStateManager.Instance.MouseScrollDirection =
								ApplicationStateManager.eMouseScrollDirection.Nowhere;
							SetMiddleButtonScrollParams(e.X, e.Y);
							StartMiddleButtonScrollTimer();
						}
					}
				}
			}
		}

		private void StartMiddleButtonScrollTimer()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.StartMiddleButtonScrollTimer()");
			// The timer is created only once. Later moves change just the direction and amount it
			// reads.
			if (mMiddleButtonScrollTimer == null)
			{
				//Create a timer that ticks on scroll interval.
				mMiddleButtonScrollTimer = new Timer();
				mMiddleButtonScrollTimer.Interval = 50;
				mMiddleButtonScrollTimer.Tick += new EventHandler(OnMiddleButtonScrollTimer);
				mMiddleButtonScrollTimer.Start();
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.StartMiddleButtonScrollTimer()");
		}

		private void StopMiddleButtonScrollTimer()
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.StopMiddleButtonScrollTimer()");
			if (mMiddleButtonScrollTimer != null)
			{
				mMiddleButtonScrollTimer.Stop();
				mMiddleButtonScrollTimer.Dispose();
				mMiddleButtonScrollTimer = null;

				// Stopping autoscroll also restores the live panel and resumes the rendering
				// paused by the ticks.
				this.pnlScrollContainer.SendToBack();
				PageControlBitmapManager.Instance.Resume();
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.StopMiddleButtonScrollTimer()");
		}

		#region Show Static Bitmap
		public bool ShowStaticBitmap
		{
			get
			{
				Trace.Write(eTraceLevel.DataScreenSizing, "Get the property ShowStaticBitmap");
				return mShowStaticBitmap;
			}
			set
			{
				Trace.Write(eTraceLevel.DataScreen_ShowStaticBitmap, "Set the property ShowStaticBitmap");
				if (value != mShowStaticBitmap)
				{
					if (value)
					{
						mShowStaticBitmap = true;

						pnlScrollContainer.BringToFront();
						// The scroll container is extended down by the panel's offset so that it
						// covers the whole visible area. The panel location is saved so it can be
						// restored.
						pnlScrollContainer.Height += Height - pnlContainer.Top;
						mPreviousControlPanelLocation = pnlContainer.Location;

						scrHorizontal.Enabled = false;
						scrVertical.Enabled = false;
					}
					else
					{
						// The panel is moved back to the saved location before the bars are
						// recalculated. Each difference is passed as a signed amount.
						this.PerformScroll(eScrollDirection.Down,
							pnlContainer.Top - mPreviousControlPanelLocation.Y);
						this.PerformScroll(eScrollDirection.Left,
							pnlContainer.Left - mPreviousControlPanelLocation.X);

						pnlScrollContainer.SendToBack();
						pnlScrollContainer.Location = pnlContainer.Location;
						pnlScrollContainer.Size = pnlContainer.Size;
		
						mShowStaticBitmap = false;

						SetupScrollBars();
					}
				}
			}
		}

		#endregion

		#region Middle button scroll
		private void SetMiddleButtonScrollParams(int xiXPos, int xiYPos)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.SetMiddleButtonScrollParams()");
			if (ApplicationStateManager.Instance.CurrentMode == eApplicationMode.MouseWheelScroll)
			{
				int XDiff = mMiddleButtonClickStart.X - xiXPos;
				int YDiff = mMiddleButtonClickStart.Y - xiYPos;

				if (Math.Abs(XDiff) > Math.Abs(YDiff))
				{
					if (XDiff > 0)
					{
						mMiddleButtonScrollDirection = eScrollDirection.Left;
						ApplicationStateManager.Instance.MouseScrollDirection =
							ApplicationStateManager.eMouseScrollDirection.Left;
					}
					else
					{
						mMiddleButtonScrollDirection = eScrollDirection.Right;
						ApplicationStateManager.Instance.MouseScrollDirection =
							ApplicationStateManager.eMouseScrollDirection.Right;
					}
					// Speed is a quarter of the distance from the anchor on the dominant axis.
					// Example: 80 px to the right scrolls right 20 px per 50 ms tick. When both
					// distances are equal, the vertical branch wins.
					mMiddleButtonScrollAmount = Math.Abs(XDiff / 4);
				}
				else
				{
					if (YDiff > 0)
					{
						mMiddleButtonScrollDirection = eScrollDirection.Up;
						ApplicationStateManager.Instance.MouseScrollDirection =
							ApplicationStateManager.eMouseScrollDirection.Up;
					}
					else
					{
						mMiddleButtonScrollDirection = eScrollDirection.Down;
						ApplicationStateManager.Instance.MouseScrollDirection =
							ApplicationStateManager.eMouseScrollDirection.Down;
					}
					mMiddleButtonScrollAmount = Math.Abs(YDiff / 4);
				}

				this.Cursor = ApplicationStateManager.Instance.ActiveCursor;
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.SetMiddleButtonScrollParams");
		}

		private void OnMiddleButtonScrollTimer(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry : DataScreen.OnMiddleButtonScrollTimer()");
			this.pnlContainer.SuspendLayout();
			PageControlBitmapManager.Instance.Pause();
			this.pnlContainer.SendToBack();
			this.PerformScroll(mMiddleButtonScrollDirection,
				mMiddleButtonScrollAmount);
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.OnMiddleButtonScrollTimer()");
		}
		#endregion

		#region Common scrolling functionality
		/// <summary>
		/// Perform scrolling in specified direction, by specified number of pixels.
		/// </summary>
		/// <param name="xiScrollDirection">The Direction we want to scroll in</param>
		/// <param name="xiScrollAmount">The scrolling Amount in pixels</param>
		private void PerformScroll(eScrollDirection xiScrollDirection, int xiScrollAmount)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.PerformScroll()");

			// Only one axis is scrolled per call, checked in the order Down, Left, Right, Up. Up
			// and Left are skipped once the panel is already at its top or left edge.
			if ((xiScrollDirection & eScrollDirection.Down) != 0)
			{
				MoveScrollBar(scrVertical, scrVertical.Value + xiScrollAmount);
			}
			// Make sure we only scroll left when we can
			else if ((xiScrollDirection & eScrollDirection.Left) != 0 && pnlContainer.Left < 0)
			{
				MoveScrollBar(scrHorizontal, scrHorizontal.Value - xiScrollAmount);
			}
			else if ((xiScrollDirection & eScrollDirection.Right) != 0)
			{
				MoveScrollBar(scrHorizontal, scrHorizontal.Value + xiScrollAmount);
			}
			// Make sure we only scroll up when we can
			else if ((xiScrollDirection & eScrollDirection.Up) != 0 && pnlContainer.Top < 0)
			{
				MoveScrollBar(scrVertical, scrVertical.Value - xiScrollAmount);
			}

			// Stored control assignments are bound for every page that is now visible, because
			// pages created off screen skip that step in DisplayView.
			if (ActiveView != null && ActiveView.Pages != null)
			{
				foreach (PageControlBase page in ActiveView.Pages)
				{
					if (page != null && PageIsVisible(page))
					{
						page.BindStoredControlItemAssignments();
					}
				}
			}
			
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.PerformScroll()");
		}
		#endregion

		#region AutoPagination events
		private void OnPaginationStarted(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.OnPaginationStarted()");
			if (!this.DesignMode)
			{
				// The global hook is stopped while pagination runs and restarted when it finishes,
				// so user input cannot act on pages being rebuilt.
				mHook.Stop(true, true, true);
			}
			Trace.Write(eTraceLevel.DataScreen, "Exit : DataScreen.OnPaginationStarted()");
		}

		private void OnPaginationFinished(object sender, PagePaginationCompletedEventArgs e)
		{
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.OnPaginationFinished()");
			if (!this.DesignMode)
			{
				mHook.Start();
			}
			Trace.Write(eTraceLevel.DataScreen, "Entry: DataScreen.OnPaginationFinished()");
		}
		#endregion

		public delegate void ActiveViewChangedHandler(object sender, EventArgs e);

		public delegate void SlideSizeChangedHandler(object sender, SlideSizeChangedEventArgs e);
	}
}
