namespace Infragistics.Win.UltraWinSchedule.DayView
{
    using System.Windows.Forms;
    using System.Drawing;
    using System;
    using System.Collections;
    using Infragistics.Win;
    using Infragistics.Win.AppStyling;
    using Infragistics.Win.UltraWinSchedule.DayView.ElementDrawFilters;
    using Infragistics.Win.UltraWinSchedule.Internal.ElementsCore;
    using Infragistics.Win.UltraWinSchedule.Internal.Drawing;
    using Infragistics.Win.UltraWinSchedule.Internal;
    using Infragistics.Win.UltraWinSchedule.Internal.UIElements;
    using Infragistics.Shared;

    /// <summary>
    /// Represents the timeslot in dayview
    /// </summary>
    public class TimeSlotUIElement : UIElement
    {
		#region Member Variables
        
		/// <summary>
		/// Index into DayView.TimeSlots; it also selects this element's PrimaryContext, so it must
		/// stay in range of that collection.
		/// </summary>
		private int						timeSlotIndex;
        private bool                    isFirstTimeSlot;
        private bool                    inFirstVisibleDay;
        /// <summary>
        /// Remembered on mouse down so that a double-click only opens the appointment dialog when
        /// the left button started it.
        /// </summary>
        private MouseButtons            lastMouseDownButton = MouseButtons.None;
        /// <summary>
        /// Width in pixels of the bar at the left of each cell; borders, the all-day fill and the
        /// click-to-add hint are all offset by it.
        /// </summary>
        internal static readonly int    COLOR_BAR_WIDTH = 6;
        private TimeSlotUIElementAccessibleObject accessibleInstance = null;

		#endregion //Member Variables

		#region Constructor
		public TimeSlotUIElement( UIElement parent, 
									int	timeSlotIndex,
                                    bool isFirstTimeSlot,
                                    bool inFirstVisibleDay ) : base ( parent )
		{
			this.Initialize(timeSlotIndex, isFirstTimeSlot, inFirstVisibleDay);
		}

		/// <summary>
		/// Called by the constructor and again when the element is reused for another slot, so
		/// every per-slot field must be reset here.
		/// </summary>
		public void Initialize( int	timeSlotIndex,
                                bool isFirstTimeSlot,
                                bool inFirstVisibleDay)
		{
            // When initializing, clear old accessible object (since the element is being reused)
            this.accessibleInstance = null;

			this.timeSlotIndex = timeSlotIndex;
            this.isFirstTimeSlot = isFirstTimeSlot;
            this.inFirstVisibleDay = inFirstVisibleDay;

			// PrimaryContext lets the element be found and reused by slot; an index outside
			// TimeSlots throws here.
			this.PrimaryContext = this.DayView.TimeSlots[ timeSlotIndex ];
		}

		#endregion //Constructor

        #region Base class overrides

        // Borders are drawn only with the Office 2007 view style.
        // 
        /// <summary>
        /// Draws the dayview cell borders.
        /// </summary>
        /// <param name="drawParams"></param>
        protected override void DrawBorders(ref UIElementDrawParams drawParams)
        {
            // Other view styles draw their lines by hand in DrawForeground, so the base borders
            // would double them.
            if (this.IsOffice2007)
                base.DrawBorders(ref drawParams);
        }

        /// <summary>
        /// Callback to resolve element's appearance.
        /// </summary>
        /// <param name="appearance">Appearance data structure to set the resolved apperance into.</param>
        /// <param name="requestedProps"></param>
		protected override void InitAppearance( ref AppearanceData			appearance, 
												ref AppearancePropFlags		requestedProps )
		{
		    UltraDayView dayView = this.DayView;
			dayView.ResolveTimeSlotAppearance( this.TimeSlot, this.DateResolved, this.Owner, ref appearance, ref requestedProps );
			
			// The base call runs after the day view has resolved the slot appearance, so the
			// view-specific values take priority over defaults.
			base.InitAppearance( ref appearance, ref requestedProps );

			// Remove the border color from the requested properties.
			//
			requestedProps &= ~AppearancePropFlags.BorderColor;
		}

