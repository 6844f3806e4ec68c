using System;
using System.Drawing;
using System.Windows.Forms;
using System.Globalization;
using System.Text.RegularExpressions;

using Infragistics.Win;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    #region TimeSlotDescriptorUIElement Class

    /// <summary>
    /// A UI element for displaying one or more time slots in an <see cref="UltraDayView"/> control.  A single parent instance will contain as many instances as are needed for display any available time slots.
    /// </summary>
    public class TimeSlotDescriptorUIElement : UIElement
	{
		
        
        #region Constants


        // two fonts are used by the control for the time display value in Office2003 style
        //

        internal static readonly string SMALL_FONT_NAME = "Tahoma";
        internal static readonly int    SMALL_FONT_SIZE = 8;
        internal static readonly DefaultableBoolean  SMALL_FONT_BOLD = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean  SMALL_FONT_ITALIC = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean  SMALL_FONT_UNDERLINE = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean  SMALL_FONT_STRIKEOUT = DefaultableBoolean.False;

        internal static readonly string LARGE_FONT_NAME = "Tahoma";
        internal static readonly int    LARGE_FONT_SIZE = 16;
        internal static readonly DefaultableBoolean  LARGE_FONT_BOLD = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean  LARGE_FONT_ITALIC = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean  LARGE_FONT_UNDERLINE = DefaultableBoolean.False;
        internal static readonly DefaultableBoolean  LARGE_FONT_STRIKEOUT = DefaultableBoolean.False;

        
        #endregion // Constants

        #region Private Members

        private int firstTimeSlotIndex;
        private int firstVisibleTimeSlotIndex;
        private bool isFirstDescriptor;
        private bool isFirstCompletelyVisibleDescriptor;
        private bool isLastDescriptor;		
		private MouseButtons lastMouseDownButton = (MouseButtons)0;		
        private static Regex regex = null;
        private int timeSlotCount                       = 0;

        #endregion // Private Members
        
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        public TimeSlotDescriptorUIElement(UIElement parent)
            : base(parent) { }

        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parent"></param>
        /// <param name="firstTimeSlotIndex"></param>
        /// <param name="firstVisibleTimeSlotIndex"></param>
        /// <param name="isFirstDescriptor"></param>
        /// <param name="isFirstCompletelyVisibleDescriptor"></param>
        /// <param name="isLastDescriptor"></param>
        public TimeSlotDescriptorUIElement(UIElement parent, int firstTimeSlotIndex, int firstVisibleTimeSlotIndex, bool isFirstDescriptor, bool isFirstCompletelyVisibleDescriptor, bool isLastDescriptor)
            : base(parent)
        {
            this.firstTimeSlotIndex                = firstTimeSlotIndex;
            this.firstVisibleTimeSlotIndex         = firstVisibleTimeSlotIndex;
            this.isFirstDescriptor                 = isFirstDescriptor;
            this.isFirstCompletelyVisibleDescriptor= isFirstCompletelyVisibleDescriptor;
            this.isLastDescriptor                  = isLastDescriptor;
        }
        #endregion // Constructor

        #region PositionChildElements

        /// <summary>
        /// Called to have this elements position its child elements.
        /// </summary>
        protected override void PositionChildElements()
        {
            UltraDayView dayView                                = this.DayView;

            // determine the where this element should be positioned
            Rectangle innerRect                                 = this.RectInsideBorders;

            UIElementsCollection childElements = base.ChildElements;
            // Clearing the collection before re-adding means only the elements added below survive
            // this pass; the old children stay reachable through childElements so they can be
            // reused.
            this.childElementsCollection = null; 

            // ExtractExistingElement pulls a reusable child out of the detached old collection, so
            // a hour element is recycled instead of reallocated on every layout pass; any element
            // not extracted is dropped from the new collection.
            HourUIElement hourElement                       = (HourUIElement)ExtractExistingElement(childElements, typeof(HourUIElement), true);
            
            if ( null == hourElement )
                hourElement = new HourUIElement(this);

            hourElement.AllowLargeFont  = true;

            // get the time slot that this desriptors corresponds to

            bool inAdditionalTimeZone                           = this.IsInAdditionalTimeZone;

            // The index is resolved against the additional time zone's slot list when this
            // descriptor sits in the secondary descriptor area, so the same index can name
            // different times in each area.
            TimeSlot firstTimeSlot                              = inAdditionalTimeZone ? dayView.TimeSlotsAdditionalTimeZone[this.firstTimeSlotIndex] : dayView.TimeSlots[this.firstTimeSlotIndex];

            bool useLargeFont                                   = dayView.UseLargeFontOnHourElement;
            Rectangle hourRect;
            bool suppressLargeFontForCurrentElement             = false;

            int firstIndex                                      = firstTimeSlot.Index;

            // When the first slot starts mid-hour, the descriptor has to label both the hour start
            // and the slot, so the large font is turned off; with only one slot in total the large
            // font is kept because there is nothing else to label.
            if ( 0 == firstIndex && dayView.TimeSlotsInFirstHour < 2 )
            {
                // this is a special case where the time slot descriptor is for the first time slot, but is in the middle of the hour, so
                // it needs to be expanded (by 12*2 vertical pixels) to show the time not only at the corresponding time slot, but
                // the beginning of the hour, as well.  It is expandable because the time slot is smaller when the TimeSlotsInFirstHour
                // is 0 or 1 pushing the time to the middle of the time slot descriptor.  for Office2003 we do not want to show the
                // large font in this situation as it will not fit in a time slot that is only 12 pixels high.  Also, we only want
                // to suppress the large font if there is more than one time slot in the first hour, because otherwise, the time presented
                // in the large font would be a repeat.  For example, if TimeSlotInterval = 30 and TimeSlotsInFirstHour = 2, there is not
                // need to show the time again in the smaller font.  However, if TimeSlotInterval = 60 and TimeSlotsInFirstHour = 2, we
                // want to show the time in the smaller font to label the 7am time slot, or whatever time slot is first for that day.

                if ( dayView.TotalTimeSlots > 1 )
                    useLargeFont                               = false; 
                // assign to the originally declared variable so that the Office2007 painting code will measure it accordingly.
                suppressLargeFontForCurrentElement             = true;
            }
            else
                suppressLargeFontForCurrentElement             = false; 

            DateTimeFormatInfo format                           = DateTimeFormatInfo.CurrentInfo;
            string timePattern                                  = HourPattern;
            bool twentyFourHour                                 = Is24Hour;

            int hour                                            = firstTimeSlot.StartTime.Hour;
            int minute                                          = firstTimeSlot.StartTime.Minute;


            #region General case

            // Large font for Office2003 style painting
            if ( useLargeFont )
            {
                hourElement.Text                                = firstTimeSlot.StartTime.ToString(timePattern).Trim();
						
                hourRect                                        = innerRect;

                // Places the hour text to the left of the minute column and the short divider
                // line, then shifts it 8 pixels right; the width is the measured hour size plus a
                // 2-pixel margin.
                hourRect.X                                      = innerRect.Right - dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - dayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength - (dayView.TimeSlotDescriptorAreaMetrics.HourSize.Width + 2);
                hourRect.X                                     += 8;
                hourRect.Width                                  = dayView.TimeSlotDescriptorAreaMetrics.HourSize.Width + 2;
                hourRect.Y                                     += 2;
                hourRect.Height                                 = dayView.TimeSlotDescriptorAreaMetrics.HourSize.Height + 2;
                
                hourElement.Rect                                = hourRect;
                hourElement.TextHAlign                          = Infragistics.Win.HAlign.Right;
                hourElement.TextVAlign                          = Infragistics.Win.VAlign.Middle;

                base.ChildElements.Add(hourElement);

                // Add the minute element here.

                MinuteUIElement minuteElement                   = (MinuteUIElement)ExtractExistingElement(childElements, typeof(MinuteUIElement), true);
                
                if ( null == minuteElement )
                    minuteElement = new MinuteUIElement(this);


                if ( twentyFourHour )
                    minuteElement.Text                          = minute.ToString("d2");
                else
                {
                    // In 12-hour mode the minute column shows the designator instead of minutes at
                    // the top visible descriptor and at noon and midnight on the hour; e.g. 12:00
                    // shows "pm" and 0:00 shows "am", while 12:30 shows "30".
                    if ( this.isFirstCompletelyVisibleDescriptor || ( ( 12 == hour || 0 == hour ) && 0 == firstTimeSlot.StartTime.Minute) )
                    {
                        // if this is the first descriptor to be shown in the control and its visible at the top (its the first completely visible time slot)
                        // then show the AM/PM designator.  Also if the hour is noon or midnight and minutes equals 0 then show AM or PM designator.
                        if (hour > 11)
                            minuteElement.Text                  = format.PMDesignator.ToLower(CultureInfo.CurrentCulture);
                        else
                            minuteElement.Text                  = format.AMDesignator.ToLower(CultureInfo.CurrentCulture);
                    }
                    else
                        minuteElement.Text                      = minute.ToString("d2");
                }

                minuteElement.TextHAlign                        = Infragistics.Win.HAlign.Center;
                minuteElement.TextVAlign                        = Infragistics.Win.VAlign.Middle;

                hourRect                                        = innerRect;
                // The minute element is right-aligned against the divider padding, taking exactly
                // the measured minute width plus one pixel, and spans one slot's height less the
                // top pixel.
                hourRect.X                                      = innerRect.Right - dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding - dayView.TimeSlotDescriptorAreaMetrics.MinuteSize.Width;
                hourRect.X                                     -= 1;
                hourRect.Y                                     += 1;
                hourRect.Height                                 = dayView.TimeSlotHeight - 1;
                hourRect.Width                                  = innerRect.Right - hourRect.X; 

                minuteElement.Rect                              = hourRect;

                base.ChildElements.Add(minuteElement);

                // In the large-font layout only the hour and minute elements are added; the
                // per-slot extra labels below never apply.
                return;
            }

            #endregion // General case

            #region Non-Large Font

            string text                                         = firstTimeSlot.StartTime.ToString(timePattern).Trim();
					
            // With several slots per descriptor in 12-hour mode, the top visible descriptor and
            // the noon descriptor append the designator in place of the minutes, e.g. "12 pm".
            if ( dayView.TimeSlotsPerDescriptor > 1 && !twentyFourHour && (this.isFirstCompletelyVisibleDescriptor || firstTimeSlot.StartTime.Hour == 12) )
            {
                // if this is the first descriptor to be shown in the control and its visible at the top (its the first completely visible time slot)
                // then show the AM/PM designator.  Also if the hour is noon then show AM or PM designator.
                if (firstTimeSlot.StartTime.Hour > 11)
                    text                                        = text + ' ' + format.PMDesignator.ToLower(CultureInfo.CurrentCulture);
                else
                    text                                        = text + ' ' + format.AMDesignator.ToLower(CultureInfo.CurrentCulture);
            }
            // if we are in 24 hour mode or if the hour is not a multiple of 12 or if the minutes are not 0 then show
            // the minute value when twentyfourHour
            else if ( twentyFourHour || hour % 12 != 0 || minute != 0 )
                text                                            = String.Format("{0}{1}{2:d2}", text, format.TimeSeparator, minute);
            else
            {
                // Non-twentyfourHour and the hour is a multiple of 12 so show the AM or PM designator.
                if ( hour == 0 && minute == 0 ) 
                    text                                        = String.Format("{0} {1}", text, format.AMDesignator.ToLower(CultureInfo.CurrentCulture));
                else 
                    text                                        = String.Format("{0} {1}", text, format.PMDesignator.ToLower(CultureInfo.CurrentCulture));
            }

            hourElement.Text                                    = text;

            hourRect                                            = innerRect;
            // Narrowed by 5 pixels so the right-aligned text stays clear of the short divider
            // lines drawn at the right edge.
            hourRect.Width                                     -= 5;
            hourRect.Y                                         += 1;
            hourRect.Height                                     = dayView.TimeSlotHeight - 1;

            hourElement.Rect                                    = hourRect;
            hourElement.TextHAlign                              = Infragistics.Win.HAlign.Right;
            hourElement.TextVAlign                              = Infragistics.Win.VAlign.Middle;		
            // Keeps the first-slot mid-hour label in the small font so it fits in a single slot.
            hourElement.AllowLargeFont                          = !suppressLargeFontForCurrentElement;
            
            base.ChildElements.Add(hourElement);

            #endregion // Non-Large Font


            #region Non-Large Font Extra Elements


            // If the TimeSlotDescriptorLabelStyle is anything beyond just hour or auto then it causes extra elements
            // to be shown in the TimeSlotDescriptor that show things like the minute or the hour per time slot.

            TimeSlotDescriptorLabelStyle labelStyleResolved     = dayView.TimeSlotDescriptorLabelStyleResolved;


            switch ( labelStyleResolved )
            {
                case TimeSlotDescriptorLabelStyle.EveryTimeSlot:
                case TimeSlotDescriptorLabelStyle.Alternating:
                {
                    // The fixed number of time slots per descriptor in alternating mode
                    int delta                                   = (TimeSlotDescriptorLabelStyle.EveryTimeSlot == labelStyleResolved) ? 1 : 2;

                    int timeSlotCount                           = this.TimeSlotCount;
                                                                                               
                    // The loop is set to do one iteration per time slot being painted and skips by delta time slots each iteration.
                    // in either mode (alternating or all) the first one gets painted above by the hourElement so we don't do it again here.

                    for ( int i = delta; i < timeSlotCount; i += delta )
                    {
                        hourElement                             = (HourUIElement)ExtractExistingElement(childElements, typeof(HourUIElement), true);
            
                        if ( null == hourElement )
                            hourElement = new HourUIElement(this);

                        // The hour text comes from the first slot, so every extra label shares its
                        // hour; minutes past 59 are not wrapped into the next hour.
                        text                                    = firstTimeSlot.StartTime.ToString(timePattern).Trim();
                        hour                                    = firstTimeSlot.StartTime.Hour;

                        // if we are using the "almost alternating" when the timezone is configured weird
                        // (meaning that the last descriptor only contains one timeslot) and this is the last
                        // descriptor - then follow the timeslot displayed in each descriptor (with an offset of
                        // the timeslot's number to visually determine that it is the second timeslot - otherwise
                        // we have data missing under certain timeslot settings)
                        if (timeSlotCount == dayView.TimeSlotsPerDescriptor)
                            minute                              = (int)dayView.TimeSlotInterval * i;
                        else
                        {
                            minute                              = firstTimeSlot.EndTime.Minute + 1;
                            minute                             += (int)dayView.TimeSlotInterval * (i - 1);
                        }
                        
                        string fmt                              = minute.ToString("d2");
                        text                                    = String.Format("{0}{1}{2}", text, format.TimeSeparator, fmt);
                        
                        hourElement.Text                        = text;

                        // hourRect keeps accumulating, so each label lands delta slot heights
                        // below the previous one, starting from the first label's position.
                        hourRect.Y                             += dayView.TimeSlotHeight * delta;

                        hourElement.Rect                        = hourRect;
                        hourElement.TextHAlign                  = Infragistics.Win.HAlign.Right;
                        hourElement.TextVAlign                  = Infragistics.Win.VAlign.Middle;

                        base.ChildElements.Add(hourElement);												
                    }
                
                    break;
                }

                case TimeSlotDescriptorLabelStyle.HourOnly:
                    break;
            }
            #endregion // Non-Large Font Extra Elements
        }

        #endregion // PositionChildElements

        #region FirstTimeSlot

        /// <summary>
        /// Returns the first <see cref="TimeSlot"/> corresponding to this <see cref="TimeSlotDescriptorUIElement"/>
        /// </summary>
        public TimeSlot FirstTimeSlot { get { return this.DayView.TimeSlots[this.firstTimeSlotIndex]; } }

        #endregion // TimeSlot

        #region DrawBackColor
        
        /// <summary>
        /// Called to have this element draw its background.
        /// </summary>
        /// <param name="drawParams">Structure containing common params.</param>
        protected override void DrawBackColor (ref UIElementDrawParams drawParams)
        {
            // Don't need to do anything here since we will use the same background color as
            // our parent time slot descriptor area element from the DayViewArea theme
            // This also helps in that the theme doesn't need to listed in the 
            // BackColorUsedFromRoleFilter so elements within it can get maximum brush reuse.
            //
        }
        #endregion // DrawBackColor

        #region DrawForeground
        /// <summary>
        /// Called to have this element draw its divider lines.
        /// </summary>
        /// <param name="drawParams">Structure containing common params.</param>
        protected override void DrawForeground (ref UIElementDrawParams drawParams)
        {
            UltraDayView dayView                        = this.DayView;
            Rectangle innerRect                         = this.RectInsideBorders;

            Color dividerColor                          = SystemColors.ControlDark;

            #region Office2007

            // Other styles keep the system dark control colour for dividers; only Office2007
            // resolves the border colour from the descriptor appearance.
            if ( dayView.ViewStyleResolved == ViewStyle.Office2007 )
            {
                // in office2007 the dividing lines use the border color
                // resolved from the time slot descriptor appearance
                //
                AppearanceData appData = new AppearanceData();
                AppearancePropFlags flags = AppearancePropFlags.BorderColor;
                dayView.ResolveTimeSlotDescriptorAppearance(ref appData, ref flags);

                dividerColor = appData.BorderColor;
            }

            #endregion // Office2007

            // The pen comes from the draw cache and is not disposed here.
            Pen pen                                     = drawParams.GetPen(DrawCache.PenType.Default, dividerColor);

            // draw a divider line at the top of the element, starting at an indent position defined by the TimeSlotDescriptorAreaMetrics object.  
            // This indent position will vary depending on tthe TimeSlotDescriptorLabelStyle.
            drawParams.Graphics.DrawLine(pen, new Point(innerRect.X + dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, innerRect.Y), new Point(innerRect.Right - dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, innerRect.Y));

            for ( int i = 0; i < dayView.TimeSlotsPerDescriptor; i++ )
            {
                int y                                   = innerRect.Y + i * dayView.TimeSlotHeight;

                // A full-width line is drawn only where a slot boundary meets the top of the
                // descriptor area; elsewhere the top of the scrolled area would lack a dividing
                // line. Edge padding is dropped where the additional time zone area adjoins, so
                // lines meet across both areas.
                if ( y == this.ControlElement.GetDescendant(typeof(TimeSlotDescriptorAreaUIElement)).Rect.Top )
                {
                    int leftEdgePad                     = dayView.AdditionalTimeZoneVisible                                                 ? 0 : dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding;
                    int rightEdgePad                    = dayView.AdditionalTimeZoneVisible && !this.TimeSlotDescriptorAreaUIElement.IsMainTimeSlotDescriptorAreaElement ? 0 : dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding;
                    
                    drawParams.Graphics.DrawLine(pen, new Point(innerRect.X + leftEdgePad, y), new Point(innerRect.Right - rightEdgePad, y));
                }

                // Short dividers mark the boundaries between slots inside this descriptor; the
                // last boundary is left to the next descriptor's top line or the bottom line
                // below.
                if ( i != dayView.TimeSlotsPerDescriptor - 1 )
                    drawParams.Graphics.DrawLine(pen, new Point(innerRect.Right - dayView.TimeSlotDescriptorAreaMetrics.ShortDividerLineLength, innerRect.Y + (i + 1) * dayView.TimeSlotHeight), new Point(innerRect.Right - dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, innerRect.Y + (i + 1) * dayView.TimeSlotHeight));
            }

            // Only the last descriptor draws a bottom line, since every other descriptor's bottom
            // is the next one's top.
            if ( this.IsLastDescriptor )
                // draw the bottom divider, indented by x pixels depending on the TimeSlotDescriptorLabelStyle
                drawParams.Graphics.DrawLine(pen, new Point(innerRect.X + dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, innerRect.Bottom), new Point(innerRect.Right - dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding, innerRect.Bottom));
        }
        #endregion // DrawForeground

        #region OnDoubleClick

        /// <summary>
        /// Called when the mouse button is double clicked on the element.
        /// </summary>
        protected override void OnDoubleClick(bool adjustableArea)
		{
			base.OnDoubleClick (adjustableArea);

			#region Opening an appointment dialog
			
			UltraDayView dayView = this.DayView;

			// only do something if AutoAppointmentDialog is on and the left mouse button
			// was double clicked
			if ( dayView.AutoAppointmentDialog && MouseButtons.Left == this.lastMouseDownButton )
			{
                // A locked active owner cannot receive new appointments, so no dialog opens.
                if (dayView.ActiveOwner != null && dayView.ActiveOwner.Locked)
                    return;

                // if the dialog is to be displayed, first make sure that we are not in edit
                // mode and that the beginEdit can be successfully
                dayView.InPlaceApptEditManager.EndCurrentEdit(false, true);

				if ( dayView.InPlaceApptEditManager.EditInProgress )
					return;

				// default to the first calendar visible
				Point ptClient = ((Control)this.DayView).PointToClient(Control.MousePosition);
				// The slot is found from the live mouse position rather than this element, so with
				// several slots per descriptor the dialog starts at the slot actually under the
				// pointer.
				TimeSlotUIElement timeSlot = dayView.TimeSlotNearestPoint(ptClient, false);

				if ( null != timeSlot )
                    dayView.DisplayAppointmentDialog(false, timeSlot.StartDateTime, dayView.ActiveOwner);
			}
			#endregion // Opening an appointment dialog
		}

		#endregion // OnDoubleClick

		#region OnMouseDown

		/// <summary>
		/// Called when the mouse goes down on this element
		/// </summary>
		protected override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			bool handled =  base.OnMouseDown (e, adjustableArea, ref captureMouseForElement);

			this.lastMouseDownButton = e.Button;

			return handled;
		}
		#endregion // OnMouseDown

		#region SelectableItem
		/// <summary>
		/// Returns the selectable item of the time slot nearest to the current mouse position.
		/// </summary>
		public override ISelectableItem SelectableItem
		{
			get
			{
				UltraDayView dayView = this.DayView;
				// Uses the current mouse position, so the result depends on where the pointer is
				// when this property is read, not on this element's bounds.
				Point ptClient = ((Control)this.DayView).PointToClient(Control.MousePosition);
				TimeSlotUIElement timeSlot = dayView.TimeSlotNearestPoint(ptClient, false);

				if ( null != timeSlot )
					return timeSlot.SelectableItem;

				return null;
			}
		}
		#endregion // SelectableItem

        #region Private Properties

        #region DayView

        internal UltraDayView DayView { get { return (UltraDayView)this.Control; } }

        #endregion // DayView

        #region FirstTimeSlotIndex

        internal int FirstTimeSlotIndex
        {
            get
            {
                return this.firstTimeSlotIndex;
            }
            set
            {
                this.firstTimeSlotIndex = value;
            }
        }
        #endregion // FirstTimeSlotIndex

        #region FirstVisibleTimeSlotIndex

        internal int FirstVisibleTimeSlotIndex
        {
            get
            {
                return this.firstVisibleTimeSlotIndex;
            }
            set
            {
                this.firstVisibleTimeSlotIndex = value;
            }
        }
        #endregion // FirstVisibleTimeSlotIndex

        #region IsFirstDescriptor

        internal bool IsFirstDescriptor
        {
            get
            {
                return this.isFirstDescriptor;
            }
            set
            {
                this.isFirstDescriptor = value;
            }
        }
        #endregion // IsFirstDescriptor

        #region IsFirstCompletelyVisibleDescriptor

        internal bool IsFirstCompletelyVisibleDescriptor
        {
            get
            {
                return this.isFirstCompletelyVisibleDescriptor;
            }
            set
            {
                this.isFirstCompletelyVisibleDescriptor = value;
            }
        }
        #endregion // IsFirstCompletelyVisibleDescriptor
        
        #region IsLastDescriptor

        internal bool IsLastDescriptor
        {
            get
            {
                return this.isLastDescriptor;
            }
            set
            {
                this.isLastDescriptor = value;
            }
        }
        #endregion // IsLastDescriptor

        #region TimeSlotDescriptorAreaUIElement

        internal TimeSlotDescriptorAreaUIElement TimeSlotDescriptorAreaUIElement
        {
            get
            {
                TimeSlotDescriptorAreaUIElement ui   = this.GetAncestor(typeof(TimeSlotDescriptorAreaUIElement)) as TimeSlotDescriptorAreaUIElement;
                
                return ui;
            }
        }
        #endregion // TimeSlotDescriptorAreaUIElement

        #region IsInAdditionalTimeZone

        internal bool IsInAdditionalTimeZone
        {
            get
            {
                // Any descriptor area that is not the main one is treated as the additional time
                // zone; this throws if the element has no such ancestor.
                return !this.TimeSlotDescriptorAreaUIElement.IsMainTimeSlotDescriptorAreaElement;
            }

        }
        #endregion // IsInAdditionalTimeZone

        #region ShouldDrawCurrentTimeIndicator

        internal bool ShouldDrawCurrentTimeIndicator
        {
            get
            {
                // The current-time marker is only drawn in the main time zone.
                if ( this.IsInAdditionalTimeZone )
                    return false;

                UltraDayView dayView = this.DayView;

                if ( !dayView.CurrentTimeIndicatorVisibleResolved )
                    return false;

                // Minutes since midnight of the local clock, compared with each slot's own
                // minutes-of-day.
                int currentTimeInMinutes = DateTime.Now.Hour * 60 + DateTime.Now.Minute;

                // we may have more than one timeslot in this descriptor ( TimeslotPerDescriptor > 1 )
                for ( int index = this.FirstTimeSlotIndex; index < this.FirstTimeSlotIndex + dayView.TimeSlotsPerDescriptor; index++ )
                {
                    // Stops at the end of the slot list, since the last descriptor may hold fewer
                    // slots than TimeSlotsPerDescriptor.
                    if ( index >= dayView.TimeSlots.Count )
                        return false;

                    TimeSlot slot = dayView.TimeSlots[index];

                    int slotStart = slot.StartTime.Hour * 60 + slot.StartTime.Minute;
                    // The +1 turns an inclusive end such as 7:29 into an exclusive bound of 7:30,
                    // so the slots tile the day without gaps.
                    int slotEnd = slot.EndTime.Hour * 60 + slot.EndTime.Minute + 1;

                    if ( ( slotStart <= currentTimeInMinutes ) && ( slotEnd > currentTimeInMinutes ) )
                        return true;
                }

                return false;
            }
        }
        #endregion // ShouldDrawCurrentTimeIndicator

        #region CurrentTimeIndicatorRect

        internal Rectangle CurrentTimeIndicatorRect
        {
            get
            {
                if ( !this.ShouldDrawCurrentTimeIndicator )
                    return Rectangle.Empty;

                UltraDayView dayView = this.DayView;

                ViewStyle viewStyle = dayView.ViewStyleResolved;

                Rectangle slotDescRect = this.RectInsideBorders;

                int height = 0, width;
                bool officeTheme = false;

                if ( dayView.ThemesActive )
                {
                    // If themes are on and the view style is Office2003 or VisualStudio2005, use the taller indicator:
                    if ( ( viewStyle == ViewStyle.Office2003 ) ||
                            ( viewStyle == ViewStyle.VisualStudio2005 ) )
                    {
                        // The marker is taller except with a sixty-minute interval, where 5 pixels
                        // is used instead of 11.
                        height = ( dayView.TimeSlotInterval == TimeSlotInterval.SixtyMinutes ) ? 5 : 11;
                        officeTheme = true;
                    }
                }

                if ( !officeTheme )
                {
                    // Office2007 uses the taller indicator, all other styles a single line:
                    if ( viewStyle == ViewStyle.Office2007 )
                    {
                        height = ( dayView.TimeSlotInterval == TimeSlotInterval.SixtyMinutes ) ? 5 : 11;
                    }
                    else
                    {
                        height = 1;
                    }
                }

                // The indicator spans the descriptor minus the left edge padding, so it runs to
                // the right edge.
                width = slotDescRect.Width - dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding;

                // The indicator starts at the left hand side of the descriptor:
                int left = slotDescRect.X + dayView.TimeSlotDescriptorAreaMetrics.DividerLineEdgePadding;

                // Calculate current y position of current time indicator line using current time:

                // get percentage of current hour:
                double hour = (double)DateTime.Now.Minute / 60;

                // mulitply it by height
                int multipliedHeight = (int)Math.Ceiling(((double)slotDescRect.Height * hour));

                // calculate current Y position of the indicator: 
                int top = slotDescRect.Y + multipliedHeight;

                // adjust the indicator position so its bottom edge
                // falls on the calculated position.
                top -= height;

                return new Rectangle(left, top, width, height);
            }
        }
        #endregion // CurrentTimeIndicatorRect

        #region TimeSlotCount

        internal int TimeSlotCount
        {
            get
            {
                return this.timeSlotCount;
            }
            set
            {
                this.timeSlotCount = value;
            }
        }
        #endregion // TimeSlotCount

        #region HourPattern

        private static string HourPattern
        {
            get 
            {
                // The pattern is built once lazily and shared by all instances; the check is not
                // synchronized, so concurrent first use may build it twice, which is harmless.
                if ( null == regex )
                    regex = new Regex("(h+|H+)", RegexOptions.Compiled);
            
                // Takes the first run of h or H from the culture's long time pattern, e.g.
                // "h:mm:ss tt" gives "h" and "HH:mm:ss" gives "HH".
                Match match = regex.Match(DateTimeFormatInfo.CurrentInfo.LongTimePattern);

                if ( !match.Success )
                    return "h ";

                if ( match.Captures[0].Length == 1 )
                    return match.Captures[0].Value + ' ';				

                return match.Captures[0].Value;
            }
        }
        #endregion // HourPattern

        #region Is24Hour

        private static bool Is24Hour
        {
            get 
            {
                string val = HourPattern;

                // Any capital H from HourPattern means a 24-hour clock.
                return ( val != null &&  ( val.IndexOf('H') >= 0 ) );				
            }
        }
        #endregion // Is24Hour

        #endregion // Private Properties

        #region Public Properties

        #region UIRole

		/// <summary>
		/// Returns or sets the role that will be used to resolve the UIElement's appearance. If the role is not resolvable then null is returned.
		/// </summary>
		/// <remarks>
		/// <para class="body">For information on the order in which UIRoles are resolved, see the topic <see cref="UIRole"/>.</para>
		/// <para><b>Note: </b>If you set the UIRole property, then the returned value for it will be the 
		/// value you have previously set. If you don't explicitly set the UIRole, the returned value will be null.</para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{	
				UltraDayView dayView = this.DayView;

				if ( null != dayView )
				{
					// Assumes the control's component role is an UltraDayViewRole; any other role
					// makes the cast yield null and the next line throw.
					UltraDayViewRole role = dayView.ComponentRole as UltraDayViewRole;
					
					return role.GetRole( DayViewApplicationStylingRole.DayViewTimeSlotDescriptor );
				}

				return null;
			}
		}
		#endregion // UIRole

        #endregion // Public Properties

    }

    #endregion // TimeSlotDescriptorUIElement Class
}
