#region Using directives

using System;
using System.Collections;
using System.Windows.Forms;
using System.Diagnostics;

using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinScrollBar;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Shared;

using Infragistics.Win.UltraWinSchedule.Design;

using Infragistics.Win.UltraWinSchedule.MonthViewSingle;

#endregion Using directives

namespace Infragistics.Win.UltraWinSchedule
{	
	public abstract partial class UltraMonthViewSingleBase
	{
		#region Default Values

		private static readonly ActivityDisplayStyleEnum defaultActivityDisplayStyle = ActivityDisplayStyleEnum.All;
		private static readonly bool defaultAppointmentEndTimeVisible = false;
		private static readonly UIElementBorderStyle defaultBorderStyle = UIElementBorderStyle.Default;
		private static readonly UIElementBorderStyle defaultBorderStyleDay = UIElementBorderStyle.Default;
		private static readonly DayDisplayStyleEnum defaultDayDisplayStyle = DayDisplayStyleEnum.Auto;
		private static readonly bool defaultScrollbarVisible = true;
		private static readonly int defaultScrollChangeSmall = 1;
		private static readonly TimeDisplayStyleEnum defaultTimeDisplayStyle = TimeDisplayStyleEnum.Time12Hour;
		private static readonly bool defaultAutoAppointmentDialog = true;
		private static readonly TipStyleActivity defaultTipStyleActivity = TipStyleActivity.All;
		private static readonly ShowEditorButtons defaultShowEditorButtons = ShowEditorButtons.EditModeOnly;
		private static readonly int defaultMaximumOwnersInView = 1;
		private static readonly int maximumOwnersInView_MinValue = 1;
		private static readonly OwnerDisplayStyle defaultOwnerDisplayStyle = OwnerDisplayStyle.Merged;
		private static readonly OwnerNavigationStyle defaultOwnerNavigationStyle = OwnerNavigationStyle.DropDown;

		#endregion Default Values

		#region Layout Constants

		internal static readonly int INTER_OWNER_HORIZONTAL_SPACING = 6;
		internal static readonly int OWNER_HEADER_VERTICAL_PADDING = 4;
		internal static readonly int defaultPadding = 2;
		internal static readonly int headerPadding = 6;
		internal static readonly int clockImageSize = 16;
		internal static readonly int appointmentPadding = 3;
		internal static readonly int notePadding = 3;
		internal static readonly int holidayPadding = 3;
		internal static readonly int dayNumberHeightPadding = 4;
		internal static readonly int interActivityPadding = 1;
		internal static readonly int dayNumberBorderPadding = 1;
		internal static readonly int activityBorderPadding = 1;
		internal static readonly int editTimerInterval = 500;

		#endregion Layout Constants

		#region Nested Class: BaseMonthViewSingleAccessibleObject
        
		/// <summary>
		/// A base class implementation of the AccessibleObject for a UltraMonthViewSingle.
		/// </summary>
		protected internal abstract class MonthViewSingleAccessibleObjectBase : Infragistics.Win.UltraControlBase.UltraControlAccessibleObject
		{
			#region Member Variables

			private UltraMonthViewSingleBase monthViewSingleBase; 

			#endregion Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new instance of <see cref="MonthViewSingleAccessibleObjectBase"/>.
			/// </summary>
			/// <param name="monthViewSingleBase">The associated UltraMonthViewSingleBase instance.</param>
			public MonthViewSingleAccessibleObjectBase(UltraMonthViewSingleBase monthViewSingleBase) : base(monthViewSingleBase)
			{
				this.monthViewSingleBase = monthViewSingleBase;
			}
            
			#endregion Constructor

			#region Base Class Overrides

			#region GetChild
            
			/// <summary>
			/// Retrieves the specified child object of the current AccessibleObject.
			/// </summary>
			/// <param name="index">The zero-based child index.</param>
			/// <returns>The specified child object of the current AccessibleObject.</returns>
			public override AccessibleObject GetChild(int index)
			{
				// index 0: the active day child
				if (0 == index) return this.GetActiveDayAccessibleInstance();
				// Child 0 is always the active day, so every later slot is shifted down by one
				// before the remaining children are matched; removing this decrement would make
				// each index resolve to the child after the one asked for.
				--index;

				if (null == this.monthViewSingleBase.UIElement)
					return null;

				if (this.AreOwnerScrollButtonsVisible)
				{
					// index 0 and 1: the scroll left and scroll right buttons
					if (0 == index)
						return this.monthViewSingleBase.GetOwnerHeaderScrollButtonAccessibleObject(true);
					if (1 == index)
						return this.monthViewSingleBase.GetOwnerHeaderScrollButtonAccessibleObject(false);

					// The two owner scroll buttons take the next two slots, so the index is
					// rebased past them before the owner or day grouping slots are tested.
					index -= 2;
				}

				// Merged owners share one day grouping element that takes a single slot; separate
				// owners take one slot each, followed by an optional owner scroll bar.
				if (OwnerDisplayStyle.Merged == this.monthViewSingleBase.OwnerDisplayStyle)
				{
					// index 0: the day grouping
					if (0 == index)
					{
						UIElement element = this.monthViewSingleBase.UIElement.GetDescendant(this.DayGroupingUIElementType);

						if (null != element)
							return element.AccessibilityInstance;
					}

					// This decrement also runs when slot 0 found no day grouping element, so that
					// slot returns null here instead of being taken by the activities child.
					index--;
				}
				else
				{
					// index [0, VisibleOwnerCountResolved): the owners child(ren)
					int visibleOwnerCount = this.MonthViewSingleBase.VisibleOwnerCountResolved;
					if (index < visibleOwnerCount)
					{
						// Get the index-th visible owner.
						Owner owner = this.MonthViewSingleBase.GetOwnersInView()[index];

						// Get  a reference to the owner element associated with the owner
						UIElement ownerElement = this.monthViewSingleBase.UIElement.GetDescendant(typeof(OwnerUIElement), owner);

				if (null != ownerElement)
							return ownerElement.AccessibilityInstance;
					}

					// The owner slots are always subtracted, even if the requested owner element
					// was not found, so the indices of the scroll bar, activities and vertical
					// scroll bar do not move when an owner has no element.
					index -= visibleOwnerCount;

					if (this.IsOwnerScrollBarVisible)
					{
						// index VisibleOwnerCountResolved + 0: the horizontal scroll bar
						if (0 == index)
							return this.GetOwnerScrollBarAccessibilityInstance();

						index--;
					}
				}

				// index VisibleOwnerCountResolved + IsOwnerScrollBarVisible + 0: the activities child
				if (0 == index)
					return this.monthViewSingleBase.ActivitiesAccessibleObject;

				index--;

				// index VisibleOwnerCountResolved + IsOwnerScrollBarVisible + 1: the vertical scroll bar
				if (0 == index)
					return this.GetVerticalScrollBarAccessibilityInstance();
				
				return null;
			}
            