		/// <summary>
		///  Method called to draw foreground after all child-elements have been drawn.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams ) 
		{
            // Office 2007 relies on the base borders set up by BorderSides and BorderStyle; the
            // hand-drawn grid and colour bar below are skipped entirely.
            if ( this.IsOffice2007 )
            {
                base.DrawForeground( ref drawParams );
                return;
            }

			UltraDayView			dayView = drawParams.ControlElement.Control as UltraDayView;
			ViewStyle				viewStyle = dayView.ViewStyleResolved;
            Rectangle               rect    = this.RectInsideBorders;
			Color					borderColor = Color.Empty;
			Pen						colorPen = null, pen = null;

			// Get the border color set by the appearance.
			// 
			AppearanceData			appData = drawParams.AppearanceData;
			// An appearance border colour replaces the system pens for the top, left and
			// colour-bar lines; the first-day left line still uses the working pen.
			if ( appData.HasPropertyBeenSet(AppearancePropFlags.BorderColor) )
			{
				borderColor = appData.BorderColor;
				colorPen	= drawParams.GetPen( DrawCache.PenType.CustomColor, borderColor );
			}

			// Draw Time slots borders
			//
			Pen workingPen = drawParams.GetPen( DrawCache.PenType.ControlDark, SystemColors.ControlDark );
			Pen nonWorkPen = drawParams.GetPen( DrawCache.PenType.ControlDarkDark, SystemColors.ControlDarkDark );

			// Draw top border
			if ( borderColor != Color.Empty )
				pen = colorPen;
			else
				pen = workingPen;
			// The top line is drawn one pixel above the inner rect and starts after the colour
			// bar, so it does not cross the bar.
			drawParams.Graphics.DrawLine( pen, new Point(rect.Left+COLOR_BAR_WIDTH+1, rect.Top-1), new Point(rect.Right-1, rect.Top-1) );

			// Only the Standard style draws a bottom line; the others rely on the next slot's top
			// line.
			if ( viewStyle == ViewStyle.Standard )
				// Draw Bottom border
				drawParams.Graphics.DrawLine( pen, new Point(rect.Left+COLOR_BAR_WIDTH+1, rect.Bottom-1), new Point(rect.Right-1, rect.Bottom-1) );

			// Draw left border
			if ( !InFirstVisibleDay && viewStyle == ViewStyle.Office2003 )
				// If its Office2003 style and it not the first visible day draw the border with pen color similiar to OL2003
				// Office 2003.
				workingPen = drawParams.GetPen( DrawCache.PenType.CustomColor, SystemColors.WindowText );

			// The first visible day has no day to its left, so its left edge uses the lighter
			// working pen.
			if ( InFirstVisibleDay )
				pen = workingPen;
			else if ( borderColor != Color.Empty )
				pen = colorPen;
			else
				pen = nonWorkPen;
			drawParams.Graphics.DrawLine( pen, new Point(rect.Left, rect.Top), new Point(rect.Left, rect.Bottom) );

			// This reassignment is not read again; the colour-bar line below uses colorPen or
			// nonWorkPen.
			if ( viewStyle == ViewStyle.Office2003 )
				// If it is Office2003 style then draw the color bar border again with the pen color similiar to OL2003
				// Office 2003.
				workingPen = drawParams.GetPen( DrawCache.PenType.CustomColor, SystemColors.WindowText );

			// Draw color bar border
			if ( borderColor != Color.Empty )
				pen = colorPen;
			else
				pen = nonWorkPen;
			drawParams.Graphics.DrawLine( pen, new Point(rect.Left+COLOR_BAR_WIDTH, rect.Top), new Point(rect.Left+COLOR_BAR_WIDTH, rect.Bottom) );

			// With COLOR_BAR_WIDTH 6 the fill starts one pixel right of the left line and is 5
			// pixels wide, ending just before the separator at Left+6.
			Rectangle			colorBarRect = rect;
			// remove the border
			colorBarRect.X += 1;
			colorBarRect.Width = COLOR_BAR_WIDTH - 1; 
			// The idle colour fills the whole bar first; the all-day portion is painted over it.
			Brush		idleTimeBrush = drawParams.CreateSolidBrush(dayView.IdleTimeBarColor);
			drawParams.Graphics.FillRectangle( idleTimeBrush, colorBarRect );
			idleTimeBrush.Dispose();

			int startPixel = 0, endPixel = 0;
			Color		barColor;
			// Pixels are offsets from the slot top, and both ends are inclusive; for example 0 and
			// 10 fill 11 pixels.
			if ( this.GetPortionOfTimeSlotUsedByAllDayEvents(  ref startPixel, ref endPixel, out barColor ) )
			{
				colorBarRect.Y += startPixel;
				colorBarRect.Height = endPixel - startPixel + 1;
				// An appointment without its own bar colour falls back to blue.
				if ( Color.Empty == barColor )
					barColor = Color.Blue;
				Brush		allDayBrush = drawParams.CreateSolidBrush(barColor);
				drawParams.Graphics.FillRectangle( allDayBrush, colorBarRect );
				allDayBrush.Dispose( );
			}
		}

        /// <summary>
        /// SelectableItem of this element
        /// </summary>       
        public override ISelectableItem SelectableItem
        {
            get
            {
                // The owner and visible day come from the enclosing day element; with none,
                // visibleDay is passed as null.
                DayUIElement dayElement = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;
                VisibleDay visibleDay = null == dayElement ? null : dayElement.VisibleDay;
                return new SelectableTimeSlot( this.DayView,
                                                this.StartDateTime,
                                                this.EndDateTime,
                                                SelectableTimeSlotType.TimeSlotSelection,
                                                this.OverallPosition,
                                                this.Owner,
                                                visibleDay );  
            }
        }

