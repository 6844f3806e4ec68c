using System;
using System.Diagnostics;
using System.ComponentModel;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinSchedule.MonthViewMulti;

namespace Infragistics.Win.UltraWinSchedule
{
	#region MonthViewMultiBaseBorderStyleCache
	/// <summary>
	/// Cache structure to hold cached UIElementBorderStyle values for the different
	/// UI elements in the calendar. These values are cached so they will only
	/// have to be calculated when the ResolveBorderStyles method is called.
	/// </summary>
	internal class MonthViewMultiBaseBorderStyleCache
	{
		#region Private Members

		/// <summary>
		/// Fields are left public so the control can read and write the cached styles directly.
		/// None means not yet resolved or reset.
		/// </summary>
		public UIElementBorderStyle borderStyleCalendar = UIElementBorderStyle.None;
		public UIElementBorderStyle borderStyleDay = UIElementBorderStyle.None;
		public UIElementBorderStyle borderStyleMonthHeader = UIElementBorderStyle.None;
		public UIElementBorderStyle borderStyleMonthPopup = UIElementBorderStyle.None;

		#endregion Private Members

		#region Public Methods

		public void Reset() 
		{
			this.borderStyleCalendar = UIElementBorderStyle.None;
			this.borderStyleDay = UIElementBorderStyle.None;
			this.borderStyleMonthHeader = UIElementBorderStyle.None;
			this.borderStyleMonthPopup = UIElementBorderStyle.None;
		}

		#endregion Public Methods

	}
	#endregion MonthViewMultiBaseBorderStyleCache
}

namespace Infragistics.Win.UltraWinSchedule
{
	#region MonthViewMultiEventManager
	/// <summary>
	/// Used to selectively disable events for the UltraMonthViewMulti.
	/// </summary>
	/// <remarks>
	///	<para class="body">
	///	ObjectModelEventManager class allows to control the firing of events at the event 
	///	group or individual event level. The default is for all events to be enabled (fired) 
	///	for both the instances of the UltraMonthViewMulti control and for the embeddable UIElements
	///	that this object supports. You can customize the behavior by:
	///	<ol>
	///	<li>Disabling the entire group of events affecting the UltraMonthViewMulti control and 
	///	all it's associated embeddable UIElements. Setting the <b>AllEventsEnabled</b> property
	///	of the UltraMonthViewMulti control <b>EventManager</b> property to false will disable all events, ie.
	///	 </p>
	///<p>this.monthViewMulti.EventManager.AllEventsEnabled = false;<p></li>
	///
	///	<li>Disabling individual groups of events affecting the UltraMonthViewMulti control and 
	///	all it's associated embeddable UIElements. You can do this by using using the member 
	///	<b>MonthViewMultiEventGroups</b> enum, and setting the <b>EventManager<b> member IsEnabled
	///	and SetEnabled apis, such as
	///	 </p>
	///
	///<p>this.monthViewMulti.EventManager.SetEnabled( MonthViewMultiEventGroups.BeforeEvents, false );</p>
	///<p>this.monthViewMulti.EventManager.SetEnabled( MonthViewMultiEventGroups.AfterEvents, false );<p></li>
	///
	///	<li>Disabling individual events affecting the UltraMonthViewMulti control and all 
	///	it's associated embeddable UIElements. You can do this by using using the member 
	///	<b>MonthViewMultiEventIds</b> enum, and setting the <b>EventManager<b> member IsEnabled
	///	and SetEnabled apis, such as
	///	 </p>
	///<p>this.monthViewMulti.EventManager.SetEnabled( MonthViewMultiEventIds.BeforeMonthScroll, false );</p>
	///<p>this.monthViewMulti.EventManager.SetEnabled( MonthViewMultiEventIds.AfterMonthScroll, false );<p></li>
	///
	///	<li>You can also combine above three types of enabling\disabling code before the initilization
	///	of the UltraCalendarInfo and UltraMonthViewMulti controls. This will ensure that the events signaled 
	///	during the initial initialization will first be enabled\disabled, ie:</p>
	///
	///	<p>// create UltraCalendarInfo and UltraMonthViewMulti controls
	///	<br>this.calendarInfo = new UltraCalendarInfo();
	///	<br>this.monthViewMulti = new UltraMonthViewMulti();
	/// 
	///	<br>// don't allow any events to be fired
	///	<br>this.monthViewMulti.EventManager.AllEventsEnabled = false;
	/// 
	///	<br>// Enable only AfterMonthScroll
	///	<br>this.monthViewMulti.EventManager.SetEnabled( MonthViewMultiEventIds.AfterMonthScroll, true );
	///	</p>
	///
	///	This is necessary since events like BeforePerformAction and BeforeMonthScroll are signaled
	///	from within the DoInitialize method of the UltraMonthViewMulti and WinMonthViewMulti ui components
	///	<br>
	///</ol>
	///</para>
	/// <para class="note"><b>Note:</b> On their own, some of the events in the <b>MonthViewMultiEventGroups</b> and 
	///	<b>MonthViewMultiEventIds</b> enums do not appear to have any immediate end-user functionality because 
	///	they are supposed to be used in conjunction with other events. For example, the after events can not 
	///	function without the corresponding before event so disabling the before event effectively disables 
	///	the after event as well.
	///	</para>
	/// </remarks>
	/// 
	public class MonthViewMultiEventManager : EventManagerBase
	{
		private UltraMonthViewMulti monthViewMulti = null;