			#endregion //GetChild

			#region GetChildCount
            
			/// <summary>
			/// <para>Retrieves the number of children belonging to an accessible object.</para>
			/// </summary>
			/// <returns>The number of children belonging to an object.</returns>
			public override int GetChildCount()
			{
				// In merged mode the children are the active day, the day grouping, the activities
				// and the vertical scroll bar, so the count stays at 4 however many owners there
				// are.
				if (OwnerDisplayStyle.Merged == this.monthViewSingleBase.OwnerDisplayStyle)
					return 4;

				int numOwnerChildren = this.MonthViewSingleBase.VisibleOwnerCountResolved;
				// This counts the owner scroll bar when it is visible, plus the active day slot
				// that GetChild always reserves at index 0. For example, 3 visible owners with a
				// scroll bar and no scroll buttons give 3 + 0 + 2 + 1 + 1 = 7.
				int numOwnerSplitterChildren = this.IsOwnerScrollBarVisible ? 2 : 1;
				int numButtons = this.AreOwnerScrollButtonsVisible ? 2 : 0;

				// 1: the activities child, 1: the vertical scrollbar
				return numOwnerChildren + numButtons + numOwnerSplitterChildren + 1 + 1;
			}
            
			#endregion //GetChildCount

			#region GetFocused

			/// <summary>
			/// Returns the currently focused child, if any. Returns null if this object itself is focused.
			/// </summary>
			public override System.Windows.Forms.AccessibleObject GetFocused()
			{
				AccessibleObject focusedChild = null;

				if (this.monthViewSingleBase.Focused) 
				{
					UIElement dayGroupingElement = null;

					// In separate mode only the active owner's element is asked for its focused
					// child; the day grouping lookup is skipped, so when that owner reports
					// nothing the control itself is returned.
					if (monthViewSingleBase.OwnerDisplayStyle == OwnerDisplayStyle.Separate)
					{
						// Get the element for the active owner.
						OwnerUIElement ownerElement = this.monthViewSingleBase.UIElement.GetDescendant(typeof(OwnerUIElement), this.monthViewSingleBase.ActiveOwner) as OwnerUIElement;

						// If we can get the accessibility instance for the owner element,
						// get it's focused child.
						if (ownerElement != null && ownerElement.AccessibilityInstance != null)
						{
							focusedChild = ownerElement.AccessibilityInstance.GetFocused();

							if (focusedChild != null)
								return focusedChild;
						}
					}
					else
						dayGroupingElement = this.monthViewSingleBase.UIElement.GetDescendant(this.DayGroupingUIElementType);

					// If we were unable to get the focused child from the child owner element
					// then try to get the child from the day grouping element.
					if (dayGroupingElement != null && dayGroupingElement.AccessibilityInstance != null)
					{
						focusedChild = dayGroupingElement.AccessibilityInstance.GetFocused();
						if (focusedChild != null)
							return focusedChild;
					}

					// When the control has focus but no child reports focus, the control's own
					// accessible object counts as the focused one.
					return this;
				}
				else
					return base.GetFocusedChildControl();
			}

			#endregion // GetFocused

			#region GetSelected

			/// <summary>
			/// Returns selected children, if any exist.
			/// </summary>
			public override System.Windows.Forms.AccessibleObject GetSelected()
			{
				AccessibleObject selectedChild = null;

				if (this.monthViewSingleBase.Focused)
				{
					UIElement dayGroupingElement = null;

					// Get the element for the active owner.
					if (this.monthViewSingleBase.OwnerDisplayStyle == OwnerDisplayStyle.Separate)
					{
						// Get the element for the active owner.
						OwnerUIElement ownerElement = this.monthViewSingleBase.UIElement.GetDescendant(typeof(OwnerUIElement), this.monthViewSingleBase.ActiveOwner) as OwnerUIElement;

						// If we can get the accessibility instance for the owner element,
						// get it's focused child.
						if (ownerElement != null && ownerElement.AccessibilityInstance != null)
						{
							selectedChild = ownerElement.AccessibilityInstance.GetSelected();

							if (selectedChild != null)
								return selectedChild;
						}
					}
					else
						dayGroupingElement = this.monthViewSingleBase.UIElement.GetDescendant(this.DayGroupingUIElementType);

					// If we were unable to get the focused child from the child owner element
					// then try to get the child from the day grouping element.
					if (dayGroupingElement != null && dayGroupingElement.AccessibilityInstance != null)
					{
						selectedChild = dayGroupingElement.AccessibilityInstance.GetSelected();
						if (selectedChild != null)
							return selectedChild;
					}

					return this;
				}
				else
					return base.GetFocusedChildControl();
			}

			#endregion // GetSelected
			
			#region HitTest
            
