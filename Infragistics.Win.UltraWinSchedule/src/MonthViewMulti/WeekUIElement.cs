using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infragistics.Win.AppStyling;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinSchedule;



namespace Infragistics.Win.UltraWinSchedule.MonthViewMulti
{
	#region WeekUIElement

	/// <summary>
	/// UIElement representing Week in UltraMonthViewMultiBase control.
	/// </summary>
	public class WeekUIElement : UIElement
	{
		#region Private Members

		private Week week = null;
		private int visibleWeekNumber = 0;
		private UltraMonthViewMultiBase monthViewMulti = null;
		private AccessibleObject accessibleObject = null;

		internal static AppearanceData defaultAppData;

		#endregion Private Members

		#region Constructor

		/// <summary>
		/// Initializes new instance of <see cref="WeekUIElement"/> class.
		/// </summary>
		/// <param name="parent">Parent object for this element (should be pass MonthUIElement typically).</param>
		/// <param name="week">Week represented by this element.</param>
		/// <param name="visibleWeekNumber">Number of this week within current month (0-5).</param>
		public WeekUIElement( UIElement parent, Week week,  int visibleWeekNumber )
			: base(parent)
		{
			this.week = week;
			this.visibleWeekNumber = visibleWeekNumber;
			// The cast assumes this element always lives inside an UltraMonthViewMultiBase
			// control; any other owning control makes the constructor throw an
			// InvalidCastException.
			this.monthViewMulti = (UltraMonthViewMultiBase)this.ControlElement.UltraControl;

			
			// PrimaryContext is the Week, so GetDescendant(typeof(WeekUIElement), week) in
			// GetWeekAccessibleObject can find this element by its week.
			this.PrimaryContext = week;
		}

		/// <summary>
		/// Shared defaults for every week row: a transparent back color lets the month behind show
		/// through, and window-text colors keep borders and text readable under system color
		/// schemes.
		/// </summary>
		static WeekUIElement()
		{
			defaultAppData = new AppearanceData();
			defaultAppData.BackColor = Color.Transparent;
			defaultAppData.ForeColor = SystemColors.WindowText;
			defaultAppData.BorderColor = SystemColors.WindowText;
		}

		#endregion Constructor

		#region Public Methods\Properties

		/// <summary>
		/// Returns week number (0-5) of visible month.
		/// </summary>
		public int VisibleWeekNumber
		{
			get { return this.visibleWeekNumber; }
		}

        /// <summary>
        /// Reused elements are re-pointed here rather than rebuilt, so PrimaryContext must be
        /// updated together with the week or context lookups will find the stale week.
        /// </summary>
        internal void Reset( Week week, int visibleWeekNumber  )
		{
			this.week = week;
			this.visibleWeekNumber = visibleWeekNumber;
			this.PrimaryContext = week;
		}

		/// <summary>
		/// Returns appropriate Week object to be used to retrieve all Days belonging to this week.
		/// </summary>
		public Week Week
		{
			get { return this.week; }
		}

		#endregion Public Methods\Properties

		#region Protected Overrides

