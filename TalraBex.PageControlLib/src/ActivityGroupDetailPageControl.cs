/*
 * Hosts an activity group's detail page: a header, a splitter, a timeline and a grid stacked in
 * the content panel, plus a page label with activity group navigation and status controls. The
 * constructor builds the child controls and routes their controller events through a nested
 * container that forwards each one to this page while it is still its target. User actions such as
 * moving the splitter, resizing header items or editing status are not applied directly; they are
 * turned into property-change maps keyed by PropertyInfo and raised as control-state or
 * control-changed events. SetupControls re-reads the view state after data changes, and header
 * bullet refreshes wait until the page sits inside a form.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Specialized;

using TalraBex.DataModel.UIState;
using TalraBex.ControlLib;
using TalraBex.ControlLib.Events;
using TalraBex.DataModel.Objects.ReadOnly;
using TalraBex.ControlLib.Header;
using TalraBex.ControlLib.Grid;
using TalraBex.ControlLib.Timeline;
using TalraBex.DataModel;
using TalraBex.Language;
using TalraBex.DataModel.Objects;
using TalraBex.DataModel.Collections.ReadOnly;
using TalraBex.DataModel.Comparers;
using TalraBex.Dialogues.TimelineAction;
using TalraBex.ConfigLibrary;

using TalraBex.Utils.Trace;
using TalraBex.Utils;
using TalraBex.Common;
using TalraBex.ResizeLib;
using ILOG.Views.Gantt.Windows.Forms;

namespace TalraBex.PageControlLib
{
	/// <summary>
	/// Page control for one activity group; the activity group in view comes from the view state of
	/// the timeline control type, not from a constructor argument.
	/// </summary>
	public class ActivityGroupDetailPageControl : PageControlBase
	{
		#region Protected Page Controls

		/// <summary>
		/// Detail header docked at the top of the content panel, above the splitter and timeline;
		/// it is hidden on pages after the first.
		/// </summary>
		[Print(true, BorderWidth=1)]
		[PageControlTag(eControlType.eActivityGroupDetailTimeline)]
		protected TalraBex.ControlLib.Header.ActivityGroupDetailHeader usrDetailHeader;
		
		/// <summary>
		/// Grid that fills the space left below the timeline; it is the only one of these children
		/// kept visible on continuation pages.
		/// </summary>
		[PageControlTag(eControlType.eActivityGroupDetailTimeline), Print(true, BorderWidth=1)]
		protected ActivityGroupDetailGrid usrActivityGroupDetail;

		/// <summary>
		/// Timeline between the detail header splitter and the grid; its height comes from its
		/// control state's HeightRatio, or 35% of the slide if there is no state.
		/// </summary>
		[Print(true, BorderWidth=1)]
        [PageControlTag(eControlType.eActivityGroupDetailTimeline)]
		protected ActivityGroupDetailTimeline usrTimeline;

		/// <summary>
		/// Three-pixel bar under the detail header; dragging it resizes the header and timeline
		/// through control-state events, and PrintPage paints its band by hand.
		/// </summary>
		protected Splitter splDetailHeader;


		#endregion

		/// <summary>
		/// Receives every controller event of the child controls and passes it on to this page; it
		/// must exist before any Register*EventHandlers call, because they subscribe its methods.
		/// </summary>
		private WeakActivityGroupDetailControlContainer mWeakContainer;
		/// <summary>
		/// Set while splDetailHeader_SplitterMoved raises its state changes, so a splitter move
		/// caused by those changes is ignored instead of raising them again.
		/// </summary>
		private bool mMovingTimeline;
		/// <summary>
		/// Set when the detail header asks for a bullet refresh before it belongs to a form;
		/// OnParentChanged or BindControlItemAssignments do the refresh later and clear it.
		/// </summary>
		private bool mHeaderRefreshRequired;
		
		/// <summary>
		/// Builds the children and then wires events; the wiring order needs mWeakContainer and
		/// usrPageLabel to exist first.
		/// </summary>
		public ActivityGroupDetailPageControl(ViewState xiViewState) : base(xiViewState)
		{			
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(182));
			// The false argument goes to the grid's constructor unchanged; each child gets the
			// shared format dialogue callback so format requests open the same dialogue.
			usrActivityGroupDetail = new ActivityGroupDetailGrid(new TalraBex.ControlLib.TalraBexComplexControlBase.FormatDialogueDisplay(PageControlBase.ShowFormatDialogue),false);
			// The timeline also gets AssignEventDialogueShow, which it calls when the user must
			// pick an activity group for a new item.
			usrTimeline = new ActivityGroupDetailTimeline(new TimelineInputHelper.AssignEvent(AssignEventDialogueShow), new TalraBex.ControlLib.TalraBexComplexControlBase.FormatDialogueDisplay(PageControlBase.ShowFormatDialogue));

			usrDetailHeader = new TalraBex.ControlLib.Header.ActivityGroupDetailHeader(new TalraBex.ControlLib.TalraBexComplexControlBase.FormatDialogueDisplay(PageControlBase.ShowFormatDialogue));
			usrDetailHeader.SearchEnabled = true;
			// Header refresh requests are handled directly rather than through the container,
			// because they may need to be deferred (see usrDetailHeader_HeaderRefreshRequired).
			usrDetailHeader.HeaderRefreshRequired += new EventHandler(usrDetailHeader_HeaderRefreshRequired);
			
			splDetailHeader = new Splitter();
			
			// Created before the Register* calls below, which subscribe its handler methods to the
			// children's events.
			mWeakContainer = new WeakActivityGroupDetailControlContainer(this);

            // Grid drag-enter is re-raised to listeners as ChildDragEnter.
            usrActivityGroupDetail.DragEnter += new DragEventHandler(usrActivityGroupDetail_DragEnter);

            // The base constructor may already have made a page label; one of the activity group
            // type is made only when none exists, because RegisterPageLabelEventHandlers needs
            // that type.
            if (usrPageLabel == null)
            {
                usrPageLabel = new ActivityGroupDetailsPageLabel();
            }

            RegisterPageLabelEventHandlers();
			RegisterActivityGroupDetailEventHandlers();
			RegisterTimelineEventHandlers();
			RegisterDetailHeaderEventHandlers();
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(183));
		}

		/// <summary>
		/// Fetched anew from GetPageHeaderControl on each access, using the header control state
		/// held in the view state and the shared format dialogue callback.
		/// </summary>
		protected override PageHeader usrHeader
		{
			get
			{
				return PageHeader.GetPageHeaderControl(
					eViewType.eActivityGroupDetailPage,
					mViewState.GetControlState(eControlType.eHeader),
                    ShowFormatDialogue);
			}
		}

        /// <summary>
        /// Prints the base page, then paints the splitter band by hand, scaled to the printed area.
        /// The slide is scaled uniformly by the smaller of the width and height ratios and centred
        /// on the other axis. Example: a 800x600 clip and a 400x400 slide give ratios 2 and 1.5, so
        /// the scale is 1.5 and the extra X offset is ceil((800 - 600) / 2) = 100.
        /// </summary>
        public override System.Drawing.Rectangle PrintPage(System.Drawing.Graphics xiGraphics)
        {
            Rectangle lvRect = base.PrintPage(xiGraphics);

            // Nothing extra is painted when the splitter is hidden, as it is on pages after the
            // first.
            if (this.splDetailHeader.Visible)
            {
                RectangleF VisibleBounds = xiGraphics.VisibleClipBounds;

                float lvWidthRatio = VisibleBounds.Width / (float)this.pnlSlide.Width;
                float lvHeightRatio = VisibleBounds.Height / (float)this.pnlSlide.Height;
                int lvExtraYOffset = 0;
                int lvExtraXOffset=0;

                float lvMinimumRatio = 0;
                if (lvWidthRatio < lvHeightRatio)
                {
                    lvMinimumRatio = lvWidthRatio;
                    // The width ratio is the smaller one, so the scaled slide is narrower in
                    // height than the clip; half of the spare height is added as a top margin.
                    lvExtraYOffset = (int) Math.Ceiling((VisibleBounds.Height - ((float)this.pnlSlide.Height * lvMinimumRatio)) / 2);
                }
                else
                {
                    lvMinimumRatio = lvHeightRatio;
                    // The height ratio is the smaller one (or the two are equal, giving a zero
                    // offset); half of the spare width is added as a left margin.
                    lvExtraXOffset = (int) Math.Ceiling((VisibleBounds.Width - ((float)this.pnlSlide.Width * lvMinimumRatio)) / 2);
                }

                // Offset works on these local Point copies, so the +1 shifts do not move the
                // controls themselves.
                Point DetailHeaderLocation = LocationOfControlInSlide(this.splDetailHeader);
                DetailHeaderLocation.Offset(1, 1);
                Point TimelineLocation = LocationOfControlInSlide(this.usrTimeline);
                TimelineLocation.Offset(1, 1);

                // The painted band runs from the splitter (shifted down 2 more units) to the top
                // of the timeline, so it covers the splitter and any gap down to the timeline, all
                // scaled and shifted by the margin.
                Rectangle HeaderRect = new Rectangle((int)(DetailHeaderLocation.X * lvMinimumRatio) + lvExtraXOffset,
                                              (int)((DetailHeaderLocation.Y + 2) * lvMinimumRatio) + lvExtraYOffset,
                                                  (int)(this.splDetailHeader.Width * lvMinimumRatio),
                                                  (int)((TimelineLocation.Y - DetailHeaderLocation.Y) * lvMinimumRatio));
                xiGraphics.FillRectangle(new SolidBrush(this.splDetailHeader.BackColor), HeaderRect);
            }

            return lvRect;
        }      

		/// <summary>
		/// Once the page has a parent, sets up the timeline's contact combo box and the page label
		/// status, and performs any header bullet refresh that was put off earlier.
		/// </summary>
		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged (e);

			//we are doing a run through of our tabs so that the contact word can be
			//shown in its translated form when we start up
			if(usrTimeline != null && Parent != null)
			{
				usrTimeline.SetUpContactComboBox();
				// The refresh is done only when the page is now inside a form; otherwise the flag
				// stays set for a later try.
				if (mHeaderRefreshRequired && this.FindForm() != null && usrDetailHeader != null)
				{
					mHeaderRefreshRequired = false;
					usrDetailHeader.RefreshHeaderBulletsFromCache();
				}
				if( usrPageLabel != null )
				{
					((ActivityGroupDetailsPageLabel)usrPageLabel).RefreshStatusControl();
				}
			}
		}

		/// <summary>
		/// Shows the AssignEvent dialogue modally, owned by the given sheet, and returns the chosen
		/// activity group on OK; on any other result it returns null.
		/// </summary>
		private IActivityGroupRO AssignEventDialogueShow( IActivityGroupCollectionRO xiActivityGroups, eDataModelItemType xiTypeToAdd,ScheduleSheet xiSheet,IActivityGroupRO xiDefault )
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(184));
			AssignEvent lvDialogue = new AssignEvent();
			IActivityGroupRO lvSelectedActivityGroup = null;
			lvDialogue.InitialiseDialogue(xiActivityGroups, xiTypeToAdd,xiDefault);
			if( lvDialogue.ShowDialog(xiSheet) == DialogResult.OK)
			{
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(185));
				return lvDialogue.SelectedActivityGroup;
			}

			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(185));
			return lvSelectedActivityGroup;
		}
        #region Controller Event Handler Setup

		#region Timeline
		/// <summary>
		/// Turns on drop for the timeline and subscribes the container to its seven controller
		/// events, so changes made in the timeline reach this page's handlers.
		/// </summary>
		protected void RegisterTimelineEventHandlers()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(186));
			usrTimeline.AllowDrop = true;
			usrTimeline.OnControlChanged           += new TalraBexComplexControlBase.ControlChangedEventHandler        (mWeakContainer.ChangeEventHandler);
			usrTimeline.OnControlComplexEvent      += new TalraBexComplexControlBase.ControlComplexEventHandler        (mWeakContainer.ComplexEventHandler);
			usrTimeline.OnControlItemCreated       += new TalraBexComplexControlBase.ControlItemCreatedEventHandler    (mWeakContainer.CreateEventHandler);		
			usrTimeline.OnControlDestroyed         += new TalraBexComplexControlBase.ControlDestroyedEventHandler      (mWeakContainer.DestroyEventHandler);		
			usrTimeline.OnControlBatchStart        += new TalraBexComplexControlBase.ControlBatchStartEventHandler     (mWeakContainer.BatchStartEventHandler);
			usrTimeline.OnControlBatchEnd          += new TalraBexComplexControlBase.ControlBatchEndEventHandler       (mWeakContainer.BatchEndEventHandler);
			usrTimeline.OnControlStateChanged      += new TalraBexComplexControlBase.ControlStateChangedEventHandler   (mWeakContainer.StateChangedEventHandler);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(187));
        }
		#endregion

		#region PageLabel
		/// <summary>
		/// Hooks the status, performance, completion and navigation events of the page label; if
		/// the label is not an ActivityGroupDetailsPageLabel nothing is subscribed.
		/// </summary>
		protected void RegisterPageLabelEventHandlers()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(188));
			ActivityGroupDetailsPageLabel lvPageLabel = usrPageLabel as ActivityGroupDetailsPageLabel;
            if (lvPageLabel != null)
            {
                lvPageLabel.OnAGCompletionChanged += new TalraBex.ControlLib.AGD.AGStatusControl.CompletionChanged(this.OnAGCompletionChanged);
                lvPageLabel.OnAGPerformanceChanged += new TalraBex.ControlLib.AGD.AGStatusControl.PerformanceChanged(this.OnAGPerformanceChanged);
                lvPageLabel.OnAGStatusChanged += new TalraBex.ControlLib.AGD.AGStatusControl.StatusChanged(this.OnAGStatusChanged);
                lvPageLabel.OnAGRequested += new ActivityGroupDetailsPageLabel.AGRequested(OnAGRequested);
                lvPageLabel.OnForwardAGRequested += new EventHandler(ForwardAGRequested);
                lvPageLabel.OnBackAGRequested += new EventHandler(BackAGRequested);
            }
		}
		#endregion

		#region Activity Group Detail
		/// <summary>
		/// Same seven controller events as the timeline, plus the grid's UDSO save, apply and
		/// import requests, focus movement and scroll-into-view requests.
		/// </summary>
		protected void RegisterActivityGroupDetailEventHandlers()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(189));
			usrActivityGroupDetail.OnControlChanged           += new TalraBexComplexControlBase.ControlChangedEventHandler        (mWeakContainer.ChangeEventHandler);
			usrActivityGroupDetail.OnControlComplexEvent      += new TalraBexComplexControlBase.ControlComplexEventHandler        (mWeakContainer.ComplexEventHandler);
			usrActivityGroupDetail.OnControlItemCreated       += new TalraBexComplexControlBase.ControlItemCreatedEventHandler    (mWeakContainer.CreateEventHandler);		
			usrActivityGroupDetail.OnControlDestroyed         += new TalraBexComplexControlBase.ControlDestroyedEventHandler      (mWeakContainer.DestroyEventHandler);		
			usrActivityGroupDetail.OnControlBatchStart        += new TalraBexComplexControlBase.ControlBatchStartEventHandler     (mWeakContainer.BatchStartEventHandler);
			usrActivityGroupDetail.OnControlBatchEnd          += new TalraBexComplexControlBase.ControlBatchEndEventHandler       (mWeakContainer.BatchEndEventHandler);
			usrActivityGroupDetail.OnControlStateChanged      += new TalraBexComplexControlBase.ControlStateChangedEventHandler   (mWeakContainer.StateChangedEventHandler);
			usrActivityGroupDetail.OnRequestUDSOSave          += new EventHandler                      (mWeakContainer.OnRequestUDSOSave);
			usrActivityGroupDetail.OnRequestUDSOApply         += new EventHandler                      (mWeakContainer.OnRequestUDSOApply);
			usrActivityGroupDetail.OnRequestUDSOImport        += new TalraBexComplexControlBase.RequestUDSOImportHandler          (mWeakContainer.OnRequestUDSOImport);
			usrActivityGroupDetail.OnFocusMoveNext            += new TalraBexComplexControlBase.FocusMoveNextHandler              (mWeakContainer.FocusMoveNextHandler);
			usrActivityGroupDetail.OnFocusMovePrevious        += new TalraBexComplexControlBase.FocusMovePreviousHandler          (mWeakContainer.FocusMovePreviousHandler);
			// Scroll requests go straight to this page, not through the container.
			usrActivityGroupDetail.ScrollControlIntoViewRequested += new TalraBexComplexControlBase.ScrollControlIntoViewHandler(Grid_ScrollControlIntoViewRequested);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(190));
        }

		#endregion

		#region Detail Header
		/// <summary>
		/// Subscribes the container to six controller events of the detail header (it gets no
		/// state-changed event) plus its layout changes and bullet right-clicks.
		/// </summary>
		protected void RegisterDetailHeaderEventHandlers()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(191));
			usrDetailHeader.OnControlChanged           += new TalraBexComplexControlBase.ControlChangedEventHandler        (mWeakContainer.ChangeEventHandler);
			usrDetailHeader.OnControlComplexEvent      += new TalraBexComplexControlBase.ControlComplexEventHandler        (mWeakContainer.ComplexEventHandler);
			usrDetailHeader.OnControlItemCreated       += new TalraBexComplexControlBase.ControlItemCreatedEventHandler    (mWeakContainer.CreateEventHandler);		
			usrDetailHeader.OnControlDestroyed         += new TalraBexComplexControlBase.ControlDestroyedEventHandler      (mWeakContainer.DestroyEventHandler);		
			usrDetailHeader.OnControlBatchStart        += new TalraBexComplexControlBase.ControlBatchStartEventHandler     (mWeakContainer.BatchStartEventHandler);
			usrDetailHeader.OnControlBatchEnd          += new TalraBexComplexControlBase.ControlBatchEndEventHandler       (mWeakContainer.BatchEndEventHandler);
			usrDetailHeader.OnHeaderLayoutChanged      += new HeaderBase.HeaderLayoutChanged(mWeakContainer.usrDetailHeader_LayoutChanged);
			usrDetailHeader.OnBulletControlRightClicked+= new EventHandler(mWeakContainer.BulletControlRightClicked); 
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(192));
        }
		#endregion

		#endregion
		
		#region Splitter Moved

		/// <summary>
		/// After the base handles the page header splitter, the grid takes the remaining slide
		/// height. Example: header ratio 0.2 and timeline ratio 0.35 give a grid HeightRatio of 1 -
		/// 0.2 - 0.35 = 0.45, raised as a state change on the grid's control state.
		/// </summary>
		protected override void HeaderSplitterMovedInternal(float xiHeaderHeightRatio)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(193));
			base.HeaderSplitterMovedInternal (xiHeaderHeightRatio);

			ListDictionary lvDataItemPropChanges = new ListDictionary(); 

			// The property is found by a name from the string manager; it is the same name used to
			// set height ratios in splDetailHeader_SplitterMoved.
			System.Reflection.PropertyInfo lvPropertyInfo = usrActivityGroupDetail.ControlState.GetType().GetProperty(_garrovel_EncryptedStringManager.GetString(99));
			lvDataItemPropChanges.Add(lvPropertyInfo, 1f - xiHeaderHeightRatio - this.usrTimeline.ControlState.HeightRatio);


			ControlStateChangedEventArgs lve = new ControlStateChangedEventArgs(usrActivityGroupDetail.ControlState,lvDataItemPropChanges);
			this.FireOnControlStateChanged(this, lve);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(194));
		}

		#endregion

		#region SetResizeProperties

		/// <summary>
		/// Anchors the grid to the bottom, left and right edges, on top of the base resize
		/// settings.
		/// </summary>
		protected override void SetResizeProperties()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(195));
			base.SetResizeProperties();

			usrActivityGroupDetail.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(196));
        }

		#endregion


		#region Control Setup
	
		/// <summary>
		/// Resets the controls from the view state and rebinds only when RebindIfDataEqual is set
		/// or DataItemsUnchanged reports a change; a header refresh left waiting is tried either
		/// way.
		/// </summary>
		public override void BindControlItemAssignments(FilterableCollection xiItems)
		{			
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(197));
			if(RebindIfDataEqual || !DataItemsUnchanged(xiItems))
			{
				SetupControls(mViewState);
				base.BindControlItemAssignments (xiItems);
			}

			// A refresh deferred while the header had no form is done here once the page belongs
			// to a form.
			if( mHeaderRefreshRequired && this.FindForm() != null )
			{
				mHeaderRefreshRequired = false;
				usrDetailHeader.RefreshHeaderBulletsFromCache();
			}
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(198));
		}



		#endregion

		#region Control setup after data change

		/// <summary>
		/// Re-applies view state after a data change: hides the extra controls on continuation
		/// pages, moves the value-changed subscription to the current activity group, sets the
		/// timeline mode and splitter limits, and refreshes the page label.
		/// </summary>
		protected override void SetupControls(IViewState xiViewState)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(199));
			base.SetupControls (xiViewState);

			// Only page 1 shows the timeline, detail header and splitter; later pages show just
			// the grid.
			if (PageNumber > 1)
			{
				usrTimeline.Visible = false;
				usrDetailHeader.Visible = false;
				splDetailHeader.Visible = false;
			}

			ActivityGroupDetailControlState lvState = (ActivityGroupDetailControlState)xiViewState.GetControlState(eControlType.eActivityGroupDetailTimeline);

            // The handler is moved only when the state names a different group, so the same group
            // is never subscribed twice; the old group is unhooked first so its changes no longer
            // reach this page.
            if (lvState != null && lvState.ActivityGroup != null &&
                mActivityGroup != lvState.ActivityGroup)
            {
                if (mActivityGroup != null)
                {
                    this.mActivityGroup.ValueChangedHandlerRemove(new DataObjectBase.ValueChangedEventHandler(ActivityGroupChanged));
                }
                lvState.ActivityGroup.ValueChangedHandlerAdd(new DataObjectBase.ValueChangedEventHandler(ActivityGroupChanged));

                mActivityGroup = lvState.ActivityGroup;
            }

			TimelineControlState lvTimelineState = lvState.TimelineControlState;

            usrTimeline.TimelineMode = lvTimelineState.TimelineMode;

			// MinExtra limits how far the splitter can grow the header by keeping room for the
			// area below it. Example: slide height 600, timeline 0.35, header 0.15, reserved
			// minimum 0.12 give 600 - 600 * 0.62 = 228; with a 40-pixel page label, the 3-pixel
			// splitter and 2 more, MinExtra is 183.
			float lvSlideHeight = ResizeManager.SlideSize.Height;
			float lvMinimumTimelineHeight = 0.12f;
            splDetailHeader.MinExtra = (int)(lvSlideHeight - 
                                        (lvSlideHeight * (lvMinimumTimelineHeight + usrTimeline.ControlState.HeightRatio + usrHeader.ControlState.HeightRatio)) - 
                                        usrPageLabel.Height - this.splDetailHeader.Height - 2);
			splDetailHeader.MinSize = 0;

            // With no bullets selected the header has nothing to resize, so the splitter is
            // disabled.
            if (lvState.HeaderControlState.BulletSelection.Length == 0)
            {
                splDetailHeader.Enabled = false;
            }
            else
            {
                splDetailHeader.Enabled = true;
            }

            PositionFormatButtons();
            // The title bar is set up only after SetPageLabel has marked the label Initialised.
            if (usrPageLabel.Initialised)
            {
                usrPageLabel.SetupTitleBar();
            }
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(200));
		}

		/// <summary>
		/// Pushes the grid's current RestoreUDSOEnabled value back through SetRestoreUDSOEnabled.
		/// </summary>
		public override void SetPageLabelButtonStatus()
		{
			usrActivityGroupDetail.SetRestoreUDSOEnabled(usrActivityGroupDetail.RestoreUDSOEnabled);
		}

		/// <summary>
		/// Activity group whose value changes this page listens to; set and swapped only in
		/// SetupControls.
		/// </summary>
		IActivityGroupRO mActivityGroup;
		/// <summary>
		/// Keeps the page label in step with the activity group: one property updates the title
		/// text from the new value, and three others make the label rebuild its controls. These
		/// three names come from the same string indices that OnAGStatusChanged,
		/// OnAGPerformanceChanged and OnAGCompletionChanged use.
		/// </summary>
		void ActivityGroupChanged (object xiSender,DataObjectUpdatedEventArgs xiArgs)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(201));
            //check that the notify came from our activity group

            if (xiArgs.OriginatingObject == mActivityGroup)
            {
                //check what type of change we received...
                if (xiArgs.PropertyName == _garrovel_EncryptedStringManager.GetString(202))
                {
                    // The cast assumes NewValue is a string for this property; another type would
                    // throw InvalidCastException.
                    usrPageLabel.ChangeTitleName((string)xiArgs.NewValue);
                }
                else if (xiArgs.PropertyName == _garrovel_EncryptedStringManager.GetString(203) ||
                    xiArgs.PropertyName == _garrovel_EncryptedStringManager.GetString(204) ||
                    xiArgs.PropertyName == _garrovel_EncryptedStringManager.GetString(205))
                {
                    usrPageLabel.SetUpControls();
                }
            }
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(206));
		}

		#endregion
		

		#region Create Panel Controls

        /// <summary>
        /// Sizes the children from the slide size and control-state ratios, configures the
        /// splitter, and adds all four children to the content panel in one batch with layout
        /// suspended.
        /// </summary>
        protected override void CreatePanelControls()
        {
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(207));
			base.CreatePanelControls();

			// Without a control state the timeline gets 35% of the slide height; for a 600-pixel
			// slide that is 210.
			if(usrTimeline.ControlState != null) 
			{ 
				usrTimeline.Height = (int)(ResizeManager.SlideSize.Height * usrTimeline.ControlState.HeightRatio);
			}
			else
			{ 
				usrTimeline.Height = (int)(ResizeManager.SlideSize.Height * 0.35f);
			}
			usrDetailHeader.Top = 0;
			// Without a control state the detail header gets 25% of the slide height; for a
			// 600-pixel slide that is 150.
			if(usrDetailHeader.ControlState != null) 
			{ 
				usrDetailHeader.Height = (int)(ResizeManager.SlideSize.Height * usrDetailHeader.ControlState.HeightRatio);
			}
			else
			{ 
				usrDetailHeader.Height = (int)(ResizeManager.SlideSize.Height * 0.25);
			}

			float lvHeight = ResizeManager.SlideSize.Height;
			float lvWidth = ResizeManager.SlideSize.Width;

			usrTimeline.Dock = DockStyle.Top;
			usrTimeline.Top = usrDetailHeader.Height;
            usrActivityGroupDetail.Dock = DockStyle.Fill;
            // These sizes are only starting values; the Fill dock on the grid decides its final
            // size.
            usrActivityGroupDetail.Height = (int) lvHeight - this.usrTimeline.Height - this.usrHeader.Height - this.usrDetailHeader.Height;
			usrActivityGroupDetail.Top = this.usrTimeline.Height + this.usrHeader.Height + this.usrDetailHeader.Height;
			splDetailHeader.BackColor = CustomSettings.Colours.TimelineScaleBackground;
			splDetailHeader.Dock = DockStyle.Top;
			splDetailHeader.Name = _garrovel_EncryptedStringManager.GetString(208);
			splDetailHeader.Size = new Size((int)lvWidth, 3);
			splDetailHeader.Location = new Point(0,usrDetailHeader.Bottom);
			splDetailHeader.TabIndex = 35;
			// The splitter paints itself through HeaderSplitter_Paint, and its moves go through
			// the container to splDetailHeader_SplitterMoved.
			splDetailHeader.Paint += new PaintEventHandler(HeaderSplitter_Paint);
			splDetailHeader.SplitterMoved += new SplitterEventHandler(mWeakContainer.splDetailHeader_SplitterMoved);


			usrActivityGroupDetail.Name = _garrovel_EncryptedStringManager.GetString(209);


			usrDetailHeader.Dock = DockStyle.Top;

			// Layout is suspended on the panel and all children, so docking is computed once when
			// they are all present.
			pnlContents.SuspendLayout();
			usrActivityGroupDetail.SuspendLayout();
			usrTimeline.SuspendLayout();
			splDetailHeader.SuspendLayout();
			usrDetailHeader.SuspendLayout();

			// WinForms docks controls from the last one in the collection backwards, so this order
			// puts the detail header at the top, then the splitter, then the timeline, and lets
			// the grid fill the rest.
			pnlContents.Controls.AddRange(new Control[]{usrActivityGroupDetail, usrTimeline, splDetailHeader, usrDetailHeader});

			usrDetailHeader.ResumeLayout();
			splDetailHeader.ResumeLayout();
			usrTimeline.ResumeLayout();
			usrActivityGroupDetail.ResumeLayout();
			pnlContents.ResumeLayout();
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(210));
		}

		#endregion

		/// <summary>
		/// Sorting by the selected column happens only in the grid; the page's other children are
		/// not sorted.
		/// </summary>
		public override void  ChangeColumnSort(GridControlState.eSortOrder xiSortOrder)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(211));
			usrActivityGroupDetail.SortBySelectedColumn(xiSortOrder);

			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(212));
		}

		/// <summary>
		/// Filters live only on the grid, so clearing them touches nothing else.
		/// </summary>
		public override void ClearFilters()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(213));
			usrActivityGroupDetail.ClearAllFilters();
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(214));
		}

        /// <summary>
        /// Sends a clear request to the header whose bounds contain the screen point. The point is
        /// converted to pnlHeader's client space for the page header and to pnlContents' space for
        /// the detail header, since each lives in a different panel; the page header is tested
        /// first and points in neither are ignored.
        /// </summary>
        public override void ClearBulletBoxRequested(Point xiBulletBoxPosition)
        {
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(215));
			Rectangle lvHeaderRect = usrHeader.Bounds;
			if(lvHeaderRect.Contains(pnlHeader.PointToClient(xiBulletBoxPosition)))
			{
				usrHeader.ClearBulletBoxAtPosition(xiBulletBoxPosition);
			}
			else 
			{ 
				Rectangle lvDetailHeaderRect = usrDetailHeader.Bounds;
				if(lvDetailHeaderRect.Contains(pnlContents.PointToClient(xiBulletBoxPosition)))
				{
					usrDetailHeader.ClearBulletBoxAtPosition(xiBulletBoxPosition);
				}
			}
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(216));
        }

		/// <summary>
		/// Same hit testing as ClearBulletBoxRequested, but applies the given font and colour to
		/// the bullet box found.
		/// </summary>
		public override void  FormatBulletBoxRequested(Point xiBulletBoxPosition, Font xiFont, Color xiColour)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(217));
            Rectangle lvHeaderRect = usrHeader.Bounds;
            if (lvHeaderRect.Contains(pnlHeader.PointToClient(xiBulletBoxPosition)))
            {
                usrHeader.FormatBulletBoxAtPosition(xiBulletBoxPosition, xiFont, xiColour);
            }
            else
            {
                Rectangle lvDetailHeaderRect = usrDetailHeader.Bounds;
                if (lvDetailHeaderRect.Contains(pnlContents.PointToClient(xiBulletBoxPosition)))
                {
                    usrDetailHeader.FormatBulletBoxAtPosition(xiBulletBoxPosition, xiFont, xiColour);
                }
            }
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(218));
        }

        /// <summary>
        /// Replaces the page label with an ActivityGroupDetailsPageLabel if it has another type,
        /// fills in its title and paging values, marks it Initialised and shows its control panel.
        /// The label is tied to the view state's activity group when there is one. A label replaced
        /// here does not have the handlers from RegisterPageLabelEventHandlers.
        /// </summary>
        public override void SetPageLabel(string xiTitleFormat, string xiTitle, string xiSortBy, int xiTotalPages, string xiPageNumber)
        {
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(219));
            if (usrPageLabel == null ||
                !(usrPageLabel is ActivityGroupDetailsPageLabel))
            {
                usrPageLabel = new ActivityGroupDetailsPageLabel();
            }

            ActivityGroupDetailsPageLabel lvPage = usrPageLabel as ActivityGroupDetailsPageLabel;
            if (lvPage != null)
            {
                lvPage.TitleFormat = xiTitleFormat;
                lvPage.TitleName = xiTitle;
                lvPage.SortBy = xiSortBy;
                lvPage.PageNumber = xiPageNumber;
                lvPage.TotalPages = xiTotalPages;
                lvPage.Initialised = true;
                lvPage.SetupTitleBar();
                lvPage.SetControlPanelVisible(true);
                ActivityGroupDetailControlState lvState = (ActivityGroupDetailControlState)mViewState.GetControlState(eControlType.eActivityGroupDetailTimeline );
                if (lvState != null && lvState.ActivityGroup != null)
                {
                    lvPage.ActivityGroup = lvState.ActivityGroup;
                }
            }
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(220));
        }



		/// <summary>
		/// Maps the position to a grid column and sorts by it; the point is passed to the grid
		/// unchanged.
		/// </summary>
		public override void ChangeColumnSortAtPosition(Point xiPosition, GridControlState.eSortOrder xiSortOrder)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(221));
			usrActivityGroupDetail.SortByColumnAtPosition(xiPosition, xiSortOrder);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(222));
		}

		/// <summary>
		/// Forwards a detail header bullet right-click, with its original sender, to this page's
		/// own listeners.
		/// </summary>
		private void  BulletControlRightClicked(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(223));
			FireOnBulletControlRightClicked(sender,e);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(224));
		}



        #region Page Header event handlers

        /// <summary>
        /// Turns a status change from the page label into a control-changed event on
        /// mActivityGroup, with the new status keyed by the ActivityGroup property it updates.
        /// </summary>
        public void OnAGStatusChanged(object sender, StatusChangedEventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(225));
			ListDictionary lvDataItemPropChanges = new ListDictionary();

            System.Reflection.PropertyInfo lvPropertyInfo = typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(203));
            lvDataItemPropChanges.Add(lvPropertyInfo, e.NewStatus);

            this.FireOnControlChanged(sender, new ControlChangedEventArgs(this.mActivityGroup, lvDataItemPropChanges));
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(226));
		}

        /// <summary>
        /// Like OnAGStatusChanged, for the performance property.
        /// </summary>
        public void OnAGPerformanceChanged(object sender, PerformanceChangedEventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(227));
			ListDictionary lvDataItemPropChanges = new ListDictionary();

            System.Reflection.PropertyInfo lvPropertyInfo = typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(204));
            lvDataItemPropChanges.Add(lvPropertyInfo, e.Performance);

            this.FireOnControlChanged(sender, new ControlChangedEventArgs(this.mActivityGroup, lvDataItemPropChanges));
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(228));
		}

        /// <summary>
        /// Like OnAGStatusChanged, for the completion property.
        /// </summary>
        public void OnAGCompletionChanged(object sender, AGCompletionChangedEventArgs e)
        {
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(229));
			ListDictionary lvDataItemPropChanges = new ListDictionary();

            System.Reflection.PropertyInfo lvPropertyInfo = typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(205));
            lvDataItemPropChanges.Add(lvPropertyInfo, e.Completion);

            this.FireOnControlChanged(sender, new ControlChangedEventArgs(this.mActivityGroup, lvDataItemPropChanges));
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(230));
		}

        #endregion

        #region Layout Changed Event Handlers and Helper Methods

        /// <summary>
        /// Turns the splitter position into new height ratios: the detail header gets e.Y over the
        /// slide height, and the timeline gets the rest minus the page header ratio. Example: slide
        /// height 600, e.Y 150 and header ratio 0.15 give 0.25 and 1 - 0.25 - 0.15 = 0.6. Both
        /// changes are raised inside one batch.
        /// </summary>
        protected void splDetailHeader_SplitterMoved(object sender, SplitterEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(231));
			// Re-entrant calls while the two changes are being raised are skipped; the finally
			// block clears the flag even if a handler throws.
			if( !mMovingTimeline )
			{

				mMovingTimeline = true;
				try
				{
					float lvHeight = ResizeManager.SlideSize.Height;

					ListDictionary lvDetailHeaderDataItemPropChanges = new ListDictionary();
					ListDictionary lvDataItemPropChanges = new ListDictionary();

					System.Reflection.PropertyInfo lvPropertyInfo = usrDetailHeader.ControlState.GetType().GetProperty(_garrovel_EncryptedStringManager.GetString(99));
					lvDetailHeaderDataItemPropChanges.Add(lvPropertyInfo, (float)e.Y/lvHeight);


					lvPropertyInfo = usrTimeline.ControlState.GetType().GetProperty(_garrovel_EncryptedStringManager.GetString(99));
					lvDataItemPropChanges.Add(lvPropertyInfo, 1.0f - ((float)e.Y/lvHeight) - this.usrHeader.ControlState.HeightRatio );

					ControlStateChangedEventArgs args = new ControlStateChangedEventArgs(usrDetailHeader.ControlState,lvDetailHeaderDataItemPropChanges);
					ControlStateChangedEventArgs lve = new ControlStateChangedEventArgs(usrTimeline.ControlState,lvDataItemPropChanges);
					this.BatchStartEventHandler(this, new ControlBatchEventArgs());

					this.FireOnControlStateChanged(this, args);
					this.FireOnControlStateChanged(this, lve);	// Raise an event - some other object may be interested.

					this.BatchEndEventHandler(this, new ControlBatchEventArgs());
				}
				finally
				{
					mMovingTimeline = false;
				}
			}
		}

		/// <summary>
		/// Turns a resize between two neighbouring header items into two width-ratio state changes,
		/// one for each item, raised in one batch. Title items are handled when BeforeTitleItem is
		/// set, otherwise bullet items when BeforeBulletItem is set; with neither, nothing happens.
		/// It throws ApplicationException if the header's control state is not an
		/// ActivityGroupDetailHeaderControlState.
		/// </summary>
		protected void usrDetailHeader_LayoutChanged(object sender, HeaderBaseStateEventArgs xiArgs)
		{
			ListDictionary lvDataItemProps = new ListDictionary();
			ListDictionary lvDataItemProps2 = new ListDictionary();

			ActivityGroupDetailHeaderControlState lvState = usrDetailHeader.ControlState as ActivityGroupDetailHeaderControlState;
			if (lvState == null)
			{
				throw new ApplicationException(_garrovel_EncryptedStringManager.GetString(55));
			}

			if(xiArgs.BeforeTitleItem != null)
			{
				//get the title items
				TitleSelectionItem lvBeforeItem = null;
				TitleSelectionItem lvAfterItem  = null;
				// Finds the state items whose types match the two items in the event. An item is
				// tested against AfterTitleItem first, so if both share a type only lvAfterItem is
				// set; an item not found stays null.
				foreach(TitleSelectionItem lvTitleSelectionItem in lvState.TitleSelection)
				{
					if(lvTitleSelectionItem.TitleItemType == xiArgs.AfterTitleItem.TitleItemType)
					{
						lvAfterItem = lvTitleSelectionItem;
					}
					else if(lvTitleSelectionItem.TitleItemType == xiArgs.BeforeTitleItem.TitleItemType)
					{
						lvBeforeItem =  lvTitleSelectionItem;
					}					
				}

				//instantiate the control state info to be set
				System.Reflection.PropertyInfo lvWidthPropertyinfo = typeof(TitleSelectionItem).GetProperty(_garrovel_EncryptedStringManager.GetString(56));
				lvDataItemProps.Add(lvWidthPropertyinfo, xiArgs.BeforeTitleItem.TitleItemWidthRatio);
				lvDataItemProps2.Add(lvWidthPropertyinfo, xiArgs.AfterTitleItem.TitleItemWidthRatio);

				ControlStateChangedEventArgs lveBefore = new ControlStateChangedEventArgs(lvBeforeItem,lvDataItemProps);
				ControlStateChangedEventArgs lveAfter  = new ControlStateChangedEventArgs(lvAfterItem,lvDataItemProps2);

				// The batch brackets the two changes so listeners see both widths change together.
				this.BatchStartEventHandler(this, new ControlBatchEventArgs());
				
				this.FireOnControlStateChanged(lvBeforeItem, lveBefore);
				this.FireOnControlStateChanged(lvAfterItem, lveAfter);

				this.BatchEndEventHandler(this, new ControlBatchEventArgs());
			}
			else if(xiArgs.BeforeBulletItem != null)
			{
				BulletSelectionItem lvBeforeItem = null;
				BulletSelectionItem lvAfterItem = null;
				foreach(BulletSelectionItem lvBulletSelectionItem in lvState.BulletSelection)
				{
					if(lvBulletSelectionItem.BulletType == xiArgs.AfterBulletItem.BulletType)
					{
						lvAfterItem = lvBulletSelectionItem;
					}
					else if(lvBulletSelectionItem.BulletType == xiArgs.BeforeBulletItem.BulletType)
					{
						lvBeforeItem =  lvBulletSelectionItem;
					}					
				}

				//instantiate the control state info to be set
				System.Reflection.PropertyInfo lvWidthPropertyinfo = typeof( BulletSelectionItem ).GetProperty(_garrovel_EncryptedStringManager.GetString(57));
				lvDataItemProps.Add(lvWidthPropertyinfo, xiArgs.BeforeBulletItem.BulletWidthRatio);
				lvDataItemProps2.Add(lvWidthPropertyinfo, xiArgs.AfterBulletItem.BulletWidthRatio);

				ControlStateChangedEventArgs lveBefore = new ControlStateChangedEventArgs(lvBeforeItem,lvDataItemProps);
				ControlStateChangedEventArgs lveAfter  = new ControlStateChangedEventArgs(lvAfterItem,lvDataItemProps2);

				this.BatchStartEventHandler(this, new ControlBatchEventArgs());
				
				this.FireOnControlStateChanged(lvBeforeItem, lveBefore);
				this.FireOnControlStateChanged(lvAfterItem, lveAfter);

				this.BatchEndEventHandler(this, new ControlBatchEventArgs());
			}
		}
		#endregion

		#region RefreshControlFromEV
		/// <summary>
		/// After the base refresh, refreshes the one child that matches the given control type;
		/// other types get only the base refresh.
		/// </summary>
		public override void RefreshControlFromExistingData(eControlType xiType)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(232));
			base.RefreshControlFromExistingData(xiType);

			if(xiType == eControlType.eActivityGroupDetailHeader)
			{
				usrDetailHeader.RefreshUIFromExistingData();
			}
			else if (xiType == eControlType.eActivityGroupDetailGrid)
			{
				usrActivityGroupDetail.RefreshUIFromExistingData();
			}
			else if (xiType == eControlType.eActivityGroupDetailTimeline)
			{
				usrTimeline.RefreshUIFromExistingData();
			}
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(233));		
		}

		/// <summary>
		/// Refreshes the detail header's bullet text and the grid's column headers before the base
		/// refreshes the rest of the page.
		/// </summary>
		public override void RefreshTokensInPage()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(234));
			usrDetailHeader.RefreshBulletBoxText();
            usrActivityGroupDetail.RefreshColumnHeaders();
			base.RefreshTokensInPage ();
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(235));
		}
		#endregion

		#region Complex Controls
		/// <summary>
		/// Returns the four complex controls in this order: page header, grid, timeline, detail
		/// header.
		/// </summary>
		public override TalraBex.ControlLib.TalraBexComplexControlBase[] ComplexControls()
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(236));
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(237));
			return new TalraBex.ControlLib.TalraBexComplexControlBase[]{usrHeader, usrActivityGroupDetail, usrTimeline, usrDetailHeader};
		}
		#endregion



		#region Page Control Focus
		/// <summary>
		/// Each focus request passes a page index relative to mPageNumber: next passes mPageNumber,
		/// previous passes mPageNumber - 2 and the grid's scroll request passes mPageNumber - 1.
		/// For page 3 these are 3, 1 and 2.
		/// </summary>
		public override void FocusMoveNextHandler(object sender, EventArgs e)
		{
			FireOnMoveFocusToNewPage(this,new PageEventArgs.MoveFocusFromPageArgs(mPageNumber,Rectangle.Empty));
		}

		public override void FocusMovePreviousHandler(object sender, EventArgs e)
		{
			FireOnMoveFocusToNewPage(this,new PageEventArgs.MoveFocusFromPageArgs(mPageNumber - 2,Rectangle.Empty));
		}

		/// <summary>
		/// Converts the grid's visible rectangle from grid to page coordinates by going through
		/// screen coordinates, then asks to bring that area of this page into view.
		/// </summary>
		void Grid_ScrollControlIntoViewRequested(object sender, ScrollControlIntoViewArgs e)
		{
			Rectangle lvRect = e.VisibleRect;

			Point lvPoint = usrActivityGroupDetail.PointToScreen(lvRect.Location);
			lvRect.Location = this.PointToClient(lvPoint);
			FireOnMoveFocusToNewPage(this,new PageEventArgs.MoveFocusFromPageArgs(mPageNumber - 1,lvRect));
		}

		/// <summary>
		/// Focus always goes to the grid; xiAtStart is passed on unchanged.
		/// </summary>
		public override void ReceiveFocus(bool xiAtStart)
		{
			if (xiAtStart)
			{
				this.usrActivityGroupDetail.ReceiveFocus(true);
			}
			else
			{
				this.usrActivityGroupDetail.ReceiveFocus(false);
			}
		}
		#endregion

		/// <summary>
		/// Refreshes the header bullets now if the header is already in a form; otherwise sets
		/// mHeaderRefreshRequired so OnParentChanged or BindControlItemAssignments can do it later.
		/// </summary>
		private void usrDetailHeader_HeaderRefreshRequired(object sender, EventArgs e)
		{
			if( usrDetailHeader.FindForm() != null )
			{
				usrDetailHeader.RefreshHeaderBulletsFromCache();
			}
			else
			{
				mHeaderRefreshRequired = true;
			}
		}

        /// <summary>
        /// Marks the grid's UDSO as saved, turns off restore, then pushes that state to the page
        /// label buttons.
        /// </summary>
        public void HideUDSOControls()
        {
            usrActivityGroupDetail.UDSOSaved = true;
            usrActivityGroupDetail.RestoreUDSOEnabled = false;

            this.SetPageLabelButtonStatus();
        }

		#region Activity Group Navigation

		/// <summary>
		/// Moves to the next or previous activity group in the project, after a stable sort by a
		/// property named by the string manager, and wraps around at either end. Example: with five
		/// groups, going forward from index 4 gives 0 and going back from 0 gives 4. If the current
		/// group is not in the list, IndexOf gives -1, so forward picks 0 and back picks the last
		/// group.
		/// </summary>
		protected void NextAG(bool xiForward)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(238));
			ActivityGroupDetailControlState lvState = mViewState.GetControlState(eControlType.eActivityGroupDetailTimeline) as ActivityGroupDetailControlState;
			if (lvState != null && lvState.ActivityGroup != null)
			{
				// The two true flags are passed to GenericPropertyComparer unchanged; a stable
				// sort keeps groups with equal keys in project order, so the sequence stays the
				// same between calls.
				IComparer lvComparer = new GenericPropertyComparer(typeof(ActivityGroup),
					new System.Reflection.PropertyInfo[] { typeof(ActivityGroup).GetProperty(_garrovel_EncryptedStringManager.GetString(239)) },
					true, true);
				ArrayList lvSortedGroups = StableSort.Sort(TalraBex.DataModel.Interface.Instance.CurrentProject.ActivityGroups, lvComparer);
				int lvIndex = lvSortedGroups.IndexOf(lvState.ActivityGroup);
				if (xiForward)
				{
					if (lvIndex < lvSortedGroups.Count - 1)
					{
						lvIndex++;
					}
					else
					{
						lvIndex = 0;
					}
				}
				else if (lvIndex > 0)
				{
					lvIndex--;
				}
				else
				{
					lvIndex = lvSortedGroups.Count - 1;
				}

				IActivityGroupRO lvActivityGroup = lvSortedGroups[lvIndex] as IActivityGroupRO;
				if (lvActivityGroup != null)
				{
					RequestAG(lvActivityGroup);
				}
			}
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(240));
		}

		/// <summary>
		/// Focuses the timeline, then asks for the switch to the new group by raising a state
		/// change that sets a property of the detail control state to that group. Nothing is raised
		/// if the state or the group is null.
		/// </summary>
		private void RequestAG(IActivityGroupRO xiActivityGroup)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(241));
			ActivityGroupDetailControlState lvState = mViewState.GetControlState(eControlType.eActivityGroupDetailTimeline) as ActivityGroupDetailControlState;
			usrTimeline.Focus();
			if (lvState != null && xiActivityGroup != null)
			{
				ListDictionary lvDataItemPropChanges = new ListDictionary();
				System.Reflection.PropertyInfo lvPropertyInfo = lvState.GetType().GetProperty(_garrovel_EncryptedStringManager.GetString(242));
				lvDataItemPropChanges.Add(lvPropertyInfo, xiActivityGroup);
				this.FireOnControlStateChanged(this, new ControlStateChangedEventArgs(lvState, lvDataItemPropChanges));
			}
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(243));
		}

		/// <summary>
		/// A group picked directly in the page label goes through the same path as next and back.
		/// </summary>
		private void OnAGRequested(object sender, AGRequestedEventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(244));
			RequestAG(e.RequestedActivityGroup);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(245));
		}

		private void ForwardAGRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(246));
			NextAG(true);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(247));
		}

		private void BackAGRequested(object sender, EventArgs e)
		{
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(248));
			NextAG(false);
			Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(248));
		}

		#endregion

		/// <summary>
		/// Composite class that effectively contains a weak 
		/// reference to the page control. This class is attached 
		/// to delegates on the controllers events and passes on received
		/// events to the page control.
		/// </summary>
		protected class WeakActivityGroupDetailControlContainer : WeakPageControlContainer
		{

			/// <summary>
			/// ctor for the WeakPageControlContainer class.
			/// </summary>
			/// <param name="xiTarget">the page control to connect to.</param>
			public WeakActivityGroupDetailControlContainer(PageControlBase xiTarget) : base(xiTarget)
			{

			}

			/// <summary>
			/// Forwards the splitter move to the page while the target is still an
			/// ActivityGroupDetailPageControl; otherwise it tries to unsubscribe from the splitter.
			/// </summary>
			public void splDetailHeader_SplitterMoved(object sender, SplitterEventArgs e)
			{
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(176));
				ActivityGroupDetailPageControl lvTarget=this.Target as ActivityGroupDetailPageControl;
				if (lvTarget!=null)
				{
					lvTarget.splDetailHeader_SplitterMoved(sender,e);
				}
				else
				{
					Splitter lvSplitter = sender as Splitter;
					if (lvSplitter !=null)
					{
						lvSplitter.SplitterMoved -= new SplitterEventHandler(this.splHeader_SplitterMoved);
					}
				}
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(177));		
			}
            
			/// <summary>
			/// Forwards a bullet right-click to the page while it is the target; otherwise this
			/// handler unsubscribes itself from the header, so later clicks no longer reach it.
			/// </summary>
			public void BulletControlRightClicked(object sender, EventArgs e)
			{
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(178));
				ActivityGroupDetailPageControl lvTarget=this.Target as ActivityGroupDetailPageControl;
				if (lvTarget!=null)
				{
					lvTarget.BulletControlRightClicked(sender,e);
				}
				else
				{
					ActivityGroupDetailHeader lvHeader = sender as ActivityGroupDetailHeader;
					if (lvHeader !=null)
					{
						lvHeader.OnBulletControlRightClicked -= new EventHandler(BulletControlRightClicked);
					}
				}
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(179));		
			}
			/// <summary>
			/// Forwards header layout changes to the page while it is the target; otherwise it
			/// unsubscribes this handler from the header.
			/// </summary>
			public void usrDetailHeader_LayoutChanged(object sender, HeaderBaseStateEventArgs e)
			{
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(180));
				ActivityGroupDetailPageControl lvTarget=this.Target as ActivityGroupDetailPageControl;
				if (lvTarget!=null)
				{
					lvTarget.usrDetailHeader_LayoutChanged(sender,e);
				}
				else
				{
					ActivityGroupDetailHeader lvHeader = sender as ActivityGroupDetailHeader;
					if (lvHeader !=null)
					{
						lvHeader.OnHeaderLayoutChanged -= new HeaderBase.HeaderLayoutChanged(usrDetailHeader_LayoutChanged);
					}
				}
				Trace.Write(eTraceLevel.VERBOSE, _garrovel_EncryptedStringManager.GetString(181));		
			}

		}

        /// <summary>
        /// Raised with this page as sender and empty event args whenever something is dragged over
        /// the grid; the drag data is not passed on.
        /// </summary>
        public event System.EventHandler ChildDragEnter;

        void usrActivityGroupDetail_DragEnter(object sender, DragEventArgs e)
        {
            if (ChildDragEnter != null)
            {
                ChildDragEnter(this, new EventArgs());
            }
        }

        /// <summary>
        /// Clears both the selected rows and the active row of the grid.
        /// </summary>
        public void ClearGridSelection()
        {
            usrActivityGroupDetail.ClearSelectedRows();
            usrActivityGroupDetail.ClearActiveRow();
        }

        /// <summary>
        /// Pushes a project font change to every child and then to the base, but only while the
        /// page and all three children are undisposed. If a child is already disposed, or one turns
        /// out disposed while updating and throws ObjectDisposedException, the page disposes itself
        /// instead.
        /// </summary>
        protected override void OnProjectFontChangedHandler(object sender, EventArgs e)
        {
            try
            {
                if (!this.IsDisposed && !usrDetailHeader.IsDisposed && !usrActivityGroupDetail.IsDisposed && !usrTimeline.IsDisposed)
                {
                    usrDetailHeader.ProjectFontChangedHandler();
                    usrTimeline.UpdateFonts();
                    ((ActivityGroupDetailsPageLabel)usrPageLabel).RefreshPanelControls();
                    usrActivityGroupDetail.RefreshEditorControls();
                    base.OnProjectFontChangedHandler(sender, e);
                }
                else if (!this.IsDisposed)
                {
                    base.Dispose();
                }
            }
            catch (System.ObjectDisposedException)
            {
                base.Dispose();
            }
        }

        /// <summary>
        /// After the base update, rebuilds the page label's panel controls and repaints the grid
        /// and all its child controls, since performance images may show in both.
        /// </summary>
        protected override void PerformanceImagesChanged()
        {
            base.PerformanceImagesChanged();
            ((ActivityGroupDetailsPageLabel)usrPageLabel).RefreshPanelControls();
            usrActivityGroupDetail.Invalidate(true);
        }

	}

}
