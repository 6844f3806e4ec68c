/*
 * Hosts an ActionListOverTimeGrid on a page and turns the grid's requests and the page's period
 * buttons into control-state changes. The constructor builds the grid from the given start date,
 * then subscribes every grid event through a WeakALOTPageControlContainer, which forwards each
 * call to the page. Moving the period, jumping to a date or dragging the header splitter does not
 * edit the ActionListOverTimeControlState directly. Each one builds a map from PropertyInfo to new
 * value and raises it through FireOnControlStateChanged. The date jump also raises
 * FireOnMoveFocusToNewPage with the week that holds the date.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using System.Drawing;
using System.Collections.Specialized;
using System.Collections;

using TalraBex.Common;
using TalraBex.Common.Exceptions;
using TalraBex.DataModel;
using TalraBex.DataModel.UIState;
using TalraBex.ConfigLibrary;
using TalraBex.Utils.Trace;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.PeriodPanel;
using TalraBex.PageControlLib.PageEventArgs;



namespace TalraBex.PageControlLib
{
	public class ActionListOverTimePageControl : PageControlBase
	{
		#region Enumerations
		#endregion

		#region Class-wide Variables

		/// <summary>
		/// The page's main content control: created in the constructor, docked into pnlContents by
		/// CreatePanelControls, and set to null by Dispose.
		/// </summary>
		[PrintAttribute(true, BorderWidth = 1)]
		[PageControlTag(eControlType.ActionListOverTime)]
		private ActionListOverTimeGrid usrGrid;

		/// <summary>
		/// Stays null until the first SetPageLabel call creates it; OnProjectFontChangedHandler
		/// relies on that null check.
		/// </summary>
		protected ChangePeriodPanel mButtonPanel;
		protected System.ComponentModel.Container components;
		/// <summary>
		/// The page keeps this container in a field; the grid's event subscriptions point at the
		/// container rather than at the page.
		/// </summary>
		private WeakALOTPageControlContainer mWeakContainer;
		/// <summary>
		/// Passed to the grid at construction and pushed to it again by the TimescaleStartDate
		/// setter.
		/// </summary>
		private DateTime mTimescaleStartDate;

		#endregion 

		#region Construction and Finalization

        public ActionListOverTimePageControl(DateTime xiStartDate, IViewState xiView, bool xiFirstPageInRow)
            :base(xiView)
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::Constructor");
			mTimescaleStartDate = xiStartDate;

			usrGrid = new ActionListOverTimeGrid(mTimescaleStartDate, new TalraBexComplexControlBase.FormatDialogueDisplay(PageControlBase.ShowFormatDialogue));

			// The grid must already exist here, because RegisterEventHandlers subscribes to its
			// events.
			RegisterEventHandlers();
			usrGrid.InFirstColumn = xiFirstPageInRow;

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::Constructor");
		}

		#endregion 

		#region Methods

		protected void RegisterEventHandlers()
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::RegisterEventHandlers");
			usrGrid.AllowDrop = true;

			// The container reaches the page through its Target, which its focus-date handler
			// treats as possibly null.
			mWeakContainer = new WeakALOTPageControlContainer(this);

			usrGrid.OnControlChanged += new TalraBexComplexControlBase.ControlChangedEventHandler(mWeakContainer.ChangeEventHandler);
			usrGrid.OnControlComplexEvent += new TalraBexComplexControlBase.ControlComplexEventHandler(mWeakContainer.ComplexEventHandler);
			usrGrid.OnControlItemCreated += new TalraBexComplexControlBase.ControlItemCreatedEventHandler(mWeakContainer.CreateEventHandler);
			usrGrid.OnControlDestroyed += new TalraBexComplexControlBase.ControlDestroyedEventHandler(mWeakContainer.DestroyEventHandler);
			usrGrid.OnControlBatchStart += new TalraBexComplexControlBase.ControlBatchStartEventHandler(mWeakContainer.BatchStartEventHandler);
			usrGrid.OnControlBatchEnd += new TalraBexComplexControlBase.ControlBatchEndEventHandler(mWeakContainer.BatchEndEventHandler);
			usrGrid.OnControlStateChanged += new TalraBexComplexControlBase.ControlStateChangedEventHandler(mWeakContainer.StateChangedEventHandler);
			usrGrid.OnViewChangeRequested += new TalraBexComplexControlBase.ViewChangeRequested(mWeakContainer.ViewChangeRequestedHandler);

			// This event is declared on ActionListOverTimeGrid itself, so it goes to the derived
			// container's own forwarding method.
			usrGrid.ALOTFocusOnDateRequested += new ActionListOverTimeGrid.ALOTFocusOnDateRequestedHandler(mWeakContainer.ALOTFocusOnDateRequestedHandler);

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::RegisterEventHandlers");
		}

		protected class WeakALOTPageControlContainer : WeakPageControlContainer
		{
			public WeakALOTPageControlContainer (ActionListOverTimePageControl xiControl) : base(xiControl)
			{
			}
			public void ALOTFocusOnDateRequestedHandler(object sender, ALOTFocusOnDateEventArgs e)
			{
				ActionListOverTimePageControl target = Target as ActionListOverTimePageControl;
				if (target != null)
					target.ALOTFocusOnDateRequestedHandler(sender, e);
				else
				{
					// If lost target, then ensure nothing remains to further use WeakEventManager
					ActionListOverTimeGrid snSender = sender as ActionListOverTimeGrid;
					// Removing a newly built delegate works because delegate equality compares
					// target and method, so the grid stops calling a container whose page is gone.
					if (snSender != null)
						snSender.ALOTFocusOnDateRequested -= new ActionListOverTimeGrid.ALOTFocusOnDateRequestedHandler(this.ALOTFocusOnDateRequestedHandler);
				}
			}
		}

		protected override ControlLib.Header.PageHeader usrHeader
		{
			get
			{
				// Each read asks GetPageHeaderControl for the header, using the current header
				// control state; ComplexControls reads this property too.
				return ControlLib.Header.PageHeader.GetPageHeaderControl(eViewType.ActionListOverTime, mViewState.GetControlState(eControlType.Header), new TalraBexComplexControlBase.FormatDialogueDisplay(PageControlBase.ShowFormatDialogue));
			}
		}
		public override void BindControlItemAssignments(FilterableCollection xiItems)
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::BindControlItemAssignments");
			// Rebinding is skipped when the items match the bound data, unless RebindIfDataEqual
			// forces it; the flag is cleared after that one forced rebind.
			if (RebindIfDataEqual || (DataItemsUnchanged(xiItems) == false))
			{
				base.BindControlItemAssignments(xiItems);
				this.RebindIfDataEqual = false;
			}

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::BindControlItemAssignments");
		}
		public override void RefreshControlFromExistingData(eControlType xiType)
		{
			base.RefreshControlFromExistingData(xiType);

			// Only a refresh for the ActionListOverTime type reaches the grid; the base call
			// handles every type.
			if (xiType == eControlType.ActionListOverTime)
			{
				usrGrid.RefreshUIFromExistingData();
			}
		}
		
		/// <summary>
		/// Overridden with an empty body, so no base behaviour runs for this page.
		/// </summary>
		public override void SetPageLabelButtonStatus()
		{
		}
		public override void SetPageLabel(string xiTitleFormat, string xiTitle, string xiSortBy, int xiTotalPages, string xiPageNumber)
		{
			base.SetPageLabel(xiTitleFormat, xiTitle, xiSortBy, xiTotalPages, xiPageNumber);

			// The first call creates the period panel at the label's height and wires its clicks
			// to ViewPeriodChanged. Later calls only refresh the tooltips on any ChangePeriodPanel
			// already in the label.
			if (mButtonPanel == null)
			{
				mButtonPanel = new ChangePeriodPanel(eViewType.ActionListOverTime);
				mButtonPanel.Height = usrPageLabel.Height;
				mButtonPanel.UpdateToolTips(eTimelineViewPeriodTimeChange.Now);
				mButtonPanel.OnChangeViewPeriod += new ChangePeriodPanel.ChangeViewPeriod(ViewPeriodChanged);
				usrPageLabel.AddControl(mButtonPanel);
			}
			else
			{
				this.mViewState.GetControlState(eControlType.ActionListOverTime);

				foreach (Control aCtrl in usrPageLabel.PanelControls)
				{
					if (aCtrl is ChangePeriodPanel)
					{
						ChangePeriodPanel inlineControl = aCtrl as ChangePeriodPanel;
						inlineControl.UpdateToolTips(eTimelineViewPeriodTimeChange.Now);
					}
				}

			}
			// Runs in both branches, after the panel has been added or updated.
			usrPageLabel.SetupTitleBar();
		}

		protected override void CreatePanelControls()
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::CreatePanelControls");
			base.CreatePanelControls();

			// Layout is suspended while dock, name and size are set and the grid is added, then
			// resumed once.
			usrGrid.SuspendLayout();

			
			usrGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			usrGrid.Name = "usrGrid";
			usrGrid.Size = this.pnlContents.Size;

			this.pnlContents.Controls.Add(this.usrGrid);
			
			this.usrGrid.ResumeLayout();

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::CreatePanelControls");
		}
		protected void ViewPeriodChanged(Object sender, ViewPeriodChangeEventArgs e)
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::ViewPeriodChanged");
			// If the view's control state is not an ActionListOverTimeControlState, nothing is
			// raised.
			ActionListOverTimeControlState ctrl = this.mViewState.GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;

			if (ctrl != null)
			{
				Hashtable controlStateChanges = new Hashtable();;

				PropertyInfo info;
				PropertyInfo info2;

				// Forward and back shift both ends by seven days, so the span is kept: start 3 Mar
				// and end 30 Mar become 10 Mar and 6 Apr. Any value not listed leaves the map
				// empty, and that empty change is still raised.
				switch (e.ViewPeriodChange)
				{
					case eViewPeriodChange.MoveForwardPeriod:
						info = typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.PROPERTY_TimescaleEndDate);
						info2 = typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.PROPERTY_TimescaleStartDate);

						controlStateChanges.Add(info2, ctrl.TimescaleStartDate.AddDays(7));
						controlStateChanges.Add(info, ctrl.TimescaleEndDate.AddDays(7));

						break;
					case eViewPeriodChange.MoveBackPeriod:
						info = typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.PROPERTY_TimescaleEndDate);
						info2 = typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.PROPERTY_TimescaleStartDate);

						controlStateChanges.Add(info2, ctrl.TimescaleStartDate.AddDays(-7));
						controlStateChanges.Add(info, ctrl.TimescaleEndDate.AddDays(-7));

						break;
					case eViewPeriodChange.ShowDefaultTimePeriod:
					case eViewPeriodChange.ShowCurrentTimePeriod:
					case eViewPeriodChange.ShowStartOfSchedule:
					case eViewPeriodChange.ShowEndOfSchedule:
						// The default, current, start-of-schedule and end-of-schedule links are
						// rejected with an exception rather than ignored.
						throw new InvalidParameterException(eExceptionSeverity.Medium, "ActionListOverTime page does not support this link."); 
				}

				ControlStateChangedEventArgs args = new ControlStateChangedEventArgs(ctrl, controlStateChanges);

				FireOnControlStateChanged(this, args);
			}
			Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::ViewPeriodChanged");
		}

		protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::HeaderSplitterMovedInternal");
			base.HeaderSplitterMovedInternal(xiHeaderHeightRatio);

            System.Collections.Specialized.ListDictionary dictControlChanges = new System.Collections.Specialized.ListDictionary();

			System.Reflection.PropertyInfo info = usrGrid.ControlState.GetType().GetProperty(ActionListOverTimeControlState.PROPERTY_RatioSplit);

            // The grid stores the complement of the header ratio: a header ratio of 0.25 is stored
            // as a RatioSplit of 0.75.
            dictControlChanges.Add(info, 1f - xiHeaderHeightRatio);

			FireOnControlStateChanged(this, new ControlStateChangedEventArgs(usrGrid.ControlState, dictControlChanges));

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::HeaderSplitterMovedInternal");
		}

		protected override void SetResizeProperties()
		{		
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::SetResizeProperties");
			base.SetResizeProperties();

			

			// Anchored on all four sides, together with the DockStyle.Fill set in
			// CreatePanelControls.
			this.usrGrid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::SetResizeProperties");
		}

		
		protected override void Dispose( bool disposing )
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::Dispose");
            // Only a disposing call releases the components and the grid. Setting the grid to null
            // makes the TimescaleStartDate setter skip it afterwards.
            if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}

				
				if (this.usrGrid != null)
				{
					this.usrGrid.Dispose();
					this.usrGrid = null;
				}

				
			}
			base.Dispose( disposing );

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::Dispose");
		}

		protected void InitializeComponent()
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::InitializeComponent");

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::InitializeComponent");
		}

		protected override void OnSizeChanged(EventArgs e)
		{
            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::OnSizeChanged");
			base.OnSizeChanged (e);

            Trace.Write(eTraceLevel.Function_and_Class, "ActionListOverTimePageControl::OnSizeChanged");
		}

		/// <summary>
		/// Works out a new visible window (N = NUMBER_COLUMN_DAYS) inside the grid's current start
		/// and end dates, aligned to the row's first weekday. If the current range is shorter than
		/// N days, the current start and end are sent back unchanged.
		/// </summary>
		public void ALOTFocusOnDateRequestedHandler(object sender, ALOTFocusOnDateEventArgs e)
		{
			Hashtable dictionary = new Hashtable();
			DateTime newStart = ((ActionListOverTimeControlState)usrGrid.ControlState).TimescaleStartDate, newEnd = ((ActionListOverTimeControlState)usrGrid.ControlState).TimescaleEndDate;
			DateTime cFrom = DateTime.Today;
			
			if (newStart.AddDays(ActionListOverTimeGrid.NUMBER_COLUMN_DAYS) <= newEnd)
			{
				// A date before today starts the window. A date N or more days after today puts
				// the window's end six days after that date. Anything in between starts the window
				// today. Each case makes the window N days long, ends included.
				if (e.DateToFocus < cFrom)
				{
					newStart = e.DateToFocus;
					newEnd = newStart.AddDays((ActionListOverTimeGrid.NUMBER_COLUMN_DAYS-1));
				}
				else if ((cFrom.AddDays(ActionListOverTimeGrid.NUMBER_COLUMN_DAYS)) <= e.DateToFocus)
				{
					newStart   = e.DateToFocus.AddDays(6).AddDays(-(ActionListOverTimeGrid.NUMBER_COLUMN_DAYS-1));
					newEnd     = e.DateToFocus.AddDays(6);
				}
				else
				{
					newStart = cFrom;
					newEnd   = cFrom.AddDays(ActionListOverTimeGrid.NUMBER_COLUMN_DAYS-1);
				}

				// Only one side is clamped. The window is slid back inside the current range and
				// keeps its N-day length.
				if (newStart < ((ActionListOverTimeControlState)usrGrid.ControlState).TimescaleStartDate)
				{
					newStart = ((ActionListOverTimeControlState)usrGrid.ControlState).TimescaleStartDate;
					newEnd = newStart.AddDays((ActionListOverTimeGrid.NUMBER_COLUMN_DAYS-1));
				}
				else if (newEnd > ((ActionListOverTimeControlState)usrGrid.ControlState).TimescaleEndDate)
				{
					newEnd   = ((ActionListOverTimeControlState)usrGrid.ControlState).TimescaleEndDate;
					newStart = newEnd.AddDays(-(ActionListOverTimeGrid.NUMBER_COLUMN_DAYS-1));
				}

				ActionListOverTimeControlState actViewState = mViewState.GetControlState(eControlType.ActionListOverTime) as ActionListOverTimeControlState;
				
				DayOfWeek rowStartDay = DayOfWeek.Monday;
				
				// Rows begin on Monday, or on Sunday when the weekend starts on Friday.
				if (actViewState.WeekendStartDay == DayOfWeek.Friday)
					rowStartDay = DayOfWeek.Sunday;

				if (newStart.DayOfWeek != rowStartDay)
				{
					// Days to step back to the row start. A Wednesday (3) with a Monday start (1)
					// steps back 2. A Sunday (0) gives -1, which wraps to 6, so the window moves
					// back to the previous Monday.
					int spacing   = (int)newStart.DayOfWeek - (int)rowStartDay;

					if (spacing < 0) spacing += 7;

					newStart = newStart.AddDays(-spacing);			
					newEnd   = newEnd.AddDays(-spacing);
				}
			}
			// The rolling timescale type and both dates are always raised, even when the dates are
			// unchanged.
			dictionary.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.PROPERTY_PeriodTimeRange), eTimeScaleType.eTimeScaleRolling);
			dictionary.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.PROPERTY_TimescaleStartDate), newStart);
			dictionary.Add(typeof(ActionListOverTimeControlState).GetProperty(ActionListOverTimeControlState.PROPERTY_TimescaleEndDate), newEnd);
			FireOnControlStateChanged(this, new ControlStateChangedEventArgs(usrGrid.ControlState, dictionary));

			// The page to focus is the number of whole weeks from the aligned start to the date: a
			// date 16 days after the start gives page 2.
			int pageToFocusOn = e.DateToFocus.Subtract(newStart).Days / 7;
			FireOnMoveFocusToNewPage(this, new MoveFocusFromPageArgs(pageToFocusOn, 0, Rectangle.Empty));
		}

		public override IProjectDataObjectBaseRO GetPasteContextItem()
		{
			// When the base has no item and focus is inside the grid, the grid's active row is
			// used instead.
			IProjectDataObjectBaseRO ret = base.GetPasteContextItem();

			if (ret == null && this.usrGrid.ContainsFocus)
				return this.usrGrid.GetActiveRowDataItem();
			else
				return ret;

		}

		#endregion

		#region Properties

		public DateTime TimescaleStartDate
		{
			get { return mTimescaleStartDate; }
			// Also pushed to the grid while it exists; after Dispose only the field changes.
			set 
			{ 
				mTimescaleStartDate = value;

				if (usrGrid != null)
					usrGrid.TimescaleStartDate = value;
			}
		}
		#endregion

		public override TalraBexComplexControlBase[] ComplexControls()
		{
			// The header comes from the usrHeader getter, then the grid follows it in the array.
			return new TalraBexComplexControlBase[] { this.usrHeader, this.usrGrid };
		}

		protected override void OnProjectFontChangedHandler(Object sender, System.EventArgs e)
		{
			// Font changes are ignored until the period panel exists, so before the first
			// SetPageLabel even the base handler does not run.
			if (this.IsDisposed == false && mButtonPanel != null)
			{
				base.OnProjectFontChangedHandler(sender, e);

				if (mButtonPanel.IsDisposed == false)
				{
					// Recolours the period panel to the grid-title colour, unless the panel has
					// already been disposed.
					mButtonPanel.BackColor = CustomSettings.Colours.GridTitle;
				}
			}
		}
	}
}
