// Stand-in for Infragistics' UltraWinSchedule: the part of UltraMonthViewSingleBase that no file of the UltraWinSchedule source
// holds: its private state (the fields its eight files read and write), the event backing delegates,
// the properties whose ShouldSerialize/Reset methods are there, and the few members the views derived
// from it provide. Written from those callers only.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinScrollBar;

namespace Infragistics.Win.UltraWinSchedule
{
	public abstract partial class UltraMonthViewSingleBase
	{
		#region Fields

		// property values (their defaults are the default* constants)
		private ActivityDisplayStyleEnum activityDisplayStyle = UltraMonthViewSingleBase.defaultActivityDisplayStyle;
		private bool appointmentEndTimeVisible = UltraMonthViewSingleBase.defaultAppointmentEndTimeVisible;
		private UIElementBorderStyle borderStyleValue = UltraMonthViewSingleBase.defaultBorderStyle;
		private UIElementBorderStyle borderStyleDayValue = UltraMonthViewSingleBase.defaultBorderStyleDay;
		private DayDisplayStyleEnum dayDisplayStyle = UltraMonthViewSingleBase.defaultDayDisplayStyle;
		private bool scrollbarVisible = UltraMonthViewSingleBase.defaultScrollbarVisible;
		private int scrollChangeSmall = UltraMonthViewSingleBase.defaultScrollChangeSmall;
		private TimeDisplayStyleEnum timeDisplayStyle = UltraMonthViewSingleBase.defaultTimeDisplayStyle;
		private bool autoAppointmentDialog = UltraMonthViewSingleBase.defaultAutoAppointmentDialog;
		private TipStyleActivity activityTipStyle = UltraMonthViewSingleBase.defaultTipStyleActivity;
		private int maximumOwnersInView = UltraMonthViewSingleBase.defaultMaximumOwnersInView;
		private OwnerDisplayStyle ownerDisplayStyle = UltraMonthViewSingleBase.defaultOwnerDisplayStyle;
		private OwnerNavigationStyle ownerNavigationStyle = UltraMonthViewSingleBase.defaultOwnerNavigationStyle;
		private DefaultableBoolean showOwnerHeader = DefaultableBoolean.Default;
		private DefaultableBoolean showClickToAddIndicators = DefaultableBoolean.Default;
		private bool showSymbolCharacters = true;
		private ShowEditorButtons showEditorButtons = UltraMonthViewSingleBase.defaultShowEditorButtons;
		private WeekDisplayMode weekDisplayMode = WeekDisplayMode.FullWeek;
		private ISelectionStrategyFilter selectionStrategyFilter;

		// appearances and editors
		private AppearanceHolder controlAppearance;
		private AppearanceHolder editAppearanceHolder;
		private EmbeddableEditorBase appointmentEditor;
		private Control appointmentEditorControl;
		private string appointmentEditorControlName;
		private EmbeddableEditorBase noteEditor;
		private Control noteEditorControl;
		private string noteEditorControlName;
		private EmbeddableEditorBase defaultEditor;
		private UltraScheduleControlBaseEmbeddableEditorOwner embeddableEditorOwner;

		// editing (the activity in edit mode and the click-to-add appointment are the base control's)
		private bool clickToAddAppointmentModified;
		private bool abortEdit;
		private System.Windows.Forms.Timer editTimer;
		private EventHandler editTimerTickHandler;

		// selection and dragging
		private ISelectableItem pivotItem;
		private SelectedDateRanges initialSelection;
		private ArrayList internalSelection = new ArrayList();
		private SelectionStrategyBase selectionStrategyDay;
		private SelectionStrategyBase selectionStrategyActivity;
		private ActivityDragInfo activityDragInfo;
		private bool draggingLockedActivities;
		private bool justCompletedDrag;
		private bool isSelectingActivity;
		internal bool isDraggingActivity;
		private bool isResizingActivity;
		private Cursor dragCursor;
		private Cursor dragPlusCursor;
		private Owner activeOwner;

		// layout, scrolling and caches
		private int horizontalScrollPosition;
		private ScrollBarInfo vScrollBar;
		private ScrollBarInfo hScrollbar;
		private DateTime firstScrollDate = DateTime.MinValue;
		private DateTime earliestActivityDateToDisplay = DateTime.MinValue;
		private DateTime latestActivityDateToDisplay = DateTime.MaxValue;
		private int ownerHeaderHeight;
		private int ownerHeaderHeightVersion = -1;
		private Image moreItemsDownImage;
		private ValueList swapDropDownList;
		private MonthViewSingleBaseBorderStyleCache borderStyleCache;
		internal ToolTip toolTip;
		private AccessibleObject activitiesAccessibleObject;
		private bool sendAccessibilityReorderEventOnPaint;
		private UltraMonthViewSingleEventManager eventManager;

		// cached handlers
		private CalendarInfoChangedEventHandler calendarInfoChangedHandler;
		private ScrollEventHandler internalScrollHandler;
		private EventHandler internalScrollValueChangedHandler;
		private EventHandler controlSizeChangedHandler;