		/// <summary>
		/// Creates and positions all child elements in this day. 
		/// </summary>
		protected override void PositionChildElements()
		{
			// Keep the old children so existing week-number and day-area elements can be pulled
			// out and reused instead of reallocated on every layout pass.
			UIElementsCollection oldChildCollection = this.ChildElements;
			// Clearing the collection makes ChildElements start empty, so only the elements added
			// below survive this pass; anything left in oldChildCollection is dropped.
			this.childElementsCollection = null;

			Rectangle weekRectangle = this.RectInsideBorders;

			
			UltraMonthViewMultiBase.MetricInfo info = this.monthViewMulti.MonthSizeInfo;

			// Add week number area
			// 
			if (info.ShowWeekNumberArea == true)
			{
				// The week-number cell takes its width from the shared metrics but always spans
				// the full row height.
				Size weekNumberSize = info.WeekNumberSize;
				Size weekAreaSize = info.WeekAreaSize;

				// get WeekNumberUIElement
				WeekNumberUIElement elem = (WeekNumberUIElement)UIElement.ExtractExistingElement( oldChildCollection, typeof(WeekNumberUIElement), true );
				if ( elem == null )
					elem = new WeekNumberUIElement( this, this.week.WeekNumber );
				else
					elem.Reset( this.week.WeekNumber );

				// The number cell is carved off the left edge, and the day area gets what remains.
				// For example, a 200-pixel row with a 20-pixel number cell leaves the days at X+20
				// with a width of 180.
				elem.Rect = new Rectangle( weekRectangle.X, weekRectangle.Y, weekNumberSize.Width, weekRectangle.Height );
				weekRectangle.X     += weekNumberSize.Width;
				weekRectangle.Width -= weekNumberSize.Width;

				this.ChildElements.Add(elem);
			}

			// Add days area
			// 
			DayAreaUIElement dayAreaElem = (DayAreaUIElement)UIElement.ExtractExistingElement( oldChildCollection, typeof(DayAreaUIElement), true );
			// The day area is always present; it is created or reset with the visible week number,
			// not the calendar week number.
			if ( dayAreaElem == null )
				dayAreaElem = new DayAreaUIElement( this, this.visibleWeekNumber );
			else
				dayAreaElem.Reset( this.visibleWeekNumber );

			this.ChildElements.Add(dayAreaElem);

			dayAreaElem.Rect = weekRectangle;
		}

		/// <summary>
		/// Implements base UIElement to return appropriate ISelectableItem object.  In this case 
		/// always returns Week object. 
		/// </summary>
		public override ISelectableItem SelectableItem
		{
			get 
			{
				// When week selection is allowed, the week itself (or its alternate item for the
				// alternate selected ranges) is selected. Otherwise selection falls through to the
				// parent, and the result is null only when there is no parent.
				if (this.monthViewMulti.AllowWeekSelection)
					return (monthViewMulti.UseAlternateSelectedDateRanges)
						? this.Week.AlternateSelectableItem
						: this.Week;

				// Deferring to the appropriate item for giving us an ISelectable item since we 
				// don't support week selection. 
				if (this.Parent != null)
					return this.Parent.SelectableItem;

				return null;
			}
		}

		/// <summary>
		/// Overridden. Resolves appearance for current element.
		/// </summary>
		/// <param name="appearance">Resolved appearance.</param>
		/// <param name="requestedPropFlags">Appearance properties to be resolved.</param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedPropFlags)
		{
			// Appearance resolution is delegated to the control so it can apply week-specific
			// state such as selection.
			this.monthViewMulti.ResolveWeekAppearance( this.Week, ref appearance, ref requestedPropFlags );
		}

		
		/// <summary>
		/// Overridden - returns true.
		/// </summary>
		public override bool IsAccessibleElement
		{ get { return true; } }



		/// <summary>
		/// Overridden - gets <see cref="AccessibleObject"/> instance.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{
				// The accessible object is created lazily and cached for the element's lifetime,
				// so repeated queries return the same instance.
				if (this.accessibleObject == null)
				{
					// Inform monthViewMulti that we need an accessible object for this element. 
					if (this.monthViewMulti != null)
						this.accessibleObject = this.monthViewMulti.CreateAccessibilityInstance(this);
					else
						this.accessibleObject = new WeekAccessibleObject(this).AccessibleObject;
				}