		#region MonthViewMultiEventManager - Constructor
		/// <summary>
		/// Creates a new event manager for the specified control.
		/// </summary>
		/// <param name="owningControl"></param>
		public MonthViewMultiEventManager( UltraMonthViewMulti owningControl ) 
			: base( System.Enum.GetValues( typeof(MonthViewMultiEventIds) ).Length )
		{
			this.monthViewMulti = owningControl;
		}

		#endregion // MonthViewMultiEventManager - Constructor

		#region MonthViewMultiEventManager - MonthViewMulti

		/// <summary>
		/// Provides access to the UltraMonthViewMulti control within this event manager.
		/// </summary>
		[ Browsable( false ) ] 
		public UltraMonthViewMulti MonthViewMulti
		{
			get
			{
				return this.monthViewMulti;
			}
		}
		#endregion // MonthViewMultiEventManager - MonthViewMulti

		#region MonthViewMultiEventManager - InProgress

		/// <summary>
		/// Returns true if the event with the specified id is in progress.
		/// </summary>
		public bool InProgress( MonthViewMultiEventIds eventid )
		{
			return base.InProgress( (int) eventid );
		}

		#endregion // MonthViewMultiEventManager - InProgress

		#region MonthViewMultiEventManager - IsEnabled

		/// <summary>
		/// Returns true if the event with the specified id is enabled.
		/// </summary>
		public bool IsEnabled( MonthViewMultiEventIds eventid )
		{
			return base.IsEnabled( (int) eventid );
		}

		/// <summary>
		/// Returns true if the specified event group is enabled. This method returns false
		/// unless ALL events in the group are enabled.
		/// </summary>
		public bool IsEnabled( MonthViewMultiEventGroups group )
		{
			// A group is reported as enabled only when every member is enabled; one disabled event
			// makes the whole group read false.
			switch ( group )
			{
				case MonthViewMultiEventGroups.AllEvents:
					return this.AllEventsEnabled;
				case MonthViewMultiEventGroups.BeforeEvents:
					return this.IsEnabled( BeforeEventIndexes );
				case MonthViewMultiEventGroups.AfterEvents:
					return this.IsEnabled( AfterEventIndexes );
			}
			// Unknown group values assert in debug builds and read as disabled in release builds.
			Debug.Fail("Uknown group");
			return false;
		}
		#endregion // MonthViewMultiEventManager - IsEnabled

		#region MonthViewMultiEventManager - SetEnabled

		/// <summary>
		/// Enables or disables the event with the specified id.
		/// </summary>
		public void SetEnabled( MonthViewMultiEventIds eventid, bool enabled )
		{
			base.SetEnabled( (int) eventid, enabled );
		}