			/// <summary>
			/// Returns the accessible child corresponding to the specified screen coordinates.
			/// </summary>
			/// <param name="x">The client horizontal screen coordinate.</param>
			/// <param name="y">The client vertical screen coordinate.</param>
			/// <returns>The AccessibleObject for the child at the specified location.</returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				// Hosted child controls are tested first so that they win over the UI elements
				// drawn underneath them.
				AccessibleObject hitTestResult = this.GetChildControlAccessibleObject(x, y);
				if (hitTestResult != null)
					return hitTestResult;

				// Derived classes get a chance before the base hit test so that they can claim
				// areas the base would report as this object.
				hitTestResult = this.HitTestSpecial(x, y);
				if (hitTestResult != null)
					return hitTestResult;

				hitTestResult = base.HitTest(x, y);
				// The base result is used only when it found something other than this object;
				// otherwise the hit is resolved against the element tree below.
				if (hitTestResult != this)
					return hitTestResult;

				UltraMonthViewSingleBase owner = this.Owner as UltraMonthViewSingleBase;
				if (owner == null)
					return null;

				UIElement element = owner.UIElement;
				if (null == element)
					return null;

				// The UIElement hit test returns the deepest element's accessible object at the
				// point.
				return element.HitTest(x, y);
			}
            
			#endregion //HitTest

			#region Name
            
			/// <summary>
			/// <para>Gets or sets the name of the control used by accessibility client programs.</para>
			/// </summary>
			/// <value>A string representing the name. The default is the name of the accessible object.</value>
			public override string Name
			{
				get
				{
					string name = base.Name;
					if (name != null && name.Length > 0)
						return name;

					// An empty name is reported as null, so clients see no name rather than an
					// empty string.
					return null;
				}
				set
				{
					base.Name = value;
				}
			}    
			#endregion //Name

			#region Navigate
            
			/// <summary>
			/// <para>Navigates to another accessible object.</para>
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>The <see cref="AccessibleObject"/> that was navigated to.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				switch (navdir)
				{
					case AccessibleNavigation.FirstChild:
						// Child 0 is the active day and can be null when the control lacks focus,
						// so FirstChild starts at slot 1 instead.
						return this.GetChild(1);

					case AccessibleNavigation.LastChild:
						// The activities object is returned directly rather than GetChild(count -
						// 1), which would be the vertical scroll bar.
						return this.monthViewSingleBase.ActivitiesAccessibleObject;
				}

				return base.Navigate(navdir);
			}
            
			#endregion //Navigate

			#region Role
            
			/// <summary>
			/// <para>Gets the role of this accessible object.</para>
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					// A role set on the control overrides the default Table role.
					if (this.monthViewSingleBase.AccessibleRole != AccessibleRole.Default)
						return base.Role;