				return this.accessibleObject;
			}
		}

		#endregion Protected Overrides

		#region Internal Methods

		/// <summary>
		/// Returns null, not an empty array, when no day area has been created yet, for example
		/// before the first layout pass. Callers must check for this.
		/// </summary>
		internal DayUIElement[] VisibleDayElements
		{
			get
			{
				ArrayList list = new ArrayList();

				DayAreaUIElement areaElement = this.GetDescendant(typeof(DayAreaUIElement)) as DayAreaUIElement;
				if (areaElement == null)
					return null;

				foreach (UIElement elem in areaElement.ChildElements)
				{
					DayUIElement dayElement = elem as DayUIElement;
					if (dayElement != null)
					{
						list.Add(dayElement);
					}
				}

				// Child order in the day area is not relied on; sorting by date gives
				// accessibility clients a stable left-to-right day order.
				list.Sort(new DayUIElementDateComparer());

				return (DayUIElement[])list.ToArray(typeof(DayUIElement));
			}
		}

		/// <summary>
		/// Returns null when the month has no element, the index is outside 0 to Weeks.Length - 1,
		/// or no week element is currently built for that week.
		/// </summary>
		internal AccessibleObject GetWeekAccessibleObject(VisibleMonth visibleMonth, int weekIndex)
		{
			// retrieve accessible object for a given week given a visible months object
			// and a week index

			AccessibleObject accessible = null;

			MonthUIElement monthUIElement = visibleMonth.UIElement;
			if (monthUIElement == null)
				return null;

			if (weekIndex < 0 || monthUIElement.VisibleMonth.Weeks.Length <= weekIndex)
				return null;

			Week week = monthUIElement.VisibleMonth.Weeks[weekIndex];

			WeekUIElement weekElement = monthUIElement.GetDescendant(typeof(WeekUIElement), week) as WeekUIElement;
			if (weekElement != null)
				accessible = weekElement.AccessibilityInstance;

			return accessible;
		}

		#endregion Internal Methods

		#region WeekAccessibleObject

		/// <summary>
		/// AccessibleObject wrapper class for WeekUIElement.
		/// </summary>
		public class WeekAccessibleObject : AccessibleObjectWrapper
		{
			#region Private Members

			/// <summary>
			/// Holds the element this wrapper describes. The constructor rejects null, so this is
			/// always set.
			/// </summary>
			private WeekUIElement weekUIElement = null;					  				

			#endregion Private Members

			#region Constructor

			/// <summary>
			/// Constructor for the AccessibleObject class.
			/// </summary>
			public WeekAccessibleObject(WeekUIElement weekUIElement)
			{
				// validate parameters
				if (weekUIElement == null)
					throw new ArgumentNullException("monthHeaderAreaElement");

				this.weekUIElement = weekUIElement;
			}

			#endregion Constructor

			#region Overrides

			/// <summary>
			/// Returns the screen bounds of the Accessible Object.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					// get current WeekUIElement
					UIElement element = this.WeekUIElement;
					if (element == null)
						return Rectangle.Empty;

					// get current owning control
					Control control = element.Control;
					// Without a window handle there is no screen position, so an empty rectangle
					// is reported. State then treats an empty rectangle as offscreen.
					if (control == null || control.IsHandleCreated == false)
						return Rectangle.Empty;

					// convert bounds from userControl to screen
					return control.RectangleToScreen(element.ClipRect);
				}
			}


			/// <summary>
			/// Returns the default action of object.
			/// </summary>
			public override string DefaultAction
			{
				get { return String.Empty; }
			}


			/// <summary>
			/// Returns a description of what the object does.
			/// </summary>
			public override string Description
			{
				get { return null; }
			}


			/// <summary>
			/// Performs the object's default action.
			/// </summary>
			public override void DoDefaultAction()
			{
				// select current week
				AccessibleSelection flags = AccessibleSelection.TakeSelection;
				// The default action replaces any current selection with this week.
				this.Select(flags);
			}


			/// <summary>
			/// Retrieves the specified child object.
			/// </summary>
			/// <param name="index">zero-based index of the child to be retrieved.</param>
			/// <returns>Accessible object for specified child.</returns>
			public override AccessibleObject GetChild(int index)
			{
				AccessibleObject accessible = null;

				if (index < 0 || index > this.GetChildCount())
					return null;


				DayUIElement[] dayElements = this.WeekUIElement.VisibleDayElements;

				// The second range check guards against the day list changing or being null after
				// the count was taken.
				if (dayElements != null && 0 <= index && index < dayElements.Length)
					accessible = dayElements[index].AccessibilityInstance;

				return accessible;
			}


			/// <summary>
			/// Returns the number of children belonging to an accessible object.
			/// </summary>
			public override int GetChildCount()
			{
				DayUIElement[] dayElements = this.WeekUIElement.VisibleDayElements;
				return dayElements != null ? dayElements.Length : 0;
			}


			/// <summary>
			/// Returns the currently focused child.  
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetFocused()
			{
				AccessibleObject accessible = null;

				// The focused child is the calendar's active day, and only when that day is both
				// in this week and fully visible; otherwise the result is null.
				UltraCalendarInfo calendarInformation = this.WeekUIElement.monthViewMulti.CalendarInfo;
				if (calendarInformation == null)
					return null;

				if (calendarInformation.ActiveDay != null)
				{
					DayUIElement dayElement = this.WeekUIElement.GetDescendant(typeof(DayUIElement), calendarInformation.ActiveDay) as DayUIElement;
					if (dayElement != null && dayElement.IsFullyVisible)
					{
						accessible = dayElement.AccessibilityInstance;
					}
				}

				return accessible;
			}


			/// <summary>
			/// Returns control containing UIElement connected with this AccessibleObject.
			/// </summary>
			/// <returns>Control or null.</returns>
			protected override Control GetMarshallingControl()
			{
				// get value from current element
				return this.WeekUIElement.Control;
			}


			/// <summary>
			/// Returns the selected child.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetSelected()
			{
				AccessibleObject accessible = null;

				// A selected week reports itself as the selection; otherwise the focused day, if
				// any, stands in.
				if ((this.State & AccessibleStates.Selected) == AccessibleStates.Selected)
					accessible = this.AccessibleObject;
				else
					accessible = this.GetFocused();

				return accessible;
			}


			/// <summary>
			/// Returns help text for the object.
			/// </summary>
			public override string Help
			{
				get { return null; }
			}


			/// <summary>
			/// Returns the child object at the specified screen coordinates. 
			/// </summary>
			/// <param name="x">The horizontal screen coordinate.</param>
			/// <param name="y">The vertical screen coordinate.</param>
			/// <returns></returns>
			public override AccessibleObject HitTest(int x, int y)
			{
				return base.HitTest(x, y);
			}


			/// <summary>
			/// Overridden - gets name of the object.
			/// </summary>
			public override string Name
			{
				get 
				{
					// get cached value
					string name = base.Name;
					if (name != null)
						return name;

					bool weekNumbersVisible = false;
					UltraMonthViewMultiBase monthViewMulti = this.WeekUIElement.monthViewMulti;
					if (monthViewMulti != null)
						weekNumbersVisible = monthViewMulti.WeekNumbersVisible;

					Week week = this.WeekUIElement.Week;

					// Names the week by number and date range only when week numbers are shown on
					// screen, so spoken text matches what is displayed.
					if (weekNumbersVisible)
					{
						return 
							Infragistics.Shared.SR.GetString("Accessible_Name_Week") + " " +
							week.WeekNumber.ToString("d1") + " " + week.FirstDate.ToLongDateString() + " - " + week.LastDate.ToLongDateString();
					}
					else
					{
						return 
							Infragistics.Shared.SR.GetString("Accessible_Name_WeekOf") + " " +
							week.FirstDate.ToLongDateString() + " - " + week.LastDate.ToLongDateString();
					}
				}
				set
				{
					base.Name = value;
				}
			}


			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">value from AccessibleNavigation enum - specifies a valid value for the direction of navigation.</param>
			/// <returns>final target AccessibleObject.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				AccessibleObject accessible = null;
				UltraMonthViewMultiBase monthViewMulti = this.WeekUIElement.monthViewMulti;
				if (monthViewMulti == null)
					return null;
				MonthUIElement monthUIElement =
					this.WeekUIElement.GetAncestor(typeof(MonthUIElement)) as MonthUIElement;
				if (monthUIElement == null)
					return null;
				VisibleMonths visibleMonths = monthViewMulti.VisibleMonths;
				VisibleMonth visibleMonth = monthUIElement.VisibleMonth;

				// info about visible months
				Size monthDimensions = monthViewMulti.MonthDimensionsResolved;
				// Width is the number of month columns and Height is the number of month rows in
				// the grid.
				int visibleMonthsPerRow = monthDimensions.Width;
				int visibleMonthRows = monthDimensions.Height;
				int visibleMonthRow = visibleMonth.Row;
				int visibleMonthColumn = visibleMonth.Col;
				int visibleMonthIndex = visibleMonth.Index;

				// get indexes of weeks within current month
				Week[] weeks = visibleMonth.Weeks;
				ArrayList weeksList = new ArrayList(weeks);
				int weeksCount      = weeksList.Count;
				// The week's position within its month is used to keep the same row when moving to
				// a side-by-side month.
				int weekIndex       = weeksList.IndexOf(this.WeekUIElement.Week);

				// get next or previous based on specified direction using the element of a visible month
				switch (navdir)
				{
					case AccessibleNavigation.Right:
						{
							if (visibleMonthColumn < visibleMonthsPerRow - 1)
							{
								VisibleMonth visibleMonthRight = visibleMonths[visibleMonthRow, visibleMonthColumn + 1];
								// Months differ in week count, so a move sideways to a month that
								// has fewer weeks yields nothing and falls through to
								// base.Navigate.
								if (weekIndex < visibleMonthRight.Weeks.Length)
									accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonthRight, weekIndex);
							}
						}
						break;
					case AccessibleNavigation.Left:
						{
							if (visibleMonthColumn > 0)
							{
								VisibleMonth visibleMonthLeft = visibleMonths[visibleMonthRow, visibleMonthColumn - 1];
								if (weekIndex < visibleMonthLeft.Weeks.Length)
									accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonthLeft, weekIndex);
							}
						}
						break;
					case AccessibleNavigation.Next:
						{
							if (weekIndex < visibleMonth.Weeks.Length - 1)
							{
								accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonth, weekIndex + 1);
							}
							else
							{
								// Next and Previous walk the months in index order, wrapping from
								// the last week of one month to the first week of the next, and
								// the reverse.
								if (visibleMonthIndex + 1 < visibleMonths.Count)
								{
									VisibleMonth nextVisibleMonth = visibleMonths[visibleMonthIndex + 1];
									accessible = this.WeekUIElement.GetWeekAccessibleObject(nextVisibleMonth, 0);
								}
							}
						}
						break;
					case AccessibleNavigation.Previous:
						{
							if ( weekIndex > 0)
							{
								accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonth, weekIndex - 1);
							}
							else
							{
								if (visibleMonthIndex - 1 >= 0)
								{
									VisibleMonth previousVisibleMonth = visibleMonths[visibleMonthIndex - 1];
									accessible = this.WeekUIElement.GetWeekAccessibleObject(previousVisibleMonth, previousVisibleMonth.Weeks.Length -1);
								}
							}
						}
						break;
					case AccessibleNavigation.Up:
						{
							// Up and Down only move within the same column of months, landing on
							// the last week of the month above or the first week of the month
							// below.
							if (weekIndex > 0)
							{
								accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonth, weekIndex - 1);
							}
							else
							{
								// get visible month above and return previous week for this one
								if (visibleMonthRow > 0)
								{
									VisibleMonth visibleMonthAbove = visibleMonths[visibleMonthRow - 1, visibleMonthColumn];
									accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonthAbove, visibleMonthAbove.Weeks.Length - 1);
								}
							}
						}
						break;
					case AccessibleNavigation.Down:
						{
							if (weekIndex < visibleMonth.Weeks.Length - 1)
							{
								accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonth, weekIndex + 1);
							}
							else
							{
								// get visible month below and return early week for this one
								if (visibleMonthRow < visibleMonthRows - 1)
								{
									VisibleMonth visibleMonthBelow = visibleMonths[visibleMonthRow + 1, visibleMonthColumn];
									accessible = this.WeekUIElement.GetWeekAccessibleObject(visibleMonthBelow, 0);
								}
							}
						}
						break;
				}

				// Any direction without a week target, such as FirstChild or a grid edge, is left
				// to the base implementation.
				if (accessible == null)
					accessible = base.Navigate(navdir);

				return accessible;
			}


			/// <summary>
			/// Gets the parent of an accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					AccessibleObject accessible = null;
					MonthUIElement monthUIElement =
						this.WeekUIElement.GetAncestor(typeof(MonthUIElement)) as MonthUIElement;
					if (monthUIElement != null)
						accessible = monthUIElement.AccessibilityInstance;

					return accessible;
				}
			}


			/// <summary>
			/// Returns the role of this object.
			/// </summary>
			public override AccessibleRole Role
			{
				get { return AccessibleRole.Row; }
			}


			/// <summary>
			/// Modifies the selection or moves the keyboard focus of the accessible object. 
			/// </summary>
			/// <param name="flags">AccessibleSelection - one of the AccessibleSelection flags.</param>
			public override void Select(AccessibleSelection flags)
			{
				// Disabled rows ignore all selection requests.
				if (this.WeekUIElement.Enabled == false)
					return;

				UltraMonthViewMultiBase monthViewMulti = this.WeekUIElement.monthViewMulti;
				ISelectableItem item = this.WeekUIElement.SelectableItem;
				// Flags are handled in order: remove first, then take, then extend or add. That
				// way a combined request such as TakeSelection with ExtendSelection starts from a
				// fresh selection.
				bool removeSelection = (AccessibleSelection.RemoveSelection == (AccessibleSelection.RemoveSelection & flags));
				if (removeSelection)
					monthViewMulti.SelectItem(item, false, true);

				bool takeSelection = (AccessibleSelection.TakeSelection == (AccessibleSelection.TakeSelection & flags));
				if (takeSelection)
					monthViewMulti.SelectItem(item, false, false);

				bool extendSelection = (AccessibleSelection.ExtendSelection == (AccessibleSelection.ExtendSelection & flags));
				bool addSelection = (AccessibleSelection.AddSelection == (AccessibleSelection.AddSelection & flags));
				if (extendSelection == true || addSelection == true)
				{
					monthViewMulti.SelectItem(item, extendSelection, addSelection);
				}
			}


			/// <summary>
			/// Returns the state of this object as a AccessibleStates value.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = AccessibleStates.None;

					// Reflect Enabled
					if (this.WeekUIElement.Enabled == false)
						state |= AccessibleStates.Unavailable;
					else
					{
						ISelectableItem selectable = this.WeekUIElement.SelectableItem;
						if (selectable != null)
						{
							bool selectableWhileShowingPreview = selectable.IsSelectable;
							bool selected = selectable.IsSelected;

							if (selectableWhileShowingPreview)
								state |= AccessibleStates.Selectable;

							if (selected)
								state |= AccessibleStates.Selected;
						}
					}

					// Visibility - bring this one last to finalize hide state
					if (this.Bounds.IsEmpty == true)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}


			/// <summary>
			/// Returns the value of the accessible object. 
			/// </summary>
			public override string Value
			{
				get { return string.Empty; }
				set { return; }
			}

			#endregion Overrides

			#region Internal Methods

			internal WeekUIElement WeekUIElement
			{ get { return this.weekUIElement; } }

			#endregion Internal Methods
		}

		#endregion WeekAccessibleObject

		#region DayUIElementDateComparer Class

		private class DayUIElementDateComparer : IComparer
		{
			#region IComparer Members

			/// <summary>
			/// Nulls sort before any day element, and two nulls (or the same element) compare as
			/// equal; otherwise days are ordered by date.
			/// </summary>
			public int Compare(object x, object y)
			{
				DayUIElement xDayElement = x as DayUIElement;
				DayUIElement yDayElement = y as DayUIElement;

				if (xDayElement == yDayElement)
					return 0;

				if (xDayElement == null)
					return -1;

				if (yDayElement == null)
					return 1;

				DateTime xDate = xDayElement.Date;
				DateTime yDate = yDayElement.Date;

				return DateTime.Compare(xDate, yDate);
			}

			#endregion
		}

		#endregion DayUIElementDateComparer Class

        
        #region AppStyling

        /// <summary>
        /// Gets the UI role of the element. 
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraScheduleControlBase schedControl = UltraMonthViewMultiBase.GetMonthViewMultiBase(this.Control);

                UltraScheduleControlRoleBase controlRole = (schedControl != null) ? schedControl.ScheduleControlRole : null;

                ScheduleControlBaseApplicationStylingRole element = ScheduleControlBaseApplicationStylingRole.ScheduleWeek;

                return controlRole.GetRole(element);
            }
        }

        #endregion //AppStyling

        
    }
	#endregion WeekUIElement
}