		/// <summary>
		/// Enables or disables a group of events.
		/// </summary>
		public void SetEnabled(MonthViewMultiEventGroups group, bool enabled )
		{
			// Setting a group writes each member id individually, so a later per-event SetEnabled
			// call can still override single events.
			switch ( group )
			{
				case MonthViewMultiEventGroups.AllEvents:
					this.AllEventsEnabled = enabled;
					break;
				case MonthViewMultiEventGroups.BeforeEvents:
					this.SetEnabled( BeforeEventIndexes, enabled );
					break;	
				case MonthViewMultiEventGroups.AfterEvents:
					this.SetEnabled( AfterEventIndexes, enabled );
					break;
				// Unknown group values assert in debug builds and are otherwise ignored.
				default:
					Debug.Fail("Unknown group" );
					break;
			}
		}


		#endregion // MonthViewMultiEventManager - SetEnabled

		#region MonthViewMultiEventManager - BeforeEventIndexes

		/// <summary>
		/// Returns an array of indexes for the 'before' events.
		/// </summary>
		private static int[] beforeEventIndexes = null; 

		/// <summary>
		/// The id list is built once and shared by all instances. Adding a new before event id
		/// means adding it here, or group enable and disable calls will not reach it.
		/// </summary>
		protected int[] BeforeEventIndexes
		{
			get
			{
				if ( beforeEventIndexes == null )
					beforeEventIndexes = new int[]
						{
							(int) MonthViewMultiEventIds.BeforeMonthViewMultiPerformAction,
							(int) MonthViewMultiEventIds.BeforeMonthScroll,
							(int) MonthViewMultiEventIds.BeforeDisplayMonthPopup,
							(int) MonthViewMultiEventIds.BeforeMonthPopupClosed,
							(int) MonthViewMultiEventIds.BeforeDayToolTip
						};
				return beforeEventIndexes;
			}
		}
		#endregion // MonthViewMultiEventManager - BeforeEventIndexes

		#region MonthViewMultiEventManager - AfterEventIndexes

		/// <summary>
		/// Returns an array of indexes for the 'after' events.
		/// </summary>
		private static int[] afterEventIndexes = null; 

		/// <summary>
		/// The id list is built once and shared by all instances. Adding a new after event id means
		/// adding it here, or group enable and disable calls will not reach it.
		/// </summary>
		protected int[] AfterEventIndexes
		{
			get
			{
				if ( afterEventIndexes == null )
					afterEventIndexes = new int[]
						{
							(int) MonthViewMultiEventIds.AfterMonthViewMultiPerformAction,
							(int) MonthViewMultiEventIds.AfterMonthScroll,
							(int) MonthViewMultiEventIds.AfterDisplayMonthPopup,
							(int) MonthViewMultiEventIds.AfterMonthPopupClosed,
							(int) MonthViewMultiEventIds.AfterDayRangeChanged
						};
				return afterEventIndexes;
			}
		}

		#endregion // MonthViewMultiEventManager - AfterEventIndexes

		#region MonthViewMultiEventManager - internal methods

		/// <summary>
		/// Increments the #InProgress counter for the specified event. Should
		/// only be used when first attempting to fire the event since it 
		/// assumes the event was on at the time of the attempt.
		/// </summary>
		internal void IncrementInProgress( MonthViewMultiEventIds eventid )
		{
			// Each increment must be paired with DecrementInProgress once the event has finished
			// firing, or InProgress stays true for that id.
			this.IncrementInProgress( (int) eventid );
		}

		/// <summary>
		/// Decrements the #InProgress counter for the specified event, should
		/// only be used when checking if an event is in progress.
		/// </summary>
		internal void DecrementInProgress( MonthViewMultiEventIds eventid )
		{
			this.DecrementInProgress( (int) eventid );
		}

