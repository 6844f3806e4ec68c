using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	/// <summary>
	/// Element that represents a single month displayed by the <see cref="UltraMonthViewMulti"/> control.
	/// </summary>
	public class MonthUIElement : UIElement
	{
        // SSP 5/19/05 - NAS 5.2 Filter Row/Extension of MonthViewSingle
        // Optmization. Added VisibleMonth contetx to avoid re-calculating it.
        // 
        private VisibleMonth visibleMonth = null;

		//This was added by CDS for the presence of appStyling.
		#region CDS Added code
        private UltraMonthViewMultiBase monthViewMulti = null;
		#endregion // CDS Added code

		// We now cache the month from the calendar info so we can check to see if it changed.
		//
		private Month month = null;

		// JDN 11/10/04 Added a reference to the DayAreaUIElement to make for easier calling
		// later on.
		private MonthDayAreaUIElement monthDayAreaUIElement = null;

		// Used to track if we need to recreate the dependent elements.
		//
		private bool displaysLeadingDays = false;
		private bool displaysTrailingDays = false;
		private int metricsVersion = 0;
		private bool hasScrollButton = false;
		private bool hasDayOfWeekHeader = true;
		private bool displaysPlaceHolders = false;

        // MBS 4/15/08 - NA8.2 LevelTree
        private AccessibleObject accessibleObject = null;

		// Tracks the version of the calendar's min/max date range.
		private int minDateMaxDateVersion = 0;

		/// <summary>
		/// Initializes a new <see cref="MonthUIElement"/> for the specified visible month.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="visibleMonth">The visible month represented by this element.</param>
		public MonthUIElement( UIElement parent, VisibleMonth visibleMonth ) : base( parent )
		{
			if( visibleMonth == null )
				throw new ArgumentNullException();

			this.visibleMonth = visibleMonth;
			// The visible month is both cached and set as the primary context, so descendant
			// searches and GetContext can find this element by it.
			this.PrimaryContext = visibleMonth;
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;

			// These cached values are compared later by HasStateChanged to decide whether the
			// child elements must be recreated.
			this.displaysLeadingDays = this.visibleMonth.ShowsLeadingDays;
			this.displaysTrailingDays = this.visibleMonth.ShowsTrailingDays;
			this.metricsVersion = this.monthViewMulti.MetricsVersion;
			this.month = this.visibleMonth.Month;

			// A month carries a scroll button only when headers and scroll buttons are both shown,
			// and it is either the first month or the last month of the top row. For example, in a
			// 3 by 2 grid, index 0 and the month at row 0, column 2 qualify.
			this.hasScrollButton = this.monthViewMulti.MonthHeadersVisible &&
				this.monthViewMulti.ScrollButtonsVisibleResolved &&
				((this.visibleMonth.Index == 0) ||
				(this.VisibleMonth.Row == 0 && this.visibleMonth.Col == this.monthViewMulti.MonthDimensionsResolved.Width - 1));

			this.displaysPlaceHolders = this.monthViewMulti.PlaceHoldersVisible;
			this.hasDayOfWeekHeader = this.visibleMonth.HasDayOfWeekHeader;
		}

		/// <summary>
		/// Re-uses the element to minimize object creation when the visibility state changes.
		/// </summary>
		/// <param name="newContext">The new visibility context.</param>
		internal void Reset( VisibleMonth newContext )
		{
			if( newContext == null )
				throw new ArgumentNullException();

			// The same element is reused for another visible month, so every cached value from the
			// constructor has to be refreshed here too. Otherwise HasStateChanged would compare
			// against stale data.
			this.visibleMonth = newContext;
			this.PrimaryContext = newContext;

			// if the visibility state changed, we need to update the dependent elements
			this.displaysLeadingDays = this.visibleMonth.ShowsLeadingDays;
			this.displaysTrailingDays = this.visibleMonth.ShowsTrailingDays;
			this.metricsVersion = this.monthViewMulti.MetricsVersion;
			this.month = this.visibleMonth.Month;

			// We need to adjust the scroll button state as well since theoretically
			// it could have changed as well.
			//
			this.hasScrollButton = this.monthViewMulti.MonthHeadersVisible &&
				this.monthViewMulti.ScrollButtonsVisibleResolved &&
                    ((this.visibleMonth.Index == 0) ||
                    (this.VisibleMonth.Row == 0 && this.visibleMonth.Col == this.monthViewMulti.MonthDimensionsResolved.Width - 1));
			// Added the following members for additional metrics checking.
			//
			this.displaysPlaceHolders = this.monthViewMulti.PlaceHoldersVisible;
			this.hasDayOfWeekHeader = this.visibleMonth.HasDayOfWeekHeader;
		}

		internal Month Month
		{
			get { return this.month; }
		}

		/// <summary>
		/// Returns true if the element's state changed that required recreating
		/// the child elements.
		/// </summary>
		/// <param name="newVisibleMonth">The visible month to compare the cached state against.</param>
		/// <returns>True if the child elements have to be recreated.</returns>
		internal bool HasStateChanged(VisibleMonth newVisibleMonth)
		{
			// Check if the eliminated ranges have changed.
			UltraCalendarInfo calInfo = this.monthViewMulti != null ? this.monthViewMulti.CalendarInfo : null;
			// When there is no calendar info, the cached version stands in, so this check never
			// reports a change.
			int minDateMaxDateVersion = calInfo != null ? calInfo.MinDateMaxDateVersion : this.minDateMaxDateVersion;

			// if its changed then return true
			if (this.minDateMaxDateVersion != minDateMaxDateVersion)
			{
				// Stores the new version before returning, so a single change in the min/max range
				// triggers only one recreation.
				this.minDateMaxDateVersion = minDateMaxDateVersion;
				return true;
			}

			return
				this.displaysLeadingDays != newVisibleMonth.ShowsLeadingDays ||
				this.displaysTrailingDays != newVisibleMonth.ShowsTrailingDays ||
				this.metricsVersion != this.monthViewMulti.MetricsVersion ||
					// AS 1/3/07
					this.displaysPlaceHolders != this.monthViewMulti.PlaceHoldersVisible ||
					this.hasDayOfWeekHeader != newVisibleMonth.HasDayOfWeekHeader;
		}

		/// <summary>
		/// Returns true if the element positions a scroll button element within itself.
		/// </summary>
		internal bool HasScrollButton
		{
			get { return this.hasScrollButton; }
		}
		
		/// <summary>
		/// Returns the visible month that is being tracked by the control.
		/// </summary>
		public VisibleMonth VisibleMonth
		{
			get { return this.visibleMonth; }
		}
		/// <summary>
		/// Positions the child elements of the <see cref="UIElement"/>.
		/// </summary>
		protected override void PositionChildElements()
		{
			// The old collection is kept so existing children can be pulled out and reused before
			// the collection is cleared.
			UIElementsCollection oldElements = this.ChildElements;

			// JDN 12/14/04 Set ChildElements to null so it will be refreshed
			this.childElementsCollection = null;

			Rectangle workRect = this.RectInsideBorders;

			UltraMonthViewMultiBase.MetricInfo monthMetrics = this.monthViewMulti.MonthSizeInfo;

			// The month header is only positioned when month headers are visible.
			//
			#region MonthHeaders Visibility
			
			if (this.monthViewMulti.MonthHeadersVisible)
			{
				MonthHeaderAreaUIElement monthHeaderElement = (MonthHeaderAreaUIElement)
					UIElement.ExtractExistingElement(oldElements, typeof(MonthHeaderAreaUIElement), true);

				if (null == monthHeaderElement)
					monthHeaderElement = new MonthHeaderAreaUIElement(this);

				// The header takes a band of MonthHeaderSize.Height at the top, and the work
				// rectangle shrinks by the same amount. For example, a 150-pixel-high month with a
				// 20-pixel header leaves 130 pixels for the day area.
				monthHeaderElement.Rect = new Rectangle(workRect.Left, workRect.Top, workRect.Width, monthMetrics.MonthHeaderSize.Height);
                
				workRect.Y += monthMetrics.MonthHeaderSize.Height;
				workRect.Height -= monthMetrics.MonthHeaderSize.Height;
                
				this.ChildElements.Add(monthHeaderElement);
			}
			
			#endregion MonthHeaders Visibility

			// JM 03-10-05 Added the following null check.
			if ( this.monthDayAreaUIElement == null )
				this.monthDayAreaUIElement = new MonthDayAreaUIElement( this );

			// The day area takes the remaining space of the month element.
			this.monthDayAreaUIElement.Rect = workRect;
			// The day area element is kept in a field and re-added on every layout pass, so it is
			// never recreated once it exists.
			this.ChildElements.Add( this.monthDayAreaUIElement );
		}

        /// <summary>
        /// Indicates whether the search for descendant element should continue for the contexts specified.
        /// </summary>
        /// <param name="type">Type of element that is being searched</param>
        /// <param name="contexts">Context being searched</param>
        /// <returns>True if the search should continue within this element.</returns>
        protected override bool ContinueDescendantSearch(System.Type type, object[] contexts)
        {
            // With no contexts or no cached month there is nothing to rule out, so the search
            // continues.
            if (contexts == null || this.month == null)
                return true;

            // Only the first context of a recognized type decides the result; later entries are
            // not examined.
            for (int i = 0; i < contexts.Length; i++)
            {
                if (contexts[i] is DateTime)
                {
                    // A visible month can show leading and trailing days of neighbouring months,
                    // so its Contains check is preferred over comparing only the year and month
                    // number.
                    if (this.visibleMonth != null)
                        return this.visibleMonth.Contains((DateTime)contexts[i]);
                    else

                        return (this.month.Year.YearNumber == ((DateTime)contexts[i]).Year) && (this.month.MonthNumber == ((DateTime)contexts[i]).Month);
                }
                else if (contexts[i] is Day)
                {
                    if (this.visibleMonth != null)
                        return this.visibleMonth.Contains(((Day)contexts[i]).Date);
                    else
                        return (this.month.Year.YearNumber == ((Day)contexts[i]).Date.Year) && (this.month.MonthNumber == ((Day)contexts[i]).Date.Month);
                }
                else if (contexts[i] is Month)
                {
                    // This is a reference comparison, so a Month context matches only the exact
                    // cached instance.
                    return (this.month == (Month)contexts[i]);
                }
				// Added support for VisibleMonth context.
				// 
				else if ( contexts[ i ] is VisibleMonth )
				{
					return ( this.visibleMonth == (VisibleMonth)contexts[ i ] );
				}
            }
            return true;
        }

        /// <summary>
        /// Returns the contextual object that is associated with this element or any of its parent elements.
        /// </summary>
        /// <param name="type">The type of context object to return. See the <see cref="ContextArray">Context</see> property for a more detailed explanation of how the type parameter is interpreted.</param>
        /// <param name="checkParentElements">If the context is not found on this element, whether the parent elements should be searched.</param>
        /// <returns>The context object or null if the context was not found on the element (or any of its parents if <b>checkParentElements</b> is true.)</returns>
        public override object GetContext(System.Type type, bool checkParentElements)
        {
            // Month and VisibleMonth are answered from the cached fields; any other type is
            // deferred to the parent only when checkParentElements is true.
            if (type == typeof(Month))
                return this.month;
			// SSP 5/19/05 - NAS 5.2 Filter Row/Extension of MonthViewSingle
			// 
			else if ( type == typeof( VisibleMonth ) )
				return this.visibleMonth;
            else if (checkParentElements && this.Parent != null)
                return this.Parent.GetContext(type);
			
			else
                return null;
        }

		/// <summary>
		/// Overridden so that the element itself draws no background.
		/// </summary>
		/// <param name="drawParams">Params that are used for drawing.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams) 
		{
		}

        // MBS 4/15/08 - NA8.2 LevelTree
        #region Accessibility
        /// <summary>
        /// Returns true to specify if this element's accessible object can be accessed.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        /// <summary>
        /// Returns an AccessibleObject that relates to this element.
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                if (this.accessibleObject == null)
                {
                    // If the control exists, let it create the accessible object for this element.
                    if (this.monthViewMulti != null)
                    {
                        // The control is given the first chance to create the accessible object so
                        // it can supply its own type; the result is cached until the element is
                        // discarded.
                        this.accessibleObject = this.monthViewMulti.CreateAccessibilityInstance(this);
                    }
                    else
                    {
                        // Otherwise create the default MonthAccessibleObject.
                        this.accessibleObject = new MonthUIElement.MonthAccessibleObject(this).AccessibleObject;
                    }
                }

                return this.accessibleObject;
            }
        }

        /// <summary>
        /// Returns an accessible object that represents the Month of a MonthViewMulti.
        /// </summary>
        /// <remarks>
        /// <para class="body">The following behaviors are implemented for supporting accessibility in the MonthAccessibleObject:
        /// <br/>
        /// 1.	Role: Table
        /// <br/>
        /// 2.	States: Unavailable, Selected, Selectable and Offscreen
        /// <br/>
        /// 3.	Name: Month Name and Year
        /// <br/>
        /// 4.	Value: Empty String
        /// <br/>
        /// 5.	Default Action: Blank
        /// <br/>
        /// 6.	Help String: Blank
        /// <br/>
        /// 7.	Performs as Parent Element to Week Accessible Objects
        /// <br/>
        /// 8.	Left, Right, Up, Down, Next and Previous Navigation between the months and the scroll buttons
        /// <br/>
        /// 9.	Selection of the month through the control</para>
        /// </remarks>
        public class MonthAccessibleObject : AccessibleObjectWrapper
        {
            #region Private Members

            // Reference to UIElement object
            private MonthUIElement monthUIElement = null;

            #endregion Private Members

            #region Constructor
            /// <summary>
            /// MonthAccessibleObject constructor.
            /// </summary>
            /// <param name="monthUIElement">The MonthUIElement instance that relates to this accessible object.</param>
            public MonthAccessibleObject(MonthUIElement monthUIElement)
            {
                if (monthUIElement == null)
                    throw new ArgumentNullException("monthElement");

                // Store a reference to the owner
                this.monthUIElement = monthUIElement;
            }
            #endregion

            #region Properties

            #region MonthUIElement

            /// <summary>
            /// Returns the element associated with this accessible object.
            /// </summary>
            internal MonthUIElement MonthUIElement
            {
                get { return this.monthUIElement; }
            }

            #endregion MonthUIElement

            #region Bounds

            /// <summary>
            /// Returns the Bounds of the month element.
            /// </summary>
            public override System.Drawing.Rectangle Bounds
            {
                get
                {
                    UIElement element = this.MonthUIElement;

                    if (element == null)
                        return Rectangle.Empty;

                    Control control = element.Control;

                    // With no control or no window handle there are no screen coordinates to map
                    // to, so the bounds are empty. State then reports the month as Offscreen.
                    if (control == null || control.IsHandleCreated == false)
                        return Rectangle.Empty;

                    // The clip rectangle is used instead of Rect, so a partly hidden month reports
                    // only its visible portion.
                    return control.RectangleToScreen(element.ClipRect);
                }
            }

            #endregion Bounds

            #region DefaultAction

            /// <summary>
            /// Stubbed property
            /// </summary>
            public override String DefaultAction
            {
                get { return String.Empty; }
            }

            #endregion DefaultAction

            #region Description

            /// <summary>
            /// Stubbed property
            /// </summary>
            public override String Description
            {
                get { return null; }
            }

            #endregion Description

            #region Help

            /// <summary>
            /// Stubbed property
            /// </summary>
            public override String Help
            {
                get { return null; }
            }

            #endregion Help

            #region Name

            /// <summary>
            /// Retrieves the name for this element.
            /// </summary>
            public override String Name
            {
                get
                {
                    String name = base.Name;

                    // When no name has been assigned, the month name comes from the current
                    // culture and is 1-based, hence the minus 1. For example, MonthNumber 3 reads
                    // index 2, giving "March 2024" in English.
                    if (name == null)
                        return DateTimeFormatInfo.CurrentInfo.MonthNames[(this.MonthUIElement.Month.MonthNumber - 1)].ToString() + " " + this.MonthUIElement.VisibleMonth.Month.Year.YearNumber;

                    return name;
                }

                set
                {
                    base.Name = value;
                }
            }

            #endregion Name

            #region Parent

            /// <summary>
            /// Returns the parent accessible object that relates to MonthViewMulti itself.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    Control control = this.MonthUIElement.Control;

                    if (control == null || control.IsHandleCreated == false)
                        return null;

                    return this.MonthUIElement.Control.AccessibilityObject;
                }
            }

            #endregion Parent

            #region Role

            /// <summary>
            /// Indicates the Role of this accessible object.
            /// </summary>
            public override AccessibleRole Role
            {
                get { return AccessibleRole.Table; }
            }

            #endregion Role

            #region State

            /// <summary>
            /// Returns the current activity state of the Month.
            /// </summary>
            /// <remarks>
            /// <para class="body">Possible States:<br/>
            /// Unavailable, Selectable, Selected, Offscreen</para>
            /// </remarks>
            public override AccessibleStates State
            {
                get
                {
                    // Initialize Accessible State
                    AccessibleStates state = AccessibleStates.None;

                    // If the MonthUIElement is not enabled indicate unavailable
                    if (!this.MonthUIElement.Enabled)
                        state |= AccessibleStates.Unavailable;

                    // Check to see if the Month is Selected, Selectable, and whether or not it is onscreen.
                    ISelectableItem item = this.MonthUIElement.Month as ISelectableItem;

                    // The cast result is used without a null check, so the cached Month must
                    // implement ISelectableItem.
                    bool selectable = item.IsSelectable;
                    bool selected = item.IsSelected;

                    if (selectable)
                        state |= AccessibleStates.Selectable;

                    if (selected)
                        state |= AccessibleStates.Selected;

                    // Reads Bounds, so a month with no window handle or a clipped-out month counts
                    // as offscreen.
                    if (this.Bounds.IsEmpty)
                        state |= AccessibleStates.Offscreen;

                    return state;
                }
            }

            #endregion State

            #region Value

            /// <summary>
            /// Returns an empty string, as month does not have a value distinct from its appearance.
            /// </summary>
            public override String Value
            {
                get { return String.Empty; }

                set
                {
                }
            }

            #endregion Value

            #endregion Properties

            #region Methods

            #region DoDefaultAction

            /// <summary>
            /// Performs the month default action which is to select the month.
            /// </summary>
            public override void DoDefaultAction()
            {
                // Take the selection.
                AccessibleSelection flags = AccessibleSelection.TakeSelection;
                // The default action uses the same Select path, so it is also ignored for disabled
                // or non-selectable months.
                this.Select(flags);
            }

            #endregion DoDefaultAction

            #region GetChild

            /// <summary>
            /// Retrieves the child object at the specified index.
            /// </summary>
            /// <param name="index">Index relative of the child accessible object to be retreived.</param>
            public override AccessibleObject GetChild(int index)
            {
                // If the index is greater than the total amount of children or less than zero, return null
                if (index < 0 || index > this.GetChildCount())
                    return null;

                // Retrieve the Week that relates to the specified index
                AccessibleObject ao = null;
                // The first range check allows index equal to the count; this second check against
                // the weeks array is the one that actually bounds the index.
                VisibleMonth monthContext = this.MonthUIElement.VisibleMonth;
                Week[] weeks = monthContext.Weeks;

                if (index < 0 || index >= weeks.Length)
                    return null;

                // Obtain the Week at the index.
                Week week = weeks[index];

                if (week == null)
                    return null;

                // Obtain the element associated with the week.
                WeekUIElement weekElement = this.MonthUIElement.GetDescendant(typeof(WeekUIElement), week) as WeekUIElement;

                // Return the accessible object of the week if it is not null.
                if (weekElement != null)
                    ao = weekElement.AccessibilityInstance;

                return ao;
            }

            #endregion GetChild

            #region GetChildCount

            /// <summary>
            /// Returns the number of children for this object.
            /// </summary>
            public override int GetChildCount()
            {
                int childCount = this.MonthUIElement.VisibleMonth.Weeks.Length;

                return childCount;
            }

            #endregion GetChildCount

            #region GetFocused

            /// <summary>
            /// Retrieves the object that currently has focus.
            /// </summary>
            public override AccessibleObject GetFocused()
            {

                AccessibleObject ao = null;
                UltraCalendarInfo ultraCalendarInfo = this.MonthUIElement.monthViewMulti.CalendarInfo;

                if (ultraCalendarInfo == null)
                    return null;

                // Check if there is an active day displayed within this month element.
                if (ultraCalendarInfo.ActiveDay != null)
                {
                    DayUIElement dayElement = this.MonthUIElement.GetDescendant(typeof(DayUIElement), ultraCalendarInfo.ActiveDay) as DayUIElement;

                    // The active day is reported as focused only when its element lies within this
                    // month and is fully visible.
                    if (dayElement != null && dayElement.IsFullyVisible)
                        ao = dayElement.AccessibilityInstance;
                }

                return ao;
            }

            #endregion GetFocused

            #region GetMarshallingControl

            /// <summary>
            /// Returns a reference to the control.  This method is used when marshalling calls to the control thread.
            /// </summary>
            protected override System.Windows.Forms.Control GetMarshallingControl()
            {
                return this.MonthUIElement.Control;
            }

            #endregion GetMarshallingControl

            #region GetSelected

            /// <summary>
            /// Retrieves the currently selected child.  If none, return the object that currently has focus.
            /// </summary>
            public override AccessibleObject GetSelected()
            {
                // Initialize object to be returned.
                AccessibleObject ao = null;

                // If the accessible object has selection, return this object
                if ((this.State & AccessibleStates.Selected) == AccessibleStates.Selected)
                    ao = base.AccessibleObject;
                else
                    ao = this.GetFocused();

                return ao;
            }

            #endregion GetSelected

            #region HitTest

            /// <summary>
            /// Retrieves the child object at the specified screen coordinates.
            /// </summary>
            /// <param name="x">x-coordinate</param>
            /// <param name="y">y-coordinate</param>
            public override AccessibleObject HitTest(int x, int y)
            {
                return base.HitTest(x, y);
            }

            #endregion HitTest

            #region Select

            /// <summary>
            /// Modifies the selection of the MonthUIElement on MonthViewMulti.
            /// </summary>
            public override void Select(AccessibleSelection flags)
            {
                // If the month element is not enabled, it cannot be selected.
                if (!this.MonthUIElement.Enabled)
                    return;

                // Request the control from the month element
                UltraMonthViewMultiBase monthView = this.MonthUIElement.monthViewMulti;
                ISelectableItem monthItem = this.MonthUIElement.Month as ISelectableItem;

                // If the item is not selectable, MV cannot effect it.
                if (!monthItem.IsSelectable)
                {
                    return;
                }

                // Check for the remove selection flag
                bool removeSelection = ((int)AccessibleSelection.RemoveSelection == ((int)AccessibleSelection.RemoveSelection & (int)flags));

                // The flags are tested independently, so a combination such as RemoveSelection
                // with TakeSelection runs both calls in that order.
                if (removeSelection)
                    monthView.SelectItem(monthItem, false, true);

                // Check for Selecting a MonthUIElement
                bool selectItem = ((int)AccessibleSelection.TakeSelection == ((int)AccessibleSelection.TakeSelection & (int)flags));

                if (selectItem)
                    monthView.SelectItem(monthItem, false, false);


                bool performAddSelect = ((int)AccessibleSelection.AddSelection == ((int)AccessibleSelection.AddSelection & (int)flags));
                bool performExtendSelect = ((int)AccessibleSelection.ExtendSelection == ((int)AccessibleSelection.ExtendSelection & (int)flags));

                if (performAddSelect || performExtendSelect)
                {
                    // ExtendSelection is passed as the extend argument and AddSelection as the add
                    // argument, so both can apply in one call.
                    monthView.SelectItem(monthItem, performExtendSelect, performAddSelect);
                }
            }

            #endregion Select

            #region Navigate

            /// <summary>
            /// Navigates to another Month Accessible Object or a scroll button according to a given Spatial or Logical Orientation and the position of this month within the MonthViewMulti.
            /// </summary>
            /// <param name="navdir">The navigation orientation.</param>
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                // Initialize the member to be returned.
                AccessibleObject nextDay = null;

                // Set variable to UltraMonthViewMulti instance
                UltraMonthViewMultiBase monthViewMulti = this.MonthUIElement.monthViewMulti;

                if (monthViewMulti == null)
                    return null;

                // Obtain the MonthViewMulti's collection of VisibleMonth objects
                VisibleMonths visibleMonthCollection = monthViewMulti.VisibleMonths;

                // Obtain the VisibleMonth context that relates to this UIElement
                VisibleMonth currentVisibleMonth = this.MonthUIElement.VisibleMonth;

                // Store the row collection index that relates to this VisibleMonth
                int row = currentVisibleMonth.Row;

                // Store the column collection index that relates to this VisibleMonth
                int column = currentVisibleMonth.Col;

                // Store the flat collection index that relates to this VisibleMonth
                int index = currentVisibleMonth.Index;

                // Initialize the max doubly indexed row and columns in the MonthViewMulti
                int maxRow = monthViewMulti.MonthDimensionsResolved.Height;
                // MonthDimensionsResolved gives the grid size, with Width as the number of columns
                // and Height as the number of rows; rows and columns are 0-based.
                int maxCol = monthViewMulti.MonthDimensionsResolved.Width;

                // True if this is the first month, (indexed on 0, 0) - used to determine if ScrollButtons are nav nodes
                bool isFirstMonth = ((row == 0) && (column == 0));
                // The "last month" here means the last month of the top row, the one next to the
                // right-hand scroll buttons, not the last month overall.
                bool isLastMonth = ((row == 0) && (column == maxCol - 1));
                bool scrollButtonsVisible = monthViewMulti.ScrollButtonsVisibleResolved;

                switch (navdir)
                {
                    case AccessibleNavigation.Right:
                    {
                        // Determine the month to the right within the doubly indexed collection
                        if (column < (maxCol - 1))
                        {
                            nextDay = visibleMonthCollection[row, (column + 1)].AccessibilityObject;
                        }

                        break;
                    }
                    case AccessibleNavigation.Left:
                    {
                        // Determine the month to the left within the doubly indexed collection
                        if (column > 0)
                        {
                            nextDay = visibleMonthCollection[row, (column - 1)].AccessibilityObject;
                        }

                        break;
                    }
                    case AccessibleNavigation.Next:
                    {
                        // The last month hands navigation on to the next accessible object of the control
                        if ((index + 1) == visibleMonthCollection.Count)
                            nextDay = monthViewMulti.GetMonthNextAccessibleObject();
                        // Obtain the VisibleMonth instance that falls directly after this instance.
                        else if ((++index) < visibleMonthCollection.Count)
                            nextDay = visibleMonthCollection[index].AccessibilityObject;

                        break;
                    }
                    case AccessibleNavigation.Previous:
                    {
                        // The first month navigates to the left month scroll button when scroll buttons are visible
                        if ((isFirstMonth && scrollButtonsVisible))
                            nextDay = monthViewMulti.LeftMonthScrollButtonAccessibleObject;
                            // Obtain the VisibleMonth instance that falls directly before this instance.
                        else if ((--index) >= 0)
                            nextDay = visibleMonthCollection[index].AccessibilityObject;

                        break;
                    }
                    case AccessibleNavigation.Up:
                    {
                        // If the month is not on the top row, navigate to the month above it
                        if (row > 0)
                        {
                            nextDay = visibleMonthCollection[(row - 1), column].AccessibilityObject;
                        }
                        // The first month navigates up to the left month scroll button
                        else if (isFirstMonth && scrollButtonsVisible)
                        {
                            nextDay = monthViewMulti.LeftMonthScrollButtonAccessibleObject;
                        }
                        // The last month of the top row navigates up to the right month scroll button
                        else if (isLastMonth)
                        {
                            if (scrollButtonsVisible)
                                nextDay = monthViewMulti.RightMonthScrollButtonAccessibleObject;
                        }

                        break;
                    }
                    case AccessibleNavigation.Down:
                    {
                        // If the month is not on the bottom row, navigate down in the normal spatial fashion.

                        if (row < maxRow - 1)
                        {
                            nextDay = visibleMonthCollection[(row + 1), column].AccessibilityObject;
                        }
                            // if it is on the bottom row, the control supplies the Down node.
                        else if (row == maxRow - 1)
                        {
                            // The bottom row passes Down navigation to the control instead of
                            // stopping.
                            nextDay = monthViewMulti.GetMonthDownAccessibleObject();
                        }

                        break;
                    }
                    default:
                        break;
                }

                // If next day or sibling month is null, call base method.
                if (nextDay == null)
                    nextDay = base.Navigate(navdir);

                return nextDay;
            }

            #endregion Navigate

            #endregion Methods
        }
        #endregion
	}

}