					return AccessibleRole.Table;
				}
			} 
			#endregion //Role

			#region State
            
			/// <summary>
			/// <para>Gets the state of this accessible object.</para>
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;
            
					// A disabled control reports only Unavailable; the focus and visibility flags
					// are not evaluated.
					if (!this.monthViewSingleBase.Enabled)
						state |= AccessibleStates.Unavailable;
					else if (this.monthViewSingleBase.Visible)
					{
						state |= AccessibleStates.Focusable;

						if (this.monthViewSingleBase.Focused)
							state |= AccessibleStates.Focused;
					}
					else
						state |= AccessibleStates.Invisible;

					// Empty bounds add Offscreen on top of whichever flags were set above.
					if (this.Bounds.IsEmpty)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}
            
			#endregion //State

			#endregion //Base Class Overrides

			#region Properties

			#region MonthViewSingleBase

			/// <summary>
			/// Returns the associated <see cref="UltraMonthViewSingleBase"/> instance.
			/// </summary>
			public UltraMonthViewSingleBase MonthViewSingleBase
			{
				get { return this.monthViewSingleBase; }
			}

			#endregion MonthViewSingleBase
            
			#region DayGroupingUIElementType

			/// <summary>
			/// Returns the type of the <see cref="DayGroupingUIElementBase"/> derived <see cref="UIElement"/> used by the associated UltraMonthViewSingle.
			/// </summary>
			internal Type DayGroupingUIElementType
			{
				get { return this.monthViewSingleBase.DayGroupingUIElementType; }
			}

			#endregion DayGroupingUIElementType

			#region Private Properties

			#region IsOwnerScrollBarVisible

			/// <summary>
			/// The owner scroll bar exists only in separate mode and only with the Scrollbar or
			/// DropDownAndScrollbar navigation style.
			/// </summary>
			private bool IsOwnerScrollBarVisible
			{
				get
				{
					if (OwnerDisplayStyle.Merged == this.monthViewSingleBase.OwnerDisplayStyle)
						return false;

					return OwnerNavigationStyle.DropDownAndScrollbar == this.monthViewSingleBase.OwnerNavigationStyle ||
						OwnerNavigationStyle.Scrollbar == this.monthViewSingleBase.OwnerNavigationStyle;
				}
			}
            
			#endregion IsOwnerScrollBarVisible

			#region AreOwnerScrollButtonsVisible
            
			/// <summary>
			/// Scroll buttons appear only in separate mode with the ScrollButtons navigation style;
			/// they and the scroll bar never exist together.
			/// </summary>
			private bool AreOwnerScrollButtonsVisible
			{
				get
				{
					if (OwnerDisplayStyle.Merged == this.monthViewSingleBase.OwnerDisplayStyle)
						return false;

					return OwnerNavigationStyle.ScrollButtons == this.monthViewSingleBase.OwnerNavigationStyle;
				}
			}
            
			#endregion AreOwnerScrollButtonsVisible

			#endregion Private Properties

			#endregion Properties

			#region Methods

			#region Private Methods

			#region GetVerticalScrollBarAccessibilityInstance

			private AccessibleObject GetVerticalScrollBarAccessibilityInstance()
			{
				// Only direct children of the control element are searched, so the first scroll
				// bar found at that level is taken as the vertical one; the owner scroll bar sits
				// lower, inside the owner area.
				foreach (UIElement uiElement in this.monthViewSingleBase.UIElement.ChildElements)
				{
					if (uiElement is ScrollBarUIElement)
						return uiElement.AccessibilityInstance;
				}

				return null;
			}
            
			#endregion GetVerticalScrollBarAccessibilityInstance

			#region GetOwnerScrollBarAccessibilityInstance

			private AccessibleObject GetOwnerScrollBarAccessibilityInstance()
			{
				if (!this.IsOwnerScrollBarVisible)
					return null;

				if (this.monthViewSingleBase.UIElement == null)
					return null;

				// The owner scroll bar is looked up inside the owner area so that the vertical
				// scroll bar is not picked up by mistake.
				UIElement uiElement = this.monthViewSingleBase.UIElement.GetDescendant(typeof(OwnerAreaUIElement));
				if (uiElement == null)
					return null;

				uiElement = uiElement.GetDescendant(typeof(ScrollBarUIElement));
				if (uiElement == null)
					return null;

				return uiElement.AccessibilityInstance;
			}
            
			#endregion GetOwnerScrollBarAccessibilityInstance

			#region GetActiveDayAccessibleInstance

			private AccessibleObject GetActiveDayAccessibleInstance()
			{
				// With no focus inside the control there is no active day to report, so
				// GetChild(0) returns null.
				if (!this.monthViewSingleBase.ContainsFocus)
					return null;

				UIElement ownerElement;
				if (OwnerDisplayStyle.Merged == this.monthViewSingleBase.OwnerDisplayStyle)
				{
					// In merged mode, having no active day falls back to the control itself.
					if (null == this.monthViewSingleBase.CalendarInfo.ActiveDay)
						return this;

					ownerElement = this.monthViewSingleBase.UIElement;
				}
				else
				{
					ownerElement = this.monthViewSingleBase.UIElement.GetDescendant(typeof(OwnerUIElement), this.monthViewSingleBase.ActiveOwner);

					// In separate mode, having no active day falls back to the active owner's
					// element, or null when that owner has no element.
					if (null == this.monthViewSingleBase.CalendarInfo.ActiveDay)
					{
						if (null == ownerElement)
							return null;

						return ownerElement.AccessibilityInstance;
					}
				}

				if (null == ownerElement)
					return null;

				UIElement dayGroupingElement = ownerElement.GetDescendant(this.DayGroupingUIElementType);
				if (null == dayGroupingElement)
					return null;

				// The day element is matched by its context, which is the active Day, inside the
				// chosen owner's day grouping.
				DayUIElement activeDayElement = dayGroupingElement.GetDescendant(typeof(DayUIElement), this.monthViewSingleBase.CalendarInfo.ActiveDay) as DayUIElement;
				if (null == activeDayElement)
					return null;

				return activeDayElement.AccessibilityInstance;
			}
            
			#endregion GetActiveDayAccessibleInstance

			#endregion Private Methods

			#region Internal Methods

			#region HitTestSpecial
            
			/// <summary>
			/// Provides a derived class an opportunity to specially handle an accessibility instance retrieval during a hit test.
			/// </summary>
			/// <param name="x">The client horizontal screen coordinate.</param>
			/// <param name="y">The client vertical screen coordinate.</param>
			/// <returns>The derived class can return a non-null instance of an <see cref="AccessibleObject"/> if it wants to handle a particular hit test operation specially.</returns>
			internal virtual AccessibleObject HitTestSpecial(int x, int y)
			{
				return null;
			}
            
			#endregion HitTestSpecial

			#endregion Internal Methods

			#endregion Methods
		}
		#endregion Nested Class: BaseMonthViewSingleAccessibleObject

		#region MonthViewSingleBaseActivitiesAccessibleObject
        
		/// <summary>
		/// The class used to return a AccessibleObject for the activities array list in a month view.
		/// </summary>
		/// <seealso cref="UltraMonthViewSingleBase.MonthViewSingleAccessibleObjectBase"/>
		public class MonthViewSingleBaseActivitiesAccessibleObjectBase : AccessibleObjectWrapper
		{
			// //////////////////////////////////////////////////////////////////
			// member variables
			private UltraMonthViewSingleBase monthViewSingleBase = null;

			// //////////////////////////////////////////////////////////////////
			// constructor
			/// <summary>
			/// Constructor that creates an accessibility instance that references a given <see cref="UltraMonthViewSingleBase"/>
			/// </summary>
			/// <param name="monthViewSingleBase"><see cref="UltraMonthViewSingleBase"/> that owns this instance</param>
			public MonthViewSingleBaseActivitiesAccessibleObjectBase( UltraMonthViewSingleBase monthViewSingleBase )
			{
				if ( monthViewSingleBase == null )
					throw new ArgumentNullException( "monthViewSingleBase" );

				this.monthViewSingleBase = monthViewSingleBase;
			}
			
			// //////////////////////////////////////////////////////////////////
			// base class overrides
			// AccessibleObjct.GetChild
			/// <summary>
			/// Returns a specific child of this accessibility instance
			/// </summary>
			/// <param name="index"><see cref="Activity"/> for month range (using <see cref="ActivitiesArrayList"/>)</param>
			/// <returns><see cref="AccessibleObject"/> for specific <param name="index">Activity</param></returns>
			public override AccessibleObject GetChild( int index )
			{
				ActivitiesArrayList activitiesArrayList = GetActivitiesArrayList();

				// The list is rebuilt on every call, and an index outside 0 to Count - 1 is not
				// range-checked here.
				object activity = activitiesArrayList[ index ];

				return this.monthViewSingleBase.CreateAccessibilityInstance( 
					activity, monthViewSingleBase, this.AccessibleObject, index );
			}
			//
			// AccessibleObject.GetChildCount
			/// <summary>
			/// Returns number of children owned by this accessibility instance
			/// </summary>
			/// <returns>Number of activities visible in month display</returns>
			public override int GetChildCount()
			{
				ActivitiesArrayList activitiesArrayList = GetActivitiesArrayList();
				return activitiesArrayList.Count;
			}   
			//
			// GetMarshallingControl
			/// <summary>
			/// Returns marshalling control to be used for accessibility calls w.r.t this accessibility instance
			/// </summary>
			/// <returns><see cref="UltraMonthViewSingleBase"/></returns>
			protected override System.Windows.Forms.Control GetMarshallingControl()
			{
				return monthViewSingleBase;
			}
			//
			// Name
			/// <summary>
			/// <para>Gets or sets the name of the accessible object.</para>
			/// </summary>
			/// <value>A string representing the name. The default value is "Activities"</value>
			public override string Name
			{
				get 
				{
					string name = base.Name;

					if ( name != null && name.Length > 0 )
						return name;

					return "Activities";
				}
				set 
				{ 
					base.Name = value; 
				} 
			}
			//
			// Navigate
			/// <summary>
			/// Navigates to another accessible object
			/// </summary>
			/// <param name="navdir"><see cref="AccessibleNavigation"/> enum value</param>
			/// <returns><see cref="AccessibleObject"/> to navigate to</returns>
			public override AccessibleObject Navigate( AccessibleNavigation navdir )
			{
				switch ( navdir )
				{
					case AccessibleNavigation.Previous:
						// In merged mode Previous goes to parent slot 1, which is the day
						// grouping.
						if ( this.monthViewSingleBase.OwnerDisplayStyle == OwnerDisplayStyle.Merged )
							return Parent.GetChild(1);
						else
						{
							// In separate mode Previous goes to the last visible owner; if that
							// owner has no element, null is returned.
							Owner ownerLastVisible = this.monthViewSingleBase.GetLastVisibleOwner();
							UIElement ownerElement = monthViewSingleBase.UIElement.GetDescendant( typeof(OwnerUIElement), ownerLastVisible);

							if (ownerElement != null)
								return ownerElement.AccessibilityInstance;
						}
						break;

					case AccessibleNavigation.FirstChild:
						return GetChild( 0 );

					case AccessibleNavigation.LastChild:
						// If there are no activities this asks for index -1, which goes through
						// the same unchecked list lookup.
						return GetChild( GetChildCount() - 1 );
				}

				return null;
			}

			/// <summary>
			/// Parent of this accessible object
			/// </summary>
			/// <value><see cref="AccessibleObject"/></value>
			public override AccessibleObject Parent
			{
				get { return this.monthViewSingleBase.AccessibilityObject; }
			}
			//
			// Role
			/// <summary>
			/// <para>Gets the role of this accessible object. This role is Grouping</para>
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.Grouping;
				}
			} 
			//
			// State
			/// <summary>
			/// <para>Gets the state of this accessible object.</para>
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					// The activities grouping has no bounds of its own and always reports only
					// Offscreen.
					state |= AccessibleStates.Offscreen;

					return state; 			
				}
			} 
			// 
			// //////////////////////////////////////////////////////////////////
			// main functional methods
			/// <summary>
			///  Function to get an <see cref="ActivitiesArrayList"/> for this owner, month, and year
			/// </summary>
			/// <returns><see cref="ActivitiesArrayList"/> </returns>
			ActivitiesArrayList GetActivitiesArrayList()
			{
				// Collect all appts, notes, holidays for current month using owner
				DateTime firstVisibleDate = monthViewSingleBase.GetFirstVisibleDayAsDateTime();
				DateTime lastVisibleDate  = monthViewSingleBase.GetLastVisibleDayAsDateTime();

				// Extend range just for retrieval of appts
				DateTime nCalWorkDayStart;
				DateTime nCalWorkDayEnd;

				UltraCalendarInfo nCal = monthViewSingleBase.CalendarInfo;

				AppointmentsSubsetCollection visibleAppts = null;
				HolidaysSubsetCollection     visibleHols  = null;
				NotesSubsetCollection        visibleNotes = null;

				ActivitiesArrayList automationActivities;

				// Collect all appts, notes, holidays for current month using owner
				nCal.GetLogicalDayExtent( firstVisibleDate, out firstVisibleDate, out nCalWorkDayStart );
				nCal.GetLogicalDayExtent( lastVisibleDate,  out nCalWorkDayEnd,   out lastVisibleDate  );

				visibleAppts = nCal.GetAppointmentsInRange( firstVisibleDate, lastVisibleDate );
				visibleHols  = nCal.GetHolidaysInRange( monthViewSingleBase.GetFirstVisibleDayAsDateTime(), monthViewSingleBase.GetLastVisibleDayAsDateTime() );
				visibleNotes = nCal.GetNotesInRange( monthViewSingleBase.GetFirstVisibleDayAsDateTime(), monthViewSingleBase.GetLastVisibleDayAsDateTime() );

				// The capacity equals the total of the three subsets, so adding them never grows
				// the list.
				automationActivities = new ActivitiesArrayList( 
					visibleAppts.Count + visibleHols.Count + visibleNotes.Count,
					nCal,
					monthViewSingleBase.GetFirstVisibleDayAsDateTime(),
					monthViewSingleBase.GetLastVisibleDayAsDateTime() );

				// Add all activities & sort
				automationActivities.AddAppointments( visibleAppts );
				automationActivities.AddHolidays    ( visibleHols  );
				automationActivities.AddNotes       ( visibleNotes );

				// Sorting is skipped for an empty list; the list is passed as its own comparer.
				if ( automationActivities.Count > 0 )
					automationActivities.Sort( automationActivities );

				return automationActivities;
			}
		}
		#endregion
        
		#region DayAccessibleObjectBase
        
		/// <summary>
		/// Day cells accessibility object.
		/// </summary>
		/// <seealso cref="BaseMonthViewSingleDayAccessibilityMapper"/>
		public class DayAccessibleObjectBase : UIElementAccessibleObject
		{
			#region Member Variables

			private IAccessibleDayUIElement dayUIElement;
 
			#endregion Member Variables

			#region Constructor
            
			/// <summary>
			/// Initializes a new instance of <see cref="DayAccessibleObjectBase"/>.
			/// </summary>
			/// <param name="dayUIElement">An element that implements the <see cref="IAccessibleDayUIElement"/> interface.</param>
			public DayAccessibleObjectBase(IAccessibleDayUIElement dayUIElement) : base(dayUIElement.DayUIElement, AccessibleRole.Grouping, dayUIElement.Day.Date.ToLongDateString())
			{
				if (dayUIElement == null)
					throw new ArgumentNullException("dayUIElement");

				this.dayUIElement = dayUIElement;
			}
            
			#endregion Constructor

			#region Base Class Overrides

			#region GetChild
            
			/// <summary>
			/// Retrieves the specified child object of the current AccessibleObject.
			/// </summary>
			/// <param name="index">The zero-based child index.</param>
			/// <returns>The specifified child object of the current AccessibleObject.</returns>
			public override AccessibleObject GetChild(int index)
			{
				UltraMonthViewSingleBase ownerControl = this.dayUIElement.DayUIElement.Control as UltraMonthViewSingleBase;
				if (ownerControl == null)
					return null;

				// Activity elements are collected anew on each call; an index outside the range
				// returns null.
				UIElement[] childElements = UltraMonthViewSingleBase.GetAccessibleActivityUIElements(this.dayUIElement).ToArray(typeof(UIElement)) as UIElement[];
				if (index < 0 || index > childElements.Length -1)
					return null;

				return UltraMonthViewSingleBase.GetAccessibileObjectForActivity(this.dayUIElement, childElements[index]);
			}

			#endregion //GetChild

			#region GetChildCount
            
			/// <summary>
			/// <para>Retrieves the number of children belonging to an accessible object.</para>
			/// </summary>
			/// <returns>The number of children belonging to an object.</returns>
			public override int GetChildCount()
			{
				UltraMonthViewSingleBase ownerControl = this.dayUIElement.DayUIElement.Control as UltraMonthViewSingleBase;
				if (ownerControl == null)
					return 0;

				ArrayList childElements = UltraMonthViewSingleBase.GetAccessibleActivityUIElements(this.dayUIElement);
				return childElements.Count;
			}

			#endregion //GetChildCount

			#region GetFocused

			/// <summary>
			/// Retrieves the object that has the keyboard focus
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetFocused()
			{
				// A day reports itself as focused only when its own state includes Focused, which
				// comes from day.Activated.
				if ( ( (int)this.State & ( int ) AccessibleStates.Focused ) != ( int ) AccessibleStates.Focused )
					return null;

				return this.AccessibleObject;
			}

			#endregion //GetFocused

			#region GetSelected

			/// <summary>
			/// Returns the selected child(ren).
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetSelected()
			{
				if ( ( (int)this.State & ( int ) AccessibleStates.Selected ) != ( int ) AccessibleStates.Selected )
					return null;

				return this.AccessibleObject;
			}

			#endregion //GetSelected

			#region Parent
            
			/// <summary>
			/// <para>Gets the parent accessible object.</para>
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					if (this.dayUIElement.DayUIElement.Parent == null)
						return null;

					return this.dayUIElement.DayUIElement.Parent.AccessibilityInstance;
				}
			}
            
			#endregion //Parent

			#region Select
            
			/// <summary>
			/// Selects this object.
			/// </summary>
			/// <param name="flags">One or more <see cref="AccessibleSelection"/> values.</param>
			public override void Select(AccessibleSelection flags)
			{
				ISelectionManager element = this.dayUIElement.DayUIElement.Control as ISelectionManager;
				if (element == null)
					return;

				// The flags are applied in order: remove, then take, then extend or add, and
				// finally focus. A combined request therefore unselects first and then selects
				// again.
				bool deselect = AccessibleSelection.RemoveSelection == (AccessibleSelection.RemoveSelection & flags);
				if (deselect)
					element.UnselectItem(this.dayUIElement.DayUIElement.SelectableItem, false);

				bool select = AccessibleSelection.TakeSelection == (AccessibleSelection.TakeSelection & flags);
				if (select)
					element.SelectItem(this.dayUIElement.DayUIElement.SelectableItem, false);
        
				bool extend = AccessibleSelection.ExtendSelection == (AccessibleSelection.ExtendSelection & flags);
				bool addToSelectedItems = AccessibleSelection.AddSelection == (AccessibleSelection.AddSelection & flags);
				// Extending, adding and taking focus work only on the concrete
				// UltraMonthViewSingle; other derived controls stop after the take step.
				UltraMonthViewSingle owner = this.dayUIElement.DayUIElement.Control as UltraMonthViewSingle;
				if (owner == null)
					return;

				if ( extend || addToSelectedItems )
					owner.SelectItem(this.dayUIElement.DayUIElement.SelectableItem, extend, addToSelectedItems );

				bool takeFocus = AccessibleSelection.TakeFocus == (AccessibleSelection.TakeFocus & flags);
				if (takeFocus)
				{
					// ActiveDay is assigned only when it changes, so an unchanged day does not
					// trigger activation again.
					if (owner.CalendarInfo.ActiveDay != this.dayUIElement.Day)
						owner.CalendarInfo.ActiveDay = this.dayUIElement.Day;
				}
			}
            
			#endregion //Select

			#region State
            
			/// <summary>
			/// <para>Gets the state of this accessible object.</para>
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					Day day = dayUIElement.Day;
					AccessibleStates state = AccessibleStates.None;

					UltraMonthViewSingleBase ownerControl = this.dayUIElement.DayUIElement.Control as UltraMonthViewSingleBase;
					if (ownerControl == null)
						return state;

					// A disabled control or disabled day wins over visibility, and a hidden day of
					// the week makes the day Invisible.
					if (!ownerControl.Enabled || !day.Enabled)
						state |= AccessibleStates.Unavailable;
					else if (!ownerControl.Visible || !day.DayOfWeek.Visible)
						state |= AccessibleStates.Invisible;
					else
					{
						state |= AccessibleStates.Selectable;

						state |= AccessibleStates.Focusable;

						if (day.Selected)
							state |= AccessibleStates.Selected;

						if (day.Activated)
							state |= AccessibleStates.Focused;
					}

					if (this.Bounds.IsEmpty)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}
            
			#endregion //State

			#endregion //Base Class Overrides

			#region Methods

			#region GetRelativeDayAccessibleObject

			private AccessibleObject GetRelativeDayAccessibleObject(int offset)
			{
				UltraMonthViewSingle ownerControl = this.dayUIElement.DayUIElement.Control as UltraMonthViewSingle;
				if (ownerControl == null)
					return null;

				// The relative lookup needs the enclosing month area; days outside one return
				// null.
				MonthAreaUIElement monthAreaUIElement = this.dayUIElement.DayUIElement.GetAncestor(typeof(MonthAreaUIElement)) as MonthAreaUIElement;
				if (monthAreaUIElement == null)
					return null;

				return ownerControl.GetRelativeDayAccessibleObject(monthAreaUIElement, this.dayUIElement.Date, offset);
			}

			#endregion //GetRelativeDayAccessibleObject

			#endregion //Methods
			
			#region Properties

			#region DayUIElement

			/// <summary>
			/// Returns the associated <see cref="IAccessibleDayUIElement"/>.
			/// </summary>
			public IAccessibleDayUIElement DayUIElement
			{
				get { return this.dayUIElement; }
			}

			#endregion //DayUIElement

			#endregion //Properties
            
		}
		#endregion //DayAccessibleObjectBase

		#region OwnerAccessibleObjectBase

		/// <summary>
		/// Owner area accessibility object.
		/// </summary>
		/// <seealso cref="BaseMonthViewSingleOwnerAccessibilityMapper"/>
        public partial class OwnerAccessibleObjectBase : UIElementAccessibleObject
        {
			#region Member Variables

			OwnerUIElement ownerUIElement;
 
			#endregion Member Variables

			#region Constructor

			/// <summary>
			/// Initializes a new instance of <see cref="OwnerAccessibleObjectBase"/>.
			/// </summary>
			/// <param name="ownerUIElement"></param>
			public OwnerAccessibleObjectBase(OwnerUIElement ownerUIElement) : base(ownerUIElement, AccessibleRole.Grouping, ownerUIElement.Owner.Name)
			{
				if (ownerUIElement == null)
					throw new ArgumentNullException("ownerUIElement");

				this.ownerUIElement = ownerUIElement;
			}
            
			#endregion Constructor

			#region Base Class Overrides

			#region GetChild
            
			/// <summary>
			/// Retrieves the specified child object of the current AccessibleObject.
			/// </summary>
			/// <param name="index">The zero-based child index.</param>
			/// <returns>The specifified child object of the current AccessibleObject.</returns>
			public override AccessibleObject GetChild(int index)
			{
				UltraMonthViewSingleBase ownerControl = this.ownerUIElement.Control as UltraMonthViewSingleBase;
				if (ownerControl == null)
					return null;

                if (ownerControl.OwnerDisplayStyle == OwnerDisplayStyle.Separate)
                {
					// Only drop-down navigation styles put a drop-down button in the owner header,
					// and it takes slot 0 ahead of the day grouping.
					if (ownerControl.OwnerNavigationStyle == OwnerNavigationStyle.DropDown || ownerControl.OwnerNavigationStyle == OwnerNavigationStyle.DropDownAndScrollbar)
					{
						if (index == 0)
							return GetOwnerHeaderDropDownButtonAccessibleObject();
						--index;
					}
				}

				if (index == 0)
				{
					UIElement dayGroupingElement = this.ownerUIElement.GetDescendant(ownerControl.DayGroupingUIElementType);
					// This assumes the day grouping element exists, although GetChildCount allows
					// for it to be missing.
					return dayGroupingElement.AccessibilityInstance;
				}

				return null;
			}

			#endregion //GetChild

			#region GetChildCount
            
			/// <summary>
			/// <para>Retrieves the number of children belonging to an accessible object.</para>
			/// </summary>
			/// <returns>The number of children belonging to an object.</returns>
			public override int GetChildCount()
			{
				UltraMonthViewSingleBase ownerControl = this.ownerUIElement.Control as UltraMonthViewSingleBase;
				if (ownerControl == null)
					return 0;

				int count = 0;

                if (ownerControl.OwnerDisplayStyle == OwnerDisplayStyle.Separate)
                {
                    if (ownerControl.OwnerNavigationStyle == OwnerNavigationStyle.DropDown || ownerControl.OwnerNavigationStyle == OwnerNavigationStyle.DropDownAndScrollbar)
                        count = 1;
                }

                // The day grouping counts only when the element exists, so the count can be 0 or 1
                // with no drop-down button.
                UIElement dayGrouping = this.ownerUIElement.GetDescendant(ownerControl.DayGroupingUIElementType);

				int numDayGroupingChildren = dayGrouping != null ? 1 : 0;

				return count + numDayGroupingChildren;
			}

			#endregion //GetChildCount

			#region GetFocused

			/// <summary>
			/// Returns the currently active day., if any.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetFocused()
			{
				UltraMonthViewSingleBase ownerControl = this.ownerUIElement.Control as UltraMonthViewSingleBase;
				if (ownerControl == null)
					return null;

				Day activeDay = ownerControl.CalendarInfo.ActiveDay;

				UIElement dayGroupingElement = this.ownerUIElement.GetDescendant(ownerControl.DayGroupingUIElementType);
				if (dayGroupingElement != null && dayGroupingElement.AccessibilityInstance != null)
					return dayGroupingElement.AccessibilityInstance.GetFocused();

                return null;
            }

			#endregion //GetFocused

			#region GetSelected

			/// <summary>
			/// Returns the selected child(ren).
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetSelected()
			{
				UltraMonthViewSingleBase ownerControl = this.ownerUIElement.Control as UltraMonthViewSingleBase;
				if (ownerControl == null)
					return null;

				Day activeDay = ownerControl.CalendarInfo.ActiveDay;

				DayUIElement activationUIElement = this.ownerUIElement.GetDescendant(typeof (DayUIElement), activeDay) as DayUIElement;
				if (activationUIElement != null)
					return activationUIElement.AccessibilityInstance.GetSelected();

				return null;
			}

			#endregion //GetSelected
			
			#region Navigate
            
			/// <summary>
			/// <para>Navigates to another accessible object.</para>
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>The <see cref="AccessibleObject"/> that was navigated to.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				AccessibleNavigation newNavDir = navdir;
                
				switch(navdir)
				{
					case AccessibleNavigation.Up:
						// Up from the first visible owner goes to the left scroll button, and from
						// the last visible owner to the right one; a single visible owner is both,
						// and the first check wins.
						if (this.IsFirstVisibleOwner())
							return GetOwnerHeaderScrollButtonAccessibleObject(true);

						if (this.IsLastVisibleOwner())
							return GetOwnerHeaderScrollButtonAccessibleObject(false);
						break;

					case AccessibleNavigation.Next:
						// Next from the last visible owner leaves the owner row for the
						// activities; otherwise Next is handled as Right.
						if (IsLastVisibleOwner())
							return this.GetActivitiesAccessibleObject();

						newNavDir = AccessibleNavigation.Right;
						break;

					case AccessibleNavigation.Previous:
						// Previous from the first visible owner goes to the right scroll button;
						// otherwise Previous is handled as Left.
						if (this.IsFirstVisibleOwner())
							return GetOwnerHeaderScrollButtonAccessibleObject(false);

						newNavDir = AccessibleNavigation.Left;
						break;
				}

				return base.Navigate(newNavDir);
			}
            
			#endregion //Navigate

			#region Parent
            
			/// <summary>
			/// <para>Gets the parent accessibility object.</para>
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					if (ownerUIElement.Control == null)
						return null;

					return ownerUIElement.Control.AccessibilityObject;
				}
			}
            
			#endregion //Parent

			#region Select
            
			/// <summary>
			/// Selects this object.
			/// </summary>
			/// <param name="flags">One or more <see cref="AccessibleSelection"/> values.</param>
			public override void Select(AccessibleSelection flags)
			{
				if (ownerUIElement.Control == null)
					return;

				// Only TakeFocus has an effect, making this owner the active one; the other
				// selection flags are ignored.
				if (AccessibleSelection.TakeFocus == (AccessibleSelection.TakeFocus & flags))
					((UltraMonthViewSingleBase)ownerUIElement.Control).ActiveOwner = this.ownerUIElement.Owner;
			}
            
			#endregion //Select

			#region State
            
			/// <summary>
			/// <para>Gets the state of this accessible object.</para>
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					UltraMonthViewSingleBase ownerControl = this.ownerUIElement.Control as UltraMonthViewSingleBase;
					if (ownerControl == null)
						return state;

					if (!ownerControl.Enabled)
						state |= AccessibleStates.Unavailable;
					else if (ownerControl.Visible)
					{
						state |= AccessibleStates.Focusable;

						// The active owner is reported as Focused whether or not the control has
						// keyboard focus.
						if (ownerControl.ActiveOwner == this.ownerUIElement.Owner)
							state |= AccessibleStates.Focused;
					}
					else
						state |= AccessibleStates.Invisible;

					if(this.Bounds.IsEmpty)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}
            
			#endregion //State

			#endregion //Base Class Overrides

			#region Methods

			#region Private Methods

			#region GetOwnerHeaderDropDownButtonAccessibleObject

			private AccessibleObject GetOwnerHeaderDropDownButtonAccessibleObject()
			{
				UIElement uiElement = this.ownerUIElement.GetDescendant(typeof(OwnerHeaderDropDownButtonUIElement));
				if (null == uiElement)
					return null;
				
				return uiElement.AccessibilityInstance;
			}
            
			#endregion GetOwnerHeaderDropDownButtonAccessibleObject

			#region IsFirstVisibleOwner

			private bool IsFirstVisibleOwner()
			{
				UltraMonthViewSingleBase ownerControl = this.ownerUIElement.Control as UltraMonthViewSingleBase;

				// Without the control or its element the owner counts as neither first nor last,
				// so navigation falls through to the base.
				if (ownerControl != null && ownerControl.UIElement != null)
				{
					Owner owner        = this.ownerUIElement.Owner;
					Owner ownerFirstVisible = ownerControl.GetFirstVisibleOwner();

					return owner == ownerFirstVisible;
				}

				return false;
			}

			#endregion IsFirstVisibleOwner

			#region IsLastVisibleOwner

			private bool IsLastVisibleOwner()
			{
				UltraMonthViewSingleBase ownerControl = this.ownerUIElement.Control as UltraMonthViewSingleBase;

				if (ownerControl != null && ownerControl.UIElement != null)
				{
					Owner owner        = this.ownerUIElement.Owner;
					Owner ownerLastVisible = ownerControl.GetLastVisibleOwner();

					return owner == ownerLastVisible;
				}

				return false;
			}

			#endregion IsLastVisibleOwner

			#endregion Private Methods

			#endregion //Methods

		}
		#endregion //OwnerAccessibleObjectBase
	}
}