        /// <summary>
        /// OnDoubleClick
        /// </summary>
        /// <param name="adjustableArea"></param>
        protected override void OnDoubleClick(bool adjustableArea)
        {
            this.OnDoubleClickHelper(adjustableArea, true);
        }

        /// <summary>
        /// verifyLastMouseButtonDown is false for the accessible default action, which has no mouse
        /// press to check.
        /// </summary>
        internal void OnDoubleClickHelper(bool adjustableArea, bool verifyLastMouseButtonDown)
        {
            base.OnDoubleClick(adjustableArea);

            UltraDayView dayView = this.DayView;
            bool isButtonLeft = MouseButtons.Left == this.lastMouseDownButton || !verifyLastMouseButtonDown;
            if ( dayView.AutoAppointmentDialog && isButtonLeft )
            {
		        DayUIElement dayElement = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;
                Owner owner = null == dayElement ? dayView.ActiveOwner : dayElement.Owner;

                // A locked owner never gets a new appointment dialog.
                if ( null != owner && owner.Locked )
                    return;

                // First end any in-place edit that's in progress. If user chooses
                // not to save the edit then don't bring up the appt dialog.
                //
                dayView.InPlaceApptEditManager.EndCurrentEdit( false, true );
                // If the user kept the edit open instead of ending it, opening the dialog would
                // leave two edits active.
                if ( dayView.InPlaceApptEditManager.EditInProgress )
                    return;

				dayView.DisplayAppointmentDialog( false, this.StartDateTime, owner, this.TimeSlot.TimeSpanned );
            }
        }

        /// <summary>
        /// OnMouseDown
        /// </summary>
        /// <param name="e"></param>
        /// <param name="adjustableArea"></param>
        /// <param name="captureMouseForElement"></param>
        /// <returns></returns>
        protected override bool OnMouseDown(System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
        {
            bool result = base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
            // Recorded after the base handler so a later double-click can tell which button
            // started it.
            this.lastMouseDownButton = e.Button;
            return result;
        }
        #endregion //Base class overrides

        #region Properties
        /// <summary>
        /// Gets the borders to draw.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                if ( this.IsOffice2007 )
                {
					bool isFirstTimeSlot = this.IsFirstTimeSlot;

					// Office 2007 gives the first row no top border; each later row draws the line
					// between itself and the row above.
					Border3DSide borderSides = 0;
					// Draw a top border on every time slot row except the first one.
					//
					borderSides |= !isFirstTimeSlot ? Border3DSide.Top : 0;
					return borderSides;
                }

                return base.BorderSides;
            }
        }

        /// <summary>
        /// Gets the border style of the element. The Office 2007 view style uses a solid border.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                if ( !this.IsOffice2007 )
                    return base.BorderStyle;