		/// <summary>
		/// Returns true if an event may be fired based on the enabled criteria. Should
		/// only be called when attempting to fire the event.
		/// </summary>
		public bool CanFireEvent( MonthViewMultiEventIds eventid )
		{
			// Firing is gated only on the enabled flags; whether the event is already in progress
			// does not block a nested fire.
			return this.IsEnabled( eventid );
		}

		#endregion // MonthViewMultiEventManager - internal methods


	}

	#endregion MonthViewMultiEventManager


	#region DayTooltip Event

	// Added tooltipping in month view with underlying outlook like
	// tooltip of the calendar.
	//
	/// <summary>
	/// Event args for DayToolTip event. This event is fired before displaying
	/// a tooltip over a given day. 
	/// </summary>
	public class DayToolTipEventArgs : CancelEventArgs
	{
		#region DayToolTip Private Vars

		// Fields which hold constructor parameter values
		//
		private string		    toolTip							= string.Empty;
		/// <summary>
		/// DateTime.Today is only a placeholder default; the constructor always overwrites it.
		/// </summary>
		private DateTime		date							= DateTime.Today;
		private UltraMonthViewMultiBase monthViewMulti          = null;

		// Additional fields
		//
		private Day             day                             = null;

		#endregion // DayToolTip Private Vars

		#region DayToolTip Constructor
		/// <summary>
		/// DayToolTip event constructor.
		/// </summary>
		/// <param name="date">Calendar date for which to provid tooltip.</param>
		/// <param name="message">Tooltip text.</param>
		/// <param name="owningControl"></param>
		public DayToolTipEventArgs( DateTime date, string message, UltraMonthViewMultiBase owningControl )
		{
			// The owning control is required because Day later reads CalendarInfo from it.
			if ( null == owningControl )
				throw new ArgumentNullException( );

			this.date			= date;
			this.toolTip		= message;
			this.monthViewMulti = owningControl;
		}

		#endregion // DayToolTip Constructor

		#region DayToolTip Properties

		/// <summary>
		/// This is the tooltip text that will be displayed over the day. Default
		/// value is set to an empty string.
		/// </summary>
		public string ToolTip
		{
			get
			{
				return this.toolTip;
			}
			set
			{
				this.toolTip = value;
			}
		}

		/// <summary>
		/// The Date of the day over which tooltip is going to be displayed.
		/// </summary>
		public DateTime Date
		{
			get
			{
				return this.date;
			}
		}

		/// <summary>
		/// Day object that represents the date. This works like 
		/// UltraMonthViewMultiBase.CalendarInfo.GetDay( this.Date ) except that the 
		/// day returned is cached and the returned day will always have 
		/// things like Holiday flags resolved. I.e. there is no need to 
		/// check this.Date for whethe it's a holiday since day will have
		/// the IsHoliday flag set appropriately.
		/// </summary>
		public Day Day
		{
			get
			{
				// The day is looked up on first access and cached, so repeated handler reads share
				// one Day instance. Passing true requests a day with its flags resolved.
				if ( null == this.day )
					this.day = this.monthViewMulti.CalendarInfo.GetDay( this.date, true );
				return this.day;
			}
		}

		#endregion // DayToolTip Properties


	}
	#endregion DayTooltip Event

	#region BeforeMonthScrollEventArgs
	/// <summary>
	/// Event args for the BeforeMonthScroll event. This event is fired when the user or a script tries to scroll 
	/// the calendar either with the scrollbar or with the API functions like ScrollPreviousWeek. You can later 
	/// verify whether NewFirstDay is within valid range and/or cancel scrolling operation performed by the user. 
	/// </summary>
	public class BeforeMonthScrollEventArgs: CancelEventArgs
	{
		#region BeforeMonthScrollEventArgs Private Vars

		// Fields which hold constructor parameter values
		//
		private Month newFirstMonth = null;

		#endregion // BeforeMonthScrollEventArgs Private Vars