		// event delegates
		private BeforeScrollEventHandler dk;
		private AfterScrollEventHandler dl;
		private BeforeAppointmentEditEventHandler dm;
		private AfterAppointmentEditEventHandler dn;
		private BeforeNoteEditEventHandler dp;
		private AfterNoteEditEventHandler dq;
		private MoreActivityIndicatorClickedEventHandler ds;
		private BeforeActivitiesDeletedEventHandler du;
		private AfterActivitiesDeletedEventHandler dv;
		private BeforeActiveOwnerChangedEventHandler dw;
		private AfterActiveOwnerChangedEventHandler dx;
		private ActivitiesDragCompleteEventHandler dy;

		#endregion // Fields

		#region Constructor

		/// <summary>Creates the view; the drag state and the activities' tool tip live as long as the control.</summary>
		protected UltraMonthViewSingleBase()
		{
			this.activityDragInfo = new ActivityDragInfo( this );
			this.toolTip = new ToolTip( this );
		}

		#endregion // Constructor

		#region Properties with ShouldSerialize/Reset methods

		/// <summary>Which kinds of activity (appointments, notes, holidays) the days show.</summary>
		public ActivityDisplayStyleEnum ActivityDisplayStyle
		{
			get { return this.activityDisplayStyle; }
			set
			{
				if ( value == this.activityDisplayStyle )
					return;
				this.activityDisplayStyle = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>Whether an appointment's end time is shown beside its start time.</summary>
		public bool AppointmentEndTimeVisible
		{
			get { return this.appointmentEndTimeVisible; }
			set
			{
				if ( value == this.appointmentEndTimeVisible )
					return;
				this.appointmentEndTimeVisible = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>The border style of the control.</summary>
		public UIElementBorderStyle BorderStyle
		{
			get { return this.borderStyleValue; }
			set
			{
				if ( value == this.borderStyleValue )
					return;
				this.borderStyleValue = value;
				this.BorderStyleCache.Reset();
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>The border style of the days.</summary>
		public UIElementBorderStyle BorderStyleDay
		{
			get { return this.borderStyleDayValue; }
			set
			{
				if ( value == this.borderStyleDayValue )
					return;
				this.borderStyleDayValue = value;
				this.BorderStyleCache.Reset();
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>How much of the date the day headers show.</summary>
		public DayDisplayStyleEnum DayDisplayStyle
		{
			get { return this.dayDisplayStyle; }
			set
			{
				if ( value == this.dayDisplayStyle )
					return;
				this.dayDisplayStyle = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>Whether the vertical scroll bar is shown.</summary>
		public bool ScrollbarVisible
		{
			get { return this.scrollbarVisible; }
			set
			{
				if ( value == this.scrollbarVisible )
					return;
				this.scrollbarVisible = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>How many rows one small scroll moves.</summary>
		public int ScrollChangeSmall
		{
			get { return this.scrollChangeSmall; }
			set
			{
				if ( value == this.scrollChangeSmall )
					return;
				this.scrollChangeSmall = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>How the start and end times of appointments are shown.</summary>
		public TimeDisplayStyleEnum TimeDisplayStyle
		{
			get { return this.timeDisplayStyle; }
			set
			{
				if ( value == this.timeDisplayStyle )
					return;
				this.timeDisplayStyle = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>Whether a double click opens the appointment dialog by itself.</summary>
		public bool AutoAppointmentDialog
		{
			get { return this.autoAppointmentDialog; }
			set { this.autoAppointmentDialog = value; }
		}

		/// <summary>When the editor buttons of the activities are shown.</summary>
		public ShowEditorButtons ShowEditorButtons
		{
			get { return this.showEditorButtons; }
			set
			{
				if ( value == this.showEditorButtons )
					return;
				this.showEditorButtons = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>Whether an appointment's subject is followed by its symbol characters (recurrence, reminder).</summary>
		public bool ShowSymbolCharacters
		{
			get { return this.showSymbolCharacters; }
			set
			{
				if ( value == this.showSymbolCharacters )
					return;
				this.showSymbolCharacters = value;
				this.DirtyControlChildElements( true );
			}
		}

		/// <summary>For which activities a tool tip is shown.</summary>
		public TipStyleActivity TipStyleActivity
		{
			get { return this.activityTipStyle; }
			set { this.activityTipStyle = value; }
		}

		#endregion // Properties with ShouldSerialize/Reset methods

		#region Selection

		/// <summary>The object that selects the items of this control: the control itself.</summary>
		internal ISelectionManager SelectionManager
		{
			get { return this; }
		}

		/// <summary>The date ranges this control selects in: the calendar info's alternate ranges when the control uses them.</summary>
		internal SelectedDateRanges SelectedDateRanges
		{
			get
			{
				return this.UseAlternateSelectedDateRanges
					? this.CalendarInfo.AlternateSelectedDateRanges
					: this.CalendarInfo.SelectedDateRanges;
			}
		}

		/// <summary>How days may be selected: the calendar info's setting.</summary>
		internal SelectType SelectTypeDay
		{
			get { return this.CalendarInfo.SelectTypeDay; }
		}

		/// <summary>The most days that may be selected: the calendar info's setting.</summary>
		internal int MaxSelectedDays
		{
			get { return this.CalendarInfo.MaxSelectedDays; }
		}

		#endregion // Selection

		#region EventManager

		/// <summary>Enables and disables the events of this control.</summary>
		public UltraMonthViewSingleEventManager EventManager
		{
			get
			{
				if ( null == this.eventManager )
					this.eventManager = new UltraMonthViewSingleEventManager( this );
				return this.eventManager;
			}
		}

		#endregion // EventManager

		#region BorderStyleCache

		internal MonthViewSingleBaseBorderStyleCache BorderStyleCache
		{
			get
			{
				if ( null == this.borderStyleCache )
					this.borderStyleCache = new MonthViewSingleBaseBorderStyleCache();
				return this.borderStyleCache;
			}
		}

		#endregion // BorderStyleCache

		#region ControlForResolution

		/// <summary>The control whose colours, background image and cursor the control appearance falls back to.</summary>
		internal Control ControlForResolution
		{
			get { return this; }
		}

		#endregion // ControlForResolution

		#region IsDayOfWeekVisible

		/// <summary>True when the day of the week is shown by this view.</summary>
		internal bool IsDayOfWeekVisible( DayOfWeek dayOfWeek )
		{
			return null != dayOfWeek && dayOfWeek.Visible;
		}

		internal bool IsDayOfWeekVisible( DayOfWeekEnum dayOfWeek )
		{
			return this.IsDayOfWeekVisible( this.CalendarInfo.DaysOfWeek[ dayOfWeek ] );
		}

		#endregion // IsDayOfWeekVisible

		#region MeasureStringF

		/// <summary>Measures the text in the font on the graphics.</summary>
		internal SizeF MeasureStringF( Graphics g, string text, Font font )
		{
			return g.MeasureString( text, font );
		}

		#endregion // MeasureStringF

		#region Members the derived views provide

		/// <summary>The element type of one day in this view.</summary>
		internal abstract Type DayUIElementType { get; }

		/// <summary>The element type that groups the days of this view (a week row, the week area).</summary>
		internal abstract Type DayGroupingUIElementType { get; }

		/// <summary>The first date this view shows.</summary>
		internal abstract DateTime GetFirstVisibleDayAsDateTime();

		/// <summary>The last date this view shows.</summary>
		internal abstract DateTime GetLastVisibleDayAsDateTime();

		#endregion // Members the derived views provide

		#region OnEditTimerTick

		/// <summary>
		/// The click on a selected activity waited editTimerInterval to see that no double click followed; now the
		/// pivot activity goes into edit mode.
		/// </summary>
		private void OnEditTimerTick( object sender, EventArgs e )
		{
			this.editTimer.Enabled = false;

			if ( this.pivotItem is IEditableActivity && !this.IsDisposed )
				this.EditActivity( this.pivotItem );
		}

		#endregion // OnEditTimerTick
	}

	#region UltraMonthViewSingleEventIds

	/// <summary>Stand-in: the events of UltraMonthViewSingleBase that its event manager can disable.</summary>
	public enum UltraMonthViewSingleEventIds
	{
		BeforeScroll = 0,
		AfterScroll,
		BeforeAppointmentEdit,
		AfterAppointmentEdit,
		BeforeNoteEdit,
		AfterNoteEdit,
		MoreActivityIndicatorClicked,
		BeforeActivitiesDeleted,
		AfterActivitiesDeleted,
		BeforeActiveOwnerChanged,
		AfterActiveOwnerChanged,
		ActivitiesDragComplete,
	}

	#endregion // UltraMonthViewSingleEventIds

	#region UltraMonthViewSingleEventManager

	/// <summary>Stand-in: enables and disables the events of a month/week view and tracks which are being raised.</summary>
	public class UltraMonthViewSingleEventManager : EventManagerBase
	{
		private UltraMonthViewSingleBase control;

		public UltraMonthViewSingleEventManager( UltraMonthViewSingleBase control )
			: base( Enum.GetValues( typeof( UltraMonthViewSingleEventIds ) ).Length )
		{
			this.control = control;
		}

		/// <summary>The control whose events this manager controls.</summary>
		public UltraMonthViewSingleBase Control
		{
			get { return this.control; }
		}

		public bool IsEnabled( UltraMonthViewSingleEventIds eventId ) { return base.IsEnabled( (int)eventId ); }
		public void SetEnabled( UltraMonthViewSingleEventIds eventId, bool enabled ) { base.SetEnabled( (int)eventId, enabled ); }
		public bool InProgress( UltraMonthViewSingleEventIds eventId ) { return base.InProgress( (int)eventId ); }

		internal bool CanFireEvent( UltraMonthViewSingleEventIds eventId ) { return base.CanFireEvent( (int)eventId ); }
		internal void IncrementInProgress( UltraMonthViewSingleEventIds eventId ) { base.IncrementInProgress( (int)eventId ); }
		internal void DecrementInProgress( UltraMonthViewSingleEventIds eventId ) { base.DecrementInProgress( (int)eventId ); }
	}

	#endregion // UltraMonthViewSingleEventManager
}