                return UIElementBorderStyle.Solid;
            }
        }

        internal UltraDayView DayView
        {
            get
            {
                return (UltraDayView)this.Control;
            }
        }

        internal int TimeSlotIndex
        {
            get
            {
                return this.timeSlotIndex;
            }
            set
            {
                // Reassigning the same index skips the needless PrimaryContext lookup.
                if ( value == this.timeSlotIndex )
                    return;
                this.timeSlotIndex = value;
                this.PrimaryContext = this.DayView.TimeSlots[ this.timeSlotIndex ];
            }
        }

        internal int OverallPosition
        {
            get
            {
                UltraDayView dayView = this.DayView;
                int indexOfVisibleDay = dayView.VisibleDays.GetIndexOf(this.VisibleDay);
                // Slots are numbered across all visible days; for example day 2 with 48 slots and
                // slot 5 gives 101.
                return (indexOfVisibleDay * dayView.TotalTimeSlots) + this.TimeSlotIndex;
            }
        }

        internal TimeSlot TimeSlot
        {
            get
            {
                return this.DayView.TimeSlots[ this.TimeSlotIndex ];
            }
        }

        internal bool IsFirstTimeSlot
        {
            get { return this.isFirstTimeSlot; }
            set { this.isFirstTimeSlot = value; }
        }

        internal bool InFirstVisibleDay
        {
            get { return this.inFirstVisibleDay; }
            set { this.inFirstVisibleDay = value; }
        }

        internal DateTime StartDateTime
        {
            get
            {
                return this.DateResolved.Date.Add( this.TimeSlot.StartTime.TimeOfDay );
            }
        }

        internal DateTime EndDateTime
        {
            get
            {
                TimeSpan endTime = this.TimeSlot.EndTime.TimeOfDay;
                // Math.Max makes the seconds at least 59, so the end is inclusive to the last
                // second of its minute; for example 09:29 gives 09:29:59.
                TimeSpan seconds = new TimeSpan(endTime.Hours, endTime.Minutes, Math.Max(endTime.Seconds, 59));
                return this.DateResolved.Date.Add( seconds );
            }
        }

        /// <summary>
        /// Returns the date that this TimeSlotUIElement represents.
        /// </summary>
        internal DateTime DateResolved
        {
            get 
            {
                DateTime date = (DateTime)this.Parent.GetContext(typeof(DateTime));
                date = date.Date;

                UltraDayView dayView = this.DayView;
                UltraCalendarInfo calInfo = dayView.CalendarInfo;
                TimeSpan logicalDayOffset = calInfo.LogicalDayOffset;
                // With a logical day offset, late slots can fall on the next calendar date; for
                // example a 6 h offset plus a 20 h slot offset adds 26 h and moves the date one
                // day on.
                if (logicalDayOffset != TimeSpan.Zero)
                {
                    double addMins = logicalDayOffset.TotalMinutes + this.TimeSlot.OffsetFromDayStart.TotalMinutes;
                    date = date.AddMinutes(addMins);
                    date = date.Date;
                }
                
                return date; 
            }
        }

		internal bool IsSelected
		{
			get
			{
				return this.DayView.IsDateTimeInSelectedTimeSlotRange( this.StartDateTime, this.Owner );
			}
		}

        internal VisibleDay VisibleDay
		{
			get
			{
				DateTime date = (DateTime)this.Parent.GetContext( typeof( DateTime ) );
				return this.DayView.VisibleDays[ date ];
			}
		}

        internal Owner Owner
        {
            get
            {
                // Only a direct DayUIElement parent supplies an owner; any other parent yields
                // null.
                DayUIElement dayElement = this.Parent as DayUIElement;
                if ( null == dayElement )
                    return null;
                return dayElement.Owner;
            }
        }

        /// <summary>
        /// Returns false when no matching event touches the slot; the pixel outputs are then left
        /// unchanged.
        /// </summary>
        internal bool GetPortionOfTimeSlotUsedByAllDayEvents( ref int returnStartPixel,
                                                              ref int returnEndPixel,
                                                              out Color barColor )
        {
            barColor = Color.Empty;

            UltraDayView view = this.DayView;

            // 99 and -1 are sentinels for 'not found'; the minute offsets they are compared with
            // stay below 99 for intervals under that.
            int startTimeFlattened = 99;
            int endTimeFlattened = -1;
            TimeSlot slot = view.TimeSlots[ this.TimeSlotIndex ];
            DateTime date = (DateTime)this.Parent.GetContext( typeof( DateTime ) );
            date = date.Date;
            DateTime slotStart = date.Add( slot.StartTime.TimeOfDay );
            // The end is one minute past the slot's end time so events touching the final minute
            // are counted.
            DateTime slotEnd = date.Add( slot.EndTime.TimeOfDay ).AddMinutes( 1 );

            Owner owner = null;
            // Without grouping by owner every event counts; when grouped, only events of this
            // column's owner count.
            if ( DayViewGroupingStyle.None != view.GroupingStyle )
            {
                DayUIElement dayElement = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;
                if ( null != dayElement )
                    owner = dayElement.Owner;
            }

            // To isolate the part of the timeslot cell that is used by the all-day event,
            // we have to loop through all the events and see if they have crossed this timeslot
            // and find out the earliest and the latest dates that are in this timeslot.
            // If we find the earliest date is there in the current element and the earliest date
            // is not midnight then we will have to find out what portion of this timeslot is used
            // by the date. Same goes for the latest date.
            //
            foreach ( AllDayEvent itemAllDayEvent in view.AllDayEventManager.Events )
            {
                // Only appointments that are not all day events but are displayed in the
                // all day event area are considered.
                // 
                if ( itemAllDayEvent.EventReference is Appointment && ! ((Appointment)itemAllDayEvent.EventReference).AllDayEvent && view.DisplayAppointmentInAllDayEventArea( (Appointment)itemAllDayEvent.EventReference ) )
                {
                    if ( null == owner || ((Appointment)itemAllDayEvent.EventReference).IsAssociatedWithOwner(owner) )
                    {
                        // Only events containing the slot's start or end are tested, so an event
                        // lying wholly inside the slot is not matched.
                        if ( ( slotStart >= itemAllDayEvent.StartTime && slotStart <= itemAllDayEvent.EndTime ) || ( slotEnd >= itemAllDayEvent.StartTime && slotEnd <= itemAllDayEvent.EndTime ) )
                        {
                            // The first matching appointment supplies the bar colour; later
                            // matches only widen the covered range.
                            if ( Color.Empty == barColor )
                                barColor = ((Appointment)itemAllDayEvent.EventReference).BarColor;

                            if ( itemAllDayEvent.StartTime <= slotStart )
                                startTimeFlattened = 0;
                            else
                            {
                                TimeSpan timeSpan = itemAllDayEvent.StartTime - slotStart;
                                if ( timeSpan.TotalMinutes < startTimeFlattened )
                                    startTimeFlattened = Convert.ToInt32( timeSpan.TotalMinutes );
                            }

                            if ( itemAllDayEvent.EndTime >= slotEnd )
                                endTimeFlattened = (int)view.TimeSlotInterval;
                            else
                            {
                                TimeSpan timeSpan = itemAllDayEvent.EndTime - slotStart;
                                if ( timeSpan.TotalMinutes > endTimeFlattened )
                                    endTimeFlattened = Convert.ToInt32( timeSpan.TotalMinutes );
                            }

                            // Once the whole slot is covered no later event can change the result,
                            // so the loop stops early.
                            if ( 0 == startTimeFlattened && (int)view.TimeSlotInterval == endTimeFlattened )
                                break;
                        }
                    }
                }
            }
                    
            if ( 99 != startTimeFlattened && -1 != endTimeFlattened)
            {
                float pixel;

                pixel = ((float)startTimeFlattened)/((int)view.TimeSlotInterval);
                returnStartPixel = Convert.ToInt32( pixel * view.TimeSlotHeight );

                // The end is clamped to the slot so the bar never runs into the next cell; for
                // example with a 30-minute interval and height 20, 15 minutes maps to 10 pixels.
                pixel = Math.Min(1.0f, ((float)endTimeFlattened)/((int)view.TimeSlotInterval));
                returnEndPixel = Convert.ToInt32( pixel * view.TimeSlotHeight );

                return true;
            }
            
            return false;
        }

        internal bool IsXCoordinateInElement( int xCoordinate )
		{
			Rectangle rect = this.Rect;
			// Only the x coordinate is tested; the top edge is used for y so it always lies inside
			// the rect.
			return rect.Contains( xCoordinate, this.Rect.Top );
		}

        internal bool IsYCoordinateInElement(int yCoordinate)
        {
            Rectangle rect = this.Rect;
            return rect.Contains(this.Rect.Left, yCoordinate);
        }

        /// <summary>
        /// Gets the ui role associated with this element.
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraDayView dayView = this.DayView;
                if (dayView != null)
                {
                    UltraDayViewRole roleComponent = dayView.ComponentRole as UltraDayViewRole;
                    // Working-hour state depends on owner and date, so the role is worked out each
                    // time rather than cached.
                    bool isWorkingHour = dayView.IsTimeSlotInWorkingHour(this.TimeSlot, this.Owner, this.DateResolved);

					// For timeslot, we will either use the "DayViewTimeSlotWorkingHour" or the "DayViewTimeSlotNonWorkingHour" role
					//
                    if (!isWorkingHour)
                        return roleComponent.GetRole(DayViewApplicationStylingRole.DayViewTimeSlotNonWorkingHour);
					else
						return roleComponent.GetRole(DayViewApplicationStylingRole.DayViewTimeSlotWorkingHour);
                }

                return null;
            }
        }
        #endregion //Properties
        #region Private properties
        private bool IsOffice2007
        {
            get
            {
                return this.DayView.ViewStyleResolved == ViewStyle.Office2007;
            }
        }

		#endregion //Private properties

		#region Overrides
		#region OnMouseHover/OnMouseLeave

		/// <summary>
		/// Method called when the mouse has hovered over this element.
		/// </summary>
		protected override void OnMouseHover()
		{
			base.OnMouseHover();

			// Slots that already show activity never get the click-to-add hint.
			if ( this.TimeSlot.HasActivity(this.DateResolved, this.Owner) )
				return;

			Rectangle rect = this.ClickToAddIndicatorRect;

			UltraScheduleControlBase.AddClickToAddAppointmentUIElement( this, rect, false, false );

            // The hint can overlap neighbouring slots, so the whole day element is repainted.
            DayUIElement dayElement = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;
            if (dayElement != null)
                dayElement.Invalidate(true);
		}

		/// <summary>
		/// Indicates whether the element will get the MouseHover notification. 
		/// </summary>
		/// <value></value>
		protected override bool WantsMouseHoverNotification 
		{ 
			get 
			{ 
				UltraDayView dayView = this.DayView;
				return dayView.ShouldDisplayClickToAddAppointmentUIElement( dayView.ShowClickToAddIndicatorResolved, this.StartDateTime, this.Owner );
			}
		}

		/// <summary>
		/// Method called when the Mouse has left this element.
		/// </summary>
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();

			UltraScheduleControlBase.RemoveClickToAddAppointmentUIElement( this, false );

            // Repaint the day element since the click to add element could have
            // been drawn over other timeslot elements.
            //
            DayUIElement dayElement = this.GetAncestor(typeof(DayUIElement)) as DayUIElement;
            if (dayElement != null)
                dayElement.Invalidate(true);
        }
        #endregion // OnMouseHover/OnMouseLeave

        #region Invalidate

        /// <summary>
        /// Invalidates the element.
        /// </summary>
        /// <param name="update"></param>
        public override void Invalidate(bool update)
        {
            UltraDayView dayView = this.DayView;
            ViewStyle viewStyle = null != dayView ? dayView.ViewStyleResolved : default(ViewStyle);
            // These styles draw lines one pixel outside the element rect (the top line at Top-1),
            // so the invalidated area is widened by one pixel above and below.
            if (viewStyle == ViewStyle.Office2003 || viewStyle == ViewStyle.VisualStudio2005)
            {
                Rectangle rect = this.Rect;
                rect.Inflate(0, 1);
                dayView.Invalidate(rect);
                // Update is skipped while the control is in an update batch, which repaints later.
                if (update && !dayView.IsUpdating)
                    dayView.Update();
            }
            else
                base.Invalidate(update);
        }
        #endregion // Invalidate

        #region ClickToAddIndicatorRect

        private Rectangle ClickToAddIndicatorRect
        {
            get
            {
                UltraDayView dayView = this.DayView;
                ViewStyle viewStyle = null != dayView ? dayView.ViewStyleResolved : default(ViewStyle);
                Rectangle rect = null != dayView ? this.RectInsideBorders : Rectangle.Empty;

                int colorBarWidth;
                switch (viewStyle)
                {
                    case ViewStyle.Office2007:
                        rect.Width -= ScheduleDrawUtility.OFFICE2007_DAYVIEW_APPOINTMENT_WIDTH_PADDING;
                        break;
                    default:
                        colorBarWidth = TimeSlotUIElement.COLOR_BAR_WIDTH;
                        rect.X += colorBarWidth;
                        // The hint starts after the colour bar and is inset by the same width on
                        // the right.
                        rect.Width -= colorBarWidth * 2;
                        rect.Height -= 1;
                        break;
                }
                return rect;
            }
        }
        #endregion // ClickToAddIndicatorRect

        #region AccessibilityInstance

        /// <summary>
        /// Gets the Accessibility.AccessibleObject associated with the user interface element.
        /// </summary>
        public override System.Windows.Forms.AccessibleObject AccessibilityInstance
        {
            get
            {
                // Built once and kept; Initialize clears it so a reused element describes its new
                // slot.
                if (this.accessibleInstance == null)
                {
                    // Get the element role from the DayView
                    AccessibleRole elementRole = Infragistics.Win.UltraWinSchedule.UltraDayView.DayViewAccessibleObject.AccessibleRole_TimeSlotUIElement;

                    // Get the owner from the element
                    Owner owner = this.Owner;
                    string ownerDescription = (owner != null) ? string.Format(" [{0}]", owner.NameResolved) : string.Empty;

                    // Get the element name and description
                    string elementName = Infragistics.Shared.SR.GetString("TimeSlotUIElementAccessibleObject_DisplayName");
                    string elementValue = String.Format("{0} {1}", StartDateTime.ToLongDateString(), StartDateTime.ToShortTimeString());
                    string elementDescription = String.Format("{0}: ({1} - {2}){3}", elementName, StartDateTime.ToShortTimeString(), EndDateTime.ToShortTimeString(), ownerDescription);

                    this.accessibleInstance = new TimeSlotUIElementAccessibleObject(this, elementRole, elementValue, elementDescription);
                }

                return this.accessibleInstance.AccessibleObject;
            }
        }
        #endregion // AccessibilityInstance

        #region IsAccessibleElement

        /// <summary>
        /// Determines whether the element returns an accessibility instance.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

        #endregion // IsAccessibleElement

		#endregion //Overrides

        #region TimeSlotUIElementAccessibleObject Class
        internal class TimeSlotUIElementAccessibleObject : UIElementAccessibleObject
        {
            private TimeSlotUIElement timeSlotElement = null; 

            public TimeSlotUIElementAccessibleObject(TimeSlotUIElement timeSlotElement, AccessibleRole role, string name, string description)
                : base(timeSlotElement, role, name, description)
            {
                if (timeSlotElement == null)
                    throw new ArgumentNullException("timeSlotElement");

                this.timeSlotElement = timeSlotElement;
            }

            #region Base Overrides

            #region GetChild
            /// <summary>
            /// Gets the specified child in this accessible object. (Overrides UIElementAccessibleObject.GetChild().)
            /// </summary>
            /// <param name="index">Index of the child.</param>
            /// <returns>Accessible object of the specfied child element.</returns>
            public override AccessibleObject GetChild(int index)
            {
                // TimeSlotUIElements do not have children.
                return null;
            }
            #endregion // GetChild

            #region GetChildCount
            /// <summary>
            /// Gets the number of child objects for this element. (Overrides UIElementAccessibleObject.GetChildCount().)
            /// </summary>
            /// <returns>Count of the child objects for this element.</returns>
            public override int GetChildCount()
            {
                // TimeSlotUIElements do not have children.
                return 0;
            }
            #endregion // GetChildCount

            #region GetFocused
            /// <summary>
            /// Gets the current focused child object for this element. (Overrides UIElementAccessibleObject.GetFocused().)
            /// </summary>
            /// <returns>Current focused child object.</returns>
            public override AccessibleObject GetFocused()
            {
                // If this element doesn't have keyboard focus, return null.
                if ((this.State & AccessibleStates.Focused) != AccessibleStates.Focused)
                    return null;

                // A time slot has no children, so a focused or selected slot reports itself.
                return this.AccessibleObject;
            }
            #endregion // GetFocused

            #region GetSelected
            /// <summary>
            /// Gets the current selected child object for this element. (Overrides UIElementAccessibleObject.GetSelected().)
            /// </summary>
            /// <returns>Current selected child object.</returns>
            public override AccessibleObject GetSelected()
            {
                // If this element isn't selected, return null.
                if ((this.State & AccessibleStates.Selected) != AccessibleStates.Selected)
                    return null;

                return this.AccessibleObject;
            }
            #endregion // GetSelected

            #region Parent
            /// <summary>
            /// Gets the parent of this object.
            /// </summary>
            public override AccessibleObject Parent
            {
                get
                {
                    //Return the parent element's accessible object
                    DayUIElement dayElement = this.timeSlotElement.GetAncestor(typeof(DayUIElement)) as DayUIElement;
                    if (dayElement == null || dayElement.AccessibilityInstance == null)
                        return null;

                    return dayElement.AccessibilityInstance;
                }
            }
            #endregion // Parent

            #region Select
            /// <summary>
            /// Modifies the selection or moves the keyboard focus of the Accessible object.
            /// </summary>
            /// <param name="flags">One of the values.</param>
            public override void Select(AccessibleSelection flags)
            {
                UltraDayView dayView = this.timeSlotElement.DayView;
                if (dayView == null)
                    return;

                ISelectionManager selectionManager = dayView;
                ISelectableItem selectableItem = this.timeSlotElement.SelectableItem;

                Infragistics.Win.UltraWinSchedule.UltraDayView.DayViewAccessibleObject.ProcessSelection(selectionManager, selectableItem, flags);
            }
            #endregion // Select

            #region State

            /// <summary>
            /// Gets the state of this object.
            /// </summary>
            public override AccessibleStates State
            {
                get
                {
                    // Initialize the state
                    AccessibleStates state = AccessibleStates.None;

                    // Get the DayView
                    UltraDayView dayView = this.timeSlotElement.DayView;
                    if (dayView == null)
                        return state;

                    DateTime date = this.timeSlotElement.DateResolved;
                    // Get DayView's CalendarInfo
                    UltraCalendarInfo calendarInfo = dayView.CalendarInfo;
                    // Disabled days are reported unavailable and never get the selectable, focused
                    // or selected states.
                    bool isUnavailable = !dayView.Enabled || calendarInfo.IsDateDisabled(date);


                    if (isUnavailable)
                        state |= AccessibleStates.Unavailable;
                    else
                    {
                        // Check if the corresponding day of week is visible
                        Infragistics.Win.UltraWinSchedule.DayOfWeek dow = calendarInfo.DaysOfWeek[date.DayOfWeek];
                        bool invisible = !dayView.Visible || !dow.Visible;

                        // If the day is not visibile then add Ivisible state
                        if (invisible)
                            state |= AccessibleStates.Invisible;
                        else
                        {
                            // Add Selectable and Focusable state
                            state |= AccessibleStates.Selectable;
                            state |= AccessibleStates.Focusable;

                            // Get whether the timeslot element is selected 
                            // and set the corresponding state on the Accessibility object
                            bool isSelected = dayView.IsDateTimeInSelectedTimeSlotRange(this.timeSlotElement.StartDateTime, this.timeSlotElement.Owner);
                            // Focus means the view's focused selectable slot refers to this
                            // element, which can differ from being selected.
                            SelectableTimeSlot selectableTimeSlot = this.timeSlotElement.DayView.GetFocusableItem(DayViewFocusableItem.SelectableTimeSlot) as SelectableTimeSlot;
                            bool hasFocus = (selectableTimeSlot != null) && selectableTimeSlot.IsAssociatedWith(this.timeSlotElement);

                            if (isSelected)
                                state |= AccessibleStates.Selected;

                            // Get whether the timeslot element has keyboard focus
                            // and set the corresponding state on the Accessibility object
                            if (hasFocus)
                                state |= AccessibleStates.Focused;
                        }
                    }

                    // If this element has an empty Bounds, add the offscreen state
                    if (base.Bounds.IsEmpty)
                        state |= AccessibleStates.Offscreen;

                    return state;
                }
            }
            #endregion // State=

            #region Navigate
            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                UltraDayView dw = this.timeSlotElement.DayView;
                if (dw == null || dw.UIElement == null)
                    return null;

                DateTime date = this.timeSlotElement.DateResolved;
                DayUIElement dayElem = this.timeSlotElement.GetAncestor(typeof(DayUIElement)) as DayUIElement;
                ArrayList childElements = UltraDayView.DayViewAccessibleObject.GetChildUIElements(dayElem, typeof(TimeSlotUIElement));
                UIElement targetElem = null;
                int targetIndex = -1;


                switch (navdir)
                {
                    case AccessibleNavigation.Down:
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Right:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Up:
                        {
                            bool isVerticalNavigation = navdir == AccessibleNavigation.Down ||
                                            navdir == AccessibleNavigation.Up ||
                                            navdir == AccessibleNavigation.Next ||
                                            navdir == AccessibleNavigation.Previous;

                            // The index is taken in the current day before any move to a
                            // neighbouring column, so left and right keep the same row.
                            int currentIndex = childElements != null ? childElements.IndexOf(this.timeSlotElement) : -1;

                            // If the direction is not vertical, we need to find the element in the adjacent day
                            if (!isVerticalNavigation)
                            {
                                Owner owner = this.timeSlotElement.Owner;
                                int columnIndex = dw.GetLogicalColumnIndex(date, owner);

                                // Depending on the direction, either decrement or increment a column
                                columnIndex = navdir == AccessibleNavigation.Left ? columnIndex - 1 : columnIndex + 1;

                                int columnCount = dw.LogicalColumnCount;
                                // Moving past the first or last logical column yields no target.
                                if (columnIndex < 0 || columnIndex >= columnCount)
                                    break;

                                Owner columnOwner = dw.GetOwnerAtLogicalColumn(columnIndex);
                                DateTime columnDate = dw.GetDateAtLogicalColumn(columnIndex);

                                // Day elements are looked up by date, plus owner when columns are
                                // grouped by owner.
                                object[] locationKey = (columnOwner == null)
                                    ? new object[] { columnDate }
                                    : new object[] { columnDate, columnOwner };

                                dayElem = (dw.UIElement.GetDescendant(typeof(DayUIElement), locationKey) as DayUIElement);
                                childElements = dayElem != null ? UltraDayView.DayViewAccessibleObject.GetChildUIElements(dayElem, typeof(TimeSlotUIElement)) : null;
                            }
                            else
                                dayElem = this.timeSlotElement.GetAncestor(typeof(DayUIElement)) as DayUIElement;

                            if (dayElem != null && childElements != null)
                            {
                                bool isUpwardNavigation = navdir == AccessibleNavigation.Up || navdir == AccessibleNavigation.Previous;
                                bool isArrowVerticalNavigation = navdir == AccessibleNavigation.Up || navdir == AccessibleNavigation.Down;
                                // Up and Previous go one slot earlier, Down and Next one later,
                                // and Left and Right stay on the same row in the other column.
                                targetIndex = isUpwardNavigation ? currentIndex - 1 : isVerticalNavigation ? currentIndex + 1 : currentIndex;

                                bool isValidIndex = targetIndex >= 0 && targetIndex < childElements.Count;
                                targetElem = isValidIndex ? childElements[targetIndex] as TimeSlotUIElement : null;
                                if (targetElem == null)
                                {
                                    // Arrow keys past the first or last slot move to the day
                                    // element; Next and Previous return null instead.
                                    if (isArrowVerticalNavigation)
                                        targetElem = dayElem;
                                }
                            }
                        }
                        break;
                }

                if (targetElem == null)
                    return null;

                return targetElem.AccessibilityInstance;
            }

            #endregion // Navigate

            #region DefaultAction
            public override string DefaultAction
            {
                get
                {
                    UltraDayView dayView = this.timeSlotElement.DayView;
                    bool doubleClickActionSupported = dayView != null && dayView.AutoAppointmentDialog;

                    if (doubleClickActionSupported)
                    {
                        // The default action is the same as the behavior of double-clicking
                        // on the timeslot when it does not have focus. ie. It displays a new
                        // appt dialog.
                        //
                        string spaceBar = Infragistics.Shared.SR.GetString("WinScheduleAccessibleObject_DefaultAction_DoubleClick");
                        return spaceBar;
                    }

                    return base.DefaultAction;
                }
            }

            public override void DoDefaultAction()
            {
                UltraDayView dayView = this.timeSlotElement.DayView;
                bool doubleClickActionSupported = dayView != null && dayView.AutoAppointmentDialog;

                if (doubleClickActionSupported)
                {
                    // Selecting first makes the new appointment use this slot as the current
                    // selection, as a real click would.
                    this.Select(AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection);

                    // call the helper method so we don't require the last mouse
                    // button to be a left button
                    //
                    timeSlotElement.OnDoubleClickHelper(false, false);
                }
            }
            #endregion //DefaultAction

            #endregion // Base Overrides
        }
        #endregion //TimeSlotUIElement.TimeSlotUIElementAccessibleObject
    }
}