		#region BeforeMonthScrollEventArgs Constructor
		/// <summary>
		/// Constructor for BeforeMonthScrollEventArgs
		/// </summary>
		/// <param name="newFirstMonth"></param>
		public BeforeMonthScrollEventArgs( Month newFirstMonth )
		{
			// The constructor accepts null, but the setter refuses it, so a handler can replace
			// the month but cannot clear it.
			this.newFirstMonth = newFirstMonth;
		} 
		

		#endregion //BeforeMonthScrollEventArgs Constructor

		#region BeforeMonthScrollEventArgs Properties

		/// <summary>
		/// Date below represents the start date that the calendar is going to scroll to if the 
		/// event is not canceled. You can modify this value if necessary.
		/// </summary>
		public Month NewFirstMonth
		{
			get
			{
				return this.newFirstMonth;
			}
			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}
				this.newFirstMonth = value;
			}
		}
		#endregion // BeforeMonthScrollEventArgs Properties
	}

	#endregion BeforeMonthScrollEventArgs

	#region BeforeDisplayMonthPopupEventArgs
	/// <summary>
	/// Event args for the BeforeDisplayMonthPopup event.
	/// </summary>
	public class BeforeDisplayMonthPopupEventArgs : CancelEventArgs
	{
		#region BeforeDisplayMonthPopupEventArgs Private Vars

		private Month month = null;

		#endregion // BeforeDisplayMonthPopupEventArgs Private Vars

		#region BeforeDisplayMonthPopupEventArgs Constructors
		
		/// <summary>
		/// Constructor for BeforeDisplayMonthPopup event arguments.
		/// </summary>
		/// <param name="monthClickedOn">The date at which the user clicked.</param>
		public BeforeDisplayMonthPopupEventArgs( Month monthClickedOn )
		{
			// A popup always needs a month to open on, so null is rejected here.
			if ( null == monthClickedOn )
				throw new ArgumentNullException( );

			this.month = monthClickedOn;
		}

		#endregion // BeforeDisplayMonthPopupEventArgs Constructors

		#region BeforeDisplayMonthPopupEventArgs Properties

		/// <summary>
		/// VisibleMonth at which the user clicked.
		/// </summary>
		public Month Month
		{
			get
			{
				return this.month;
			}
		}

		#endregion // BeforeDisplayMonthPopupEventArgs Properties
	}
	#endregion BeforeDisplayMonthPopupEventArgs

	#region AfterDisplayMonthPopupEventArgs
	/// <summary>
	/// Event args for the AfterDisplayMonthPopup event.
	/// </summary>
	
	public class AfterDisplayMonthPopupEventArgs : EventArgs
	{
		#region AfterDisplayMonthPopupEventArgs Private Vars

		private Month monthClickedUpon = null;
		private Month monthToScrollTo = null;

		#endregion // AfterDisplayMonthPopupEventArgs Private Vars

		#region AfterDisplayMonthPopupEventArgs Constructors

		/// <summary>
		/// Constructor for AfterDisplayMonthPopup event arguments.
		/// </summary>
		/// <param name="monthClickedOn">The date at which the user clicked.</param>
		/// <param name="monthScrollingTo"></param>
		public AfterDisplayMonthPopupEventArgs( Month monthClickedOn, Month monthScrollingTo )
		{
			if ( null == monthClickedOn )
				throw new ArgumentNullException( );

			this.monthClickedUpon = monthClickedOn;
			// The scroll target may be null; only the clicked month is required.
			this.monthToScrollTo  = monthScrollingTo;
		}

		#endregion // AfterDisplayMonthPopupEventArgs Constructors

		#region AfterDisplayMonthPopupEventArgs Properties

		/// <summary>
		/// VisibleMonth at which the user clicked.
		/// </summary>
		public Month Month
		{
			get
			{
				return this.monthClickedUpon;
			}
		}

		/// <summary>
		/// The month that will eventually be popped up. If the calendar decided not to
		/// change the first the first visible month then this is the same as the #Month.
		/// Otherwise it is the month that will be the first visible month once the calendar
		/// scrolls.
		/// </summary>
		public Month MonthScrollingTo
		{
			get
			{
				return this.monthToScrollTo;
			}
		}

		#endregion // AfterDisplayMonthPopupEventArgs Properties
	}
	#endregion AfterDisplayMonthPopupEventArgs

	#region CancelableUIElementEventArgs
	/// <summary>
	/// Event args used with the BeforeMonthPopupClosed event.
	/// </summary>
	public class CancelableUIElementEventArgs : CancelEventArgs
	{
		#region CancelableUIElementEventArgs Private Vars

		// Fields which hold constructor parameter values.
		//
		private UIElement element = null;

		#endregion // CancelableUIElementEventArgs Private Vars

		#region CancelableUIElementEventArgs Constructor
		/// <summary>
		/// Constructor for CancelableUIElementEventArgs
		/// </summary>
		/// <param name="element">element</param>
		public CancelableUIElementEventArgs( UIElement element ) 
		{
			// The element is stored as given, and null is accepted.
			this.element = element;
		}
		#endregion // CancelableUIElementEventArgs Constructor

		#region CancelableUIElementEventArgs Properties

		/// <summary>
		/// UIElementthat received the mouse click.
		/// </summary>
		public UIElement UIElement 
		{
			get
			{
				return this.element;
			}
		}
		#endregion //CancelableUIElementEventArgs Properties
	}
	#endregion CancelableUIElementEventArgs

	#region BeforeMonthViewMultiPerformActionEventArgs

	/// <summary>
	/// Event args for the BeforeMonthViewMultiPerformAction event. This event is fired when
	/// any action such as DropAction, BeginEdit, EndEdit is initiated. This
	/// event can be used to perform custom verification on the involved actions.
	/// </summary>
	public class BeforeMonthViewMultiPerformActionEventArgs : CancelEventArgs
	{
		#region BeforeMonthViewMultiPerformActionEventArgs Private Vars

		private MonthViewMultiAction action;

		#endregion // BeforeMonthViewMultiPerformActionEventArgs Private Vars

		#region BeforeMonthViewMultiPerformActionEventArgs Constructor
		/// <summary>
		/// Constructor for BeforeMonthViewMultiPerformActionEventArgs
		/// </summary>
		/// <param name="action"></param>
		public BeforeMonthViewMultiPerformActionEventArgs( MonthViewMultiAction action )
		{
			this.action = action;
		}
		#endregion
		#region BeforeMonthViewMultiPerformActionEventArgs Properties

		/// <summary>
		/// The action to be performed.
		/// </summary>
		public MonthViewMultiAction Action
		{
			get
			{
				return this.action;
			}
		}

		#endregion // BeforeMonthViewMultiPerformActionEventArgs Properties
	}

	#endregion BeforeMonthViewMultiPerformActionEventArgs

	#region AfterMonthViewMultiPerformActionEventArgs

	/// <summary>
	/// Event args for the AfterMonthViewMultiPerformAction event. This event is fired after
	/// any action, such as DropAction, BeginEdit, EndEdit, is performed.
	/// </summary>
	public class AfterMonthViewMultiPerformActionEventArgs : EventArgs
	{
		#region AfterMonthViewMultiPerformActionEventArgs Private Vars
		private MonthViewMultiAction action;
		#endregion // AfterMonthViewMultiPerformActionEventArgs Private Vars

		#region AfterMonthViewMultiPerformActionEventArgs Constructor
		/// <summary>
		/// Constructor for AfterMonthViewMultiPerformActionEventArgs
		/// </summary>
		/// <param name="action"></param>
		public AfterMonthViewMultiPerformActionEventArgs( MonthViewMultiAction action )
		{
			this.action = action;
		}
		#endregion // AfterMonthViewMultiPerformActionEventArgs Constructor

		#region AfterMonthViewMultiPerformActionEventArgs Properties

		/// <summary>
		/// The action that was performed.
		/// </summary>
		public MonthViewMultiAction Action
		{
			get
			{
				return this.action;
			}
		}

		#endregion //AfterMonthViewMultiPerformActionEventArgs Properties
	}

	#endregion AfterMonthViewMultiPerformActionEventArgs

}
