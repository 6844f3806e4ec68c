using System;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolTip;

using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.DayView 
{
	#region AllDayEventAreaDayUIElement




	/// <summary>
	/// This is a sub-class of the UIElement. It represents a column of the
	/// AllDayEvent area.
	/// </summary>
	public class AllDayEventAreaDayUIElement : UIElement 
	{
		/// <summary>
		/// Index into the view's VisibleDays, not a column index; several elements can share one
		/// index when grouping by owner.
		/// </summary>
		private int visibleDayIndex;
		private Owner owner;
		private bool isFirstVisibleDay;
		private bool isLastVisibleDay;
		/// <summary>
		/// Recorded on every mouse down so a later double-click can be limited to the left button.
		/// </summary>
		private MouseButtons lastMouseDownButton = MouseButtons.None;
		/// <summary>
		/// Built lazily by AccessibilityInstance and dropped by Initialize, so a reused element
		/// never reports the name or date of its previous day.
		/// </summary>
		private AllDayEventAreaDayUIElementAccessibleObject accessibleInstance = null; 

		/// <summary>
		/// DayUIElement constructor.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="visibleDayIndex"></param>
		/// <param name="owner"></param>
		/// <param name="isFirstVisibleDay"></param>
		/// <param name="isLastVisibleDay"></param>
		public AllDayEventAreaDayUIElement( 
			UIElement parent, 
			int visibleDayIndex,
			Owner owner,
			bool isFirstVisibleDay,
			bool isLastVisibleDay
			) : base( parent )
		{
			// The first and last flags only affect the non-Office2007 borders; they are set from
			// column position, not from the date.
			this.isFirstVisibleDay = isFirstVisibleDay;
			this.isLastVisibleDay = isLastVisibleDay;

			// Must be set before PrimaryContext, which indexes VisibleDays with it; an index
			// outside that collection throws here.
			this.visibleDayIndex = visibleDayIndex;
			//
			// Set the primary context for this element.
			//
			this.PrimaryContext = this.DayView.VisibleDays[visibleDayIndex];

			this.owner = owner;
		}


		#region BorderSides

		/// <summary>
		/// Specifies area to draw borders
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// Office2007 draws left, right and bottom borders on every cell. Other styles draw
				// only the left border, plus the right border on the last cell, so adjacent cells
				// share a single line.
				if (this.DayView.ViewStyleResolved == ViewStyle.Office2007)
					return Border3DSide.Left | Border3DSide.Right | Border3DSide.Bottom;

				// This is the default border style
				Border3DSide all = Border3DSide.Left;

				// only draw the line on the right side for the last child.
				if (this.isLastVisibleDay)
					all = all | Border3DSide.Right;

				return all;
			}
		}

		#endregion // BorderSides

		#region BorderStyle

		/// <summary>
		/// Determines how the borders of this element should be drawn.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return UIElementBorderStyle.Solid;
			}
		}

		#endregion // BorderStyle

		#region DrawBackColor

		/// <summary>
		/// Draws the element's background.
		/// <seealso cref="DrawParams"/>
		/// </summary>
		/// <param name="drawParams">An initialized UIElemenDrawParams structure.</param>
		protected override void DrawBackColor( ref UIElementDrawParams drawParams )
		{
			// For the Office2007 style, let the base class handle background-colors
			if (this.DayView.ViewStyleResolved == ViewStyle.Office2007)
			{
				base.DrawBackColor(ref drawParams);
				return;
			}

			// Outside Office2007 the background is painted only for a selected day; unselected
			// cells stay transparent and show the area behind them.
			if ( this.DisplayAsSelected )
			{
				drawParams.DrawBackColor( this.RectInsideBorders );
			}
		}

		#endregion // DrawBackColor

		#region DrawBorders

		/// <summary>
		/// Draws the element's borders.
		/// <seealso cref="DrawBorders"/>
		/// </summary>
		/// <param name="drawParams">An initialized UIElemenDrawParams structure.</param>
		protected override void DrawBorders( ref UIElementDrawParams drawParams )
		{
			if (this.DayView.ViewStyleResolved == ViewStyle.Office2007)
			{
				base.DrawBorders(ref drawParams);
				return;
			}

			// The first cell draws no left line, so it does not double the edge of the parent
			// area.
			if (this.isFirstVisibleDay)
				return;

			Rectangle tmpRect = this.Rect;

			Pen pen = drawParams.GetPen(DrawCache.PenType.Pen, drawParams.AppearanceData.BorderColor);
			// Bottom - 1 keeps the line inside the rectangle, because Bottom is one past the last
			// row of pixels.
			drawParams.Graphics.DrawLine( pen, new Point(tmpRect.Left, tmpRect.Top), new Point(tmpRect.Left, tmpRect.Bottom - 1));
		}

		#endregion // DrawBorders

		#region DrawForeground

		/// <summary>
		/// Draws the foreground part of the element.
		/// <seealso cref="DrawParams"/>
		/// </summary>
		/// <param name="drawParams">An initialized UIElemenDrawParams structure.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
		}

		#endregion // DrawForeground

		#region GetContext

		/// <summary>
		/// Retrieves an instance of a context of the specified type, if any.
		/// </summary>
		/// <param name="type">The type of the context to retrieve.</param>
		/// <param name="checkParentElementContexts">if true, then any ancestor elements contexts will also be checked. If an ancestor has a matching context, then it will be returned.</param>
		/// <returns>An element context.</returns>
		public override object GetContext( System.Type type, bool checkParentElementContexts )
		{
			// The owner is returned only when one is set; a null owner falls through to the base
			// lookup.
			if (typeof(Owner).IsAssignableFrom(type))
			{
				if (this.owner != null)
					return this.owner;
			}

			if (typeof(DateTime).IsAssignableFrom(type))
			{
				UltraDayView view = this.DayView;
				// An index that is out of range returns null instead of throwing, because the cell
				// can outlive a change to VisibleDays.
				if (this.visibleDayIndex >= 0 && this.visibleDayIndex < view.VisibleDays.Count)				
					return view.VisibleDays[this.visibleDayIndex].Date;
				else
					return null;
			}

			return base.GetContext (type, checkParentElementContexts);
		}

		#endregion // GetContext

		#region InitAppearance

		/// <summary>
		/// Called to resolve appearance. 
		/// </summary>
		/// <param name="appearance">The appearance structure to resolve.</param>
		/// <param name="requestedProps">Flags that specify which properties need to be resolved.</param>
		/// <remarks>
		/// <p class="body">Before calling this method the appearance object is initialized
		/// by copying the properties from the ControlUIElement's Appearance (which is the resolved form of the
		/// control's UltraControlBase.Appearance property). Then, depending on the flags passed into
		/// the requestedProps parameter, the element's role is called to set additional
		/// appearance properties. The element role is the UIRole property of the element.
		/// </p>
		/// </remarks>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraDayView view = this.DayView;
			// Unlike GetContext, this indexes VisibleDays without a range check.
			DateTime day = view.VisibleDays[this.visibleDayIndex].Date;
			Owner owner = this.owner;
			bool displayAsSelected = this.DisplayAsSelected;

			view.ResolveAllDayEventAreaAppearance(ref appearance, ref requestedProps, day, owner, displayAsSelected );
		}

		#endregion // InitAppearance

		#region OnDoubleClick

		/// <summary>
		/// Called when this element is double-clicked.
		/// </summary>
		/// <param name="adjustableArea"></param>
		protected override void OnDoubleClick( bool adjustableArea )
		{
			this.OnDoubleClickHelper ( adjustableArea, true );		
		}

		/// <summary>
		/// verifyLastMouseButtonDown is false when the call comes from the accessible default
		/// action. There has been no mouse down then, so the left-button test is skipped.
		/// </summary>
		internal void OnDoubleClickHelper( bool adjustableArea, bool verifyLastMouseButtonDown )
		{
			// The base handler runs first even if no dialog is shown afterwards.
			base.OnDoubleClick (adjustableArea);

			UltraDayView view = this.DayView;
			bool clickOccurredWithLeftButton = this.lastMouseDownButton == MouseButtons.Left || !verifyLastMouseButtonDown;

			if ( view.AutoAppointmentDialog )
			{
				if ( clickOccurredWithLeftButton )
				{
					// A locked owner opens no dialog.
					if ( this.owner != null && this.owner.Locked )
						return;

					// Any in-place edit is ended before the dialog opens. If it is still in
					// progress afterwards, the dialog is not shown, so two edits never run at
					// once.
					view.InPlaceApptEditManager.EndCurrentEdit(false, true);
					if (view.InPlaceApptEditManager.EditInProgress == true)
						return;

					// The new appointment starts at midnight of the cell's day and ends 30 minutes
					// later; the true argument marks it as all-day.
					view.CalendarInfo.DisplayAppointmentDialog( this.DayView.VisibleDays[this.VisibleDayIndex].Date, 
						this.DayView.VisibleDays[this.VisibleDayIndex].Date.AddMinutes(30),true, this.owner );
				}

			}
		}

		#endregion // OnDoubleClick

		#region OnMouseDown

		/// <summary>
		/// Called when the left mouse button is pressed while the mouse is over the
		/// element.
		/// <seealso cref="OnMouseDown"/>
		/// </summary>
		/// <param name="e">Mouse Event Args</param>
		/// <param name="adjustableArea">Whether the area under the mouse is an adjustable area.</param>
		/// <param name="captureMouseForElement">
		/// <para class="body">
		/// An out parameter that allows the overider to specify another element for which to set
		/// mouse capture. By default this value is set to the UIElement that is
		/// calling this method, but the overrider can set a different element, or
		/// set it to null, which would cause no element to gain mouse capture.
		/// </para>
		/// </param>
		/// <returns>True if the event was consumed, false otherwise.</returns>
		protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, 
											 bool adjustableArea, 
											 ref UIElement captureMouseForElement )
		{
			bool result = base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			// Stored after the base call, so the value the double-click handler reads is the
			// button of this press.
			this.lastMouseDownButton = e.Button;

			return result;
		}

		/// <summary>
		/// Returns the owning UltraDayView control.
		/// </summary>
		internal UltraDayView DayView
		{
			get { return ((UltraDayView)this.Control); }
		}

		#endregion // OnMouseDown

		#region DisplayAsSelected

		/// <summary>
		/// Indicates whether this should be displayed as selected.
		/// </summary>
		internal bool DisplayAsSelected
		{
			get
			{
				UltraDayView view = this.DayView;
				if(view.HideSelection)
					return false;

				// When grouping by owner, a day element can be instantiated for second and subsequent
				// owner group's. However, a particular day is only selected inside the first owner group.
				// It is not selected in the second and subsequent groups. When clicking on an all day
				// event in the subsequent groups, the time range for the day is selected, which is
				// undesirable because the day in question is still not selected.
				// 
				if ( DayViewGroupingStyle.None != view.GroupingStyle && view.ActiveOwner != this.owner )
					return false;

				// Range check so that a stale index reads as not selected instead of throwing.
				if ( visibleDayIndex < 0 || visibleDayIndex >= view.VisibleDays.Count )
					return false;

				// Selection state belongs to the VisibleDay, not to the element. This is why the
				// owner check above is needed when grouping.
				return ((ISelectableItem)view.VisibleDays[visibleDayIndex]).IsSelected;
			}
		}

		#endregion // DisplayAsSelected

		#region VisibleDayIndex




		/// <summary>
		/// Gets the index of the visible day that this element represents
		/// in the view's VisibleDays collection.
		/// </summary>
		internal int VisibleDayIndex
		{
			get { return this.visibleDayIndex;  }
		}


		#endregion // VisibleDayIndex	
    
		#region Owner

		internal Owner Owner
		{
			get { return this.owner; }
		}

		#endregion // Owner
	
		#region Date

		/// <summary>
		/// Returns the associated date.
		/// </summary>	
		/// <remarks>
		/// <seealso cref="DateTime"/>
		/// </remarks>
		internal DateTime Date
		{
			get
			{
				UltraDayView view = this.DayView;

				if ( view == null )
					return DateTime.MinValue;

				// Only a null view is guarded; an out-of-range index throws here.
				return view.VisibleDays[this.visibleDayIndex].Date;
			}
		}

		#endregion //Date

		#region Initialize

		/// <summary>
		/// Rebinds an element reused by PositionChildElements to a new column. It must set the same
		/// state as the constructor.
		/// </summary>
		internal void Initialize(int visibleDayIndex, Owner owner, bool isFirstVisibleDay, bool isLastVisibleDay)
		{
			// unhook any accessible instance we have since it is no longer valid
			this.accessibleInstance = null;

			this.isFirstVisibleDay = isFirstVisibleDay;
			this.isLastVisibleDay = isLastVisibleDay;

			this.visibleDayIndex = visibleDayIndex;

			//
			// Set the primary context for this element.
			//
			this.PrimaryContext = this.DayView.VisibleDays[visibleDayIndex];

			this.owner = owner;
		}

		#endregion //Initialize

		#region Tooltips

		#region OnMouseHover

		/// <summary>
		/// Called when the mouse hovers over this element.
		/// </summary>
		protected override void OnMouseHover()
		{
			base.OnMouseHover();

			UltraDayView dayView = this.DayView;
			DateTime date = dayView.VisibleDays[this.visibleDayIndex].Date;

			// The final true argument appears to select the all-day variant of the check, matching
			// the true passed to the add and remove calls below.
			if (dayView.ShouldDisplayClickToAddAppointmentUIElement( 
				dayView.ShowClickToAddIndicatorResolved, 
				date, 
				this.owner, 
				true ))
			{
				// Calculate Rect for AppointmentCommandUIElement from mouse position
				Point controlPoint = dayView.PointToClient(System.Windows.Forms.Control.MousePosition);
				ControlUIElementBase ctrlElement = this.ControlElement;
				// Hover can be raised while a child, such as an event bar, lies under the cursor.
				// The hit test stops the indicator from appearing in that case.
				UIElement hitTestElement = ctrlElement.ElementFromPoint(controlPoint);

				// Make sure this method is only being called in response to the mouse hovering over us
				if (hitTestElement == this)
				{
					Rectangle rScheduleTip = this.RectInsideBorders;
					Rectangle rCommandArea = rScheduleTip;
					// The indicator is a strip ClickToAddIndicatorHeight tall, inset 4 pixels on
					// each side and sitting 1 pixel above the inner bottom. For example, with a
					// height of 18 and an inner bottom of 60, it spans Y 41 to 58.
					int x = dayView.AllDayEventManager.ClickToAddIndicatorHeight;
					rCommandArea.Height = x;
					rCommandArea.Inflate(AllDayEventAreaUIElement.ALLDAYEVENT_SIDE_PADDING * -1, 0);
					rCommandArea.Y = rScheduleTip.Bottom - x - 1;

					UltraScheduleControlBase.AddClickToAddAppointmentUIElement( this, rCommandArea, true, true);
					return;
				}
			}
		}

		#endregion OnMouseHover

		#region WantsMouseHoverNotification

		/// <summary>
		/// Gets a value indicating if this element needs mouse hover notification.
		/// </summary>
		protected override bool WantsMouseHoverNotification
		{
			get
			{
				// Hover events are requested only while the click-to-add indicator is enabled, so
				// no hit testing is done otherwise.
				return this.DayView.ShowClickToAddIndicatorResolved;
			}
		}

		#endregion WantsMouseHoverNotification

		#region OnMouseLeave

		/// <summary>
		/// Called when the mouse leaves this element.
		/// </summary>
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();

			// Runs on every leave, whether or not an indicator was added.
			UltraScheduleControlBase.RemoveClickToAddAppointmentUIElement(this, true);
		}

		#endregion OnMouseLeave

		#endregion Tooltips

		#region GetAssociatedElement

		internal UIElement GetAssociatedElement(Type typeOfElement)
		{
			if (typeOfElement == null)
				return null;
			
			UltraDayView dayView = this.DayView;
			if ( dayView == null )
				return null;
			bool appointmentGroupingInEffect = dayView.IsAppointmentGroupingInEffect;
			DateTime visibleDay = this.Date;
			Owner owner = this.Owner;
			// With appointment grouping, the search stays inside this cell's group; otherwise it
			// covers the whole control.
			UIElement parentElement = appointmentGroupingInEffect ? base.GetAncestor(typeof(GroupUIElement)) : base.ControlElement;

			if (parentElement != null)
			{
				// Owner headers are matched by owner alone. Other elements are matched by date, or
				// by date and owner when grouping, so the match lands in the same column of the
				// same group.
				UIElement returnValue = parentElement.GetDescendant(typeOfElement,
					// The headers are not associated with the date so only compare
					// when the element is not one of them.
					//
					(typeOfElement == typeof(OwnerHeaderUIElement) || typeOfElement.IsSubclassOf(typeof(OwnerHeaderUIElement)))
					? new object[] { owner } // OwnerHeaderUIElement
					: !appointmentGroupingInEffect ? new object[] { visibleDay } // check for date only
						: new object[] { visibleDay, owner });

				return returnValue;
			}

			return null;
		}

		#endregion GetAssociatedElement

		#region AccessibilityInstance

		/// <summary>
		/// Returns an instance based from AccessibleObject.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				if (null == this.accessibleInstance)
				{
					AccessibleRole role = UltraDayView.DayViewAccessibleObject.AccessibleRole_AllDayEventAreaDayUIElement;

					Owner owner = this.owner;
					// The owner name is appended in brackets so that cells for the same day in
					// different owner groups get distinct names.
					string ownerText = ( null != owner 
										? string.Format(" [{0}]", owner.NameResolved) 
										: string.Empty );

					UltraDayView dayView = this.DayView;
					Infragistics.Win.UltraWinSchedule.VisibleDay day = dayView.VisibleDays[ this.visibleDayIndex ];

					string namePart = SR.GetString("AllDayEventAreaDayUIElementAccessibleObject_DisplayName");
					string datePart = day.Date.ToShortDateString();
					string name = string.Format( "{0}: {1}{2}", namePart, datePart, ownerText ); 
					string description = day.Date.ToLongDateString();

					this.accessibleInstance = new AllDayEventAreaDayUIElementAccessibleObject(this, role, name, description);
				}

				return this.accessibleInstance.AccessibleObject;
			}
		}

		#endregion AccessibilityInstance

		#region IsAccessibleElement

		/// <summary>
		/// Returns whether this UIElement is an IAccessibleElement.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}

		#endregion IsAccessibleElement

		#region AllDayEventAreaDayUIElementAccessibleObject

		internal class AllDayEventAreaDayUIElementAccessibleObject : UIElementAccessibleObject
		{
			private AllDayEventAreaDayUIElement allDayEventAreaDayElement = null;

			public AllDayEventAreaDayUIElementAccessibleObject(AllDayEventAreaDayUIElement allDayEventAreaDayElement,
				AccessibleRole role, string name, string description)
				: base(allDayEventAreaDayElement, role, name, description)
			{
				if (null == allDayEventAreaDayElement)
					throw new ArgumentNullException("allDayEventAreaDayElement");

				this.allDayEventAreaDayElement = allDayEventAreaDayElement;
			}

			#region GetChild

			public override AccessibleObject GetChild(int index)
			{
				int count;
				UIElement[] elements = null;
				// The list is rebuilt on every call, so the count and the indexing always reflect
				// the current layout.
				this.GetAccessibleChildrenHelper(ref elements, out count);

				// An index outside the range yields null instead of throwing.
				UIElement element = index >= 0 && index < count
					? elements[index]
					: null;

				if (null == element)
					return null;

				return element.AccessibilityInstance;
			}

			#endregion GetChild

			#region GetChildCount

			public override int GetChildCount()
			{
				int count;
				UIElement[] elements = null;
				this.GetAccessibleChildrenHelper(ref elements, out count);

				return count;
			}

			#endregion GetChildCount

			#region GetAccessibleChildrenHelper

			private void GetAccessibleChildrenHelper(ref UIElement[] elements, out int count)
			{
				// A day area day element will only have child elements that are of type 
				// AllDayEventUIElement and that start on this date.
				AllDayEventAreaUIElement allDayEventArea = this.allDayEventAreaDayElement.GetAncestor(typeof(AllDayEventAreaUIElement)) as AllDayEventAreaUIElement;
				// The children are the event bars of the whole area. A bar spans several days, so
				// it is listed only under the cell of its start date.
				System.Collections.ArrayList children = UltraDayView.DayViewAccessibleObject.GetChildUIElements(allDayEventArea, typeof(AllDayEventUIElement));
				DateTime focusedDate = this.allDayEventAreaDayElement.Date;

				// scroll backwards through the list so that we can remove the on-demand ones
				for (int i = children.Count - 1; i >= 0; i--)
				{
					AllDayEventUIElement allDayEventElement = children[i] as AllDayEventUIElement;

					// if it does not start on the parent's date then remove it
					if (allDayEventElement.StartDate != focusedDate)
						children.RemoveAt(i);
				}

				// The array is typed as UIElement, so every entry must be a UIElement.
				elements = (UIElement[])children.ToArray(typeof(UIElement));
				count = elements.Length;
			}

			#endregion GetAccessibleChildrenHelper

			#region GetFocused

			public override AccessibleObject GetFocused()
			{
				if ((this.State & AccessibleStates.Focused) != AccessibleStates.Focused)
					return null;

				return this.AccessibleObject;
			}

			#endregion GetFocused

			#region GetSelected

			public override AccessibleObject GetSelected()
			{
				if ((this.State & AccessibleStates.Selected) != AccessibleStates.Selected)
					return null;

				return this.AccessibleObject;
			}

			#endregion GetSelected

			#region Parent

			public override AccessibleObject Parent
			{
				get	
				{
					UltraDayView dayView = this.allDayEventAreaDayElement.DayView;
					bool appointmentGroupingInEffect = dayView.IsAppointmentGroupingInEffect;

					// With appointment grouping, the parent is the group element. A cell with no
					// group ancestor then has no parent rather than falling back to the control.
					if (appointmentGroupingInEffect)
					{
						GroupUIElement groupElement = this.allDayEventAreaDayElement.GetAncestor(typeof(GroupUIElement)) as GroupUIElement;

						if (null == groupElement)
							return null;

						return groupElement.AccessibilityInstance;
					}
						
					return dayView.AccessibilityObject;
				}
			}

			#endregion Parent

			#region Select

			public override void Select(AccessibleSelection flags)
			{
				UltraDayView dayView = this.allDayEventAreaDayElement.DayView;

				if (null == dayView)
					return;

				// Selection goes through the view's VisibleDay, so every owner column for the same
				// day shares one selection.
				UltraDayView.DayViewAccessibleObject.ProcessSelection(dayView, dayView.VisibleDays[this.allDayEventAreaDayElement.VisibleDayIndex], flags);
			}

			#endregion Select

			#region State

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = 0;

					UltraDayView dayView = this.allDayEventAreaDayElement.DayView;

					if (null == dayView)
						return state;

					Infragistics.Win.UltraWinSchedule.VisibleDay visibleDay = dayView.VisibleDays[this.allDayEventAreaDayElement.VisibleDayIndex];
					bool selected = ((ISelectableItem)visibleDay).IsSelected;

					state |= AccessibleStates.Selectable;
					state |= AccessibleStates.Focusable;

					if (!dayView.Visible)
						state |= AccessibleStates.Invisible;

					if (selected)
						state |= AccessibleStates.Selected;

					// The focus check compares against the VisibleDay for this index, so with
					// grouping every cell of that day reports Focused.
					object focusedElement = dayView.GetFocusableItem(DayViewFocusableItem.VisibleDay);
					if (focusedElement is Infragistics.Win.UltraWinSchedule.VisibleDay && 
						focusedElement == dayView.VisibleDays[this.allDayEventAreaDayElement.VisibleDayIndex])
						state |= AccessibleStates.Focused;

					// Empty bounds are taken to mean the cell is scrolled or laid out out of view.
					if (this.Bounds.IsEmpty)
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}

			#endregion State

			#region Navigate

			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				UltraDayView dayView = this.allDayEventAreaDayElement.DayView;

				if (null == dayView || null == dayView.UIElement)
					return null;

				UIElement startElement = dayView.UIElement;

				if (null == startElement)
					return null;

				UIElement element = null;

				switch (navdir)
				{
					case AccessibleNavigation.Left:
					case AccessibleNavigation.Right:
						System.Collections.ArrayList visibleDayElements = new System.Collections.ArrayList();
						// Left and right move through the cells in the element order returned for
						// the whole control, crossing group boundaries. The first or last cell has
						// no neighbour and yields null.
						UltraDayView.DayViewAccessibleObject.GetDescendantUIElements(startElement, typeof(AllDayEventAreaDayUIElement), ref visibleDayElements, true);

						int pos = visibleDayElements.IndexOf(this.allDayEventAreaDayElement);
						int newPos = (navdir == AccessibleNavigation.Left) ? pos - 1 : pos + 1;
						if (newPos >= 0 && newPos < visibleDayElements.Count)								
							element = visibleDayElements[newPos] as AllDayEventAreaDayUIElement;
						break;
					case AccessibleNavigation.Up:
					{
						DayViewGroupingStyle groupingStyle = dayView.GroupingStyle;
						// With OwnerWithinDate the cell sits under owner headers; otherwise it
						// sits under day headers.
						Type associatedElementType = (groupingStyle == DayViewGroupingStyle.OwnerWithinDate) ? typeof(OwnerHeaderUIElement) : typeof(DayHeaderUIElement);
						UIElement associatedElement = this.allDayEventAreaDayElement.GetAssociatedElement(associatedElementType);
						element = associatedElement;
						break;
					}
					case AccessibleNavigation.Down:
						// Down moves to the matching time-slot day column.
						DayUIElement dayElement = this.allDayEventAreaDayElement.GetAssociatedElement(typeof(DayUIElement)) as DayUIElement;
						element = dayElement;
						break;
				}

				if (null == element)
					return null;

				return element.AccessibilityInstance;
			}

			#endregion Navigate
			#region DefaultAction

			/// <summary>
			/// Gets the default action for the current <see cref="AccessibleObject"/>.
			/// </summary>
			public override string DefaultAction
			{
				get
				{
					UltraDayView dayView = this.allDayEventAreaDayElement.DayView;
					// The double-click action is advertised only when a double-click would open a
					// dialog.
					bool autoAppointmentDialog = null != dayView && dayView.AutoAppointmentDialog;

					if (autoAppointmentDialog)
					{
						string defaultAction = SR.GetString("WinScheduleAccessibleObject_DefaultAction_DoubleClick");
						return defaultAction;
					}

					return base.DefaultAction;
				}
			}

			#endregion DefaultAction
			#region DoDefaultAction

			/// <summary>
			/// Performs the default action associated with this <see cref="AccessibleObject"/>.
			/// </summary>
			public override void DoDefaultAction()
			{
				UltraDayView dayView = this.allDayEventAreaDayElement.DayView;
				bool autoAppointmentDialog = null != dayView && dayView.AutoAppointmentDialog;

				if (autoAppointmentDialog)
				{
					// The day is selected before the helper runs. The helper is told to skip the
					// mouse-button check, because no mouse down took place.
					this.Select(AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection);
					this.allDayEventAreaDayElement.OnDoubleClickHelper(false, false);
				}
				else
				{
					base.DoDefaultAction();
				}
			}
			#endregion // DoDefaultAction
		}

		#endregion AllDayEventAreaDayUIElementAccessibleObject
	}

	#endregion // DayUIElement
}
