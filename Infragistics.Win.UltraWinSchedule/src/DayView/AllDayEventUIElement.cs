using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.AppStyling;
using AccessibilityDesign = Infragistics.Win.UltraWinSchedule.UltraDayView.DayViewAccessibleObject;
using Infragistics.Shared;
using Infragistics.Win.UltraWinSchedule.MonthViewSingle;

namespace Infragistics.Win.UltraWinSchedule.DayView
{
    /// <summary>
	/// The ui element that represents an all day event (appointment or holiday)
	/// in the all day event area of the day view.
	/// </summary>
	public class AllDayEventUIElement : ResizableAllDayEventUIElement
    {

        #region Constants

        #region Font

        // Font Name
        internal static readonly string FONT_NAME = "Tahoma";

        // Font Size
        internal static readonly int FONT_SIZE = 8;

        // Font Bold
        internal static readonly DefaultableBoolean FONT_BOLD = DefaultableBoolean.False;

        // Font Italic
        internal static readonly DefaultableBoolean FONT_ITALIC = DefaultableBoolean.False;

        // Font Underline
        internal static readonly DefaultableBoolean FONT_UNDERLINE = DefaultableBoolean.False;

        // Font Strikeout
        internal static readonly DefaultableBoolean FONT_STRIKEOUT = DefaultableBoolean.False;

        #endregion // Font

        #endregion //Constants

        #region Member Variables

        // Starting DayView.VisibleDays index.
        private int startDay;

        // Ending DayView.VisibleDays index.
        private int endDay;

        AllDayEventUIElementAccessibleObject accessibleInstance = null;
        #endregion // Member Variables

        #region Constructor

        /// <summary>
		/// Initializes a new <see cref="AllDayEventUIElement"/>.
		/// </summary>
		/// <param name="parent">Parent element.</param>
		/// <param name="allDayEvent">Data object which is represented by this element.</param>
		/// <param name="startDay">Starting DayView.VisibleDays index.</param>
		/// <param name="endDay">Ending DayView.VisibleDays index.</param>
		public AllDayEventUIElement(UIElement parent,
			object allDayEvent,
			int startDay,
			int endDay) : base(parent, allDayEvent)
		{
			this.startDay = startDay;
			this.endDay = endDay;

			this.PrimaryContext = allDayEvent;
        }

        #endregion Constructor

        #region Base Class Overrides

        #region ClipChildren

        /// <summary>
		/// Gets a value that is true if children of this element should be clipped to this element.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
        }

        #endregion ClipChildren		

        #region DrawForeground

        /// <summary>
		/// Draws the foreground of this element.
		/// </summary>
		/// <param name="drawParams">The struct containing parameters used to draw the element.</param>
		protected override void DrawForeground( ref UIElementDrawParams drawParams )
		{
			// Just return, all drawing is handled by child elements.
			return;
        }

        #endregion DrawForeground

        #region BorderStyle

        /// <summary>
        /// Returns the border style of this element.
        /// </summary>
        public override UIElementBorderStyle BorderStyle
        {
            get
            {
                // Outside Office2007 the border is always solid; inside it, selection changes the
                // rounded style to a two color border.
                bool office2007 = this.DayView.ViewStyleResolved == ViewStyle.Office2007;
                bool selected = this.Selected;

                if ( ! office2007 )
                    return UIElementBorderStyle.Solid;

                if ( ! selected )
                    return UIElementBorderStyle.Rounded4Thick;

                return UIElementBorderStyle.TwoColor;
            }
        }

        #endregion // BorderStyle

        #region BorderSides

        /// <summary>
        /// Returns the sides of this element that have borders.
        /// </summary>
        public override Border3DSide BorderSides
        {
            get
            {
                Border3DSide sides = Border3DSide.Top | Border3DSide.Bottom;
                UltraDayView dayView = this.DayView;

                if ( this.IsAppointment )
                {
                    Appointment appt = (Appointment)this.AllDayEvent;
                    UltraCalendarInfo calendarInfo = dayView.CalendarInfo;

                    if ( calendarInfo.IsLogicalDayDifferent )
                    {
                        // Only draw the left border when the appointment starts within the
                        // logical day of the first day.
                        DateTime date = dayView.VisibleDays[this.startDay].Date;
                        DateTime logicalDayStart;
                        DateTime logicalDayEnd;
                        calendarInfo.GetLogicalDayExtent( date, out logicalDayStart, out logicalDayEnd );

                        // The start must fall inside the half-open logical day [start, end) of the
                        // first day for the left border to be drawn.
                        if ( appt.StartDateTime >= logicalDayStart && appt.StartDateTime < logicalDayEnd )
                            sides |= Border3DSide.Left;

                        // Only draw the right border when the appointment ends within the
                        // logical day of the last day.
                        date = dayView.VisibleDays[this.endDay].Date;
                        calendarInfo.GetLogicalDayExtent( date, out logicalDayStart, out logicalDayEnd );

                        // The end test includes the logical day end itself, so an appointment
                        // ending exactly at that boundary still gets a right border.
                        if ( appt.EndDateTime >= logicalDayStart && appt.EndDateTime <= logicalDayEnd )
                            sides |= Border3DSide.Right;
                    }
                    else
                    {
                        // Without a logical day offset, the left border is drawn only when the
                        // appointment starts on the first visible date of this span, which marks
                        // that it is not continued from an earlier day.
                        if ( appt.StartDateTime.Date == dayView.VisibleDays[this.startDay].Date )
                            sides |= Border3DSide.Left;

                        DateTime endDateOfDayView = dayView.VisibleDays[this.endDay].Date;
                        if ( EndsOnDate( appt, endDateOfDayView ) )
                            sides |= Border3DSide.Right;
                    }

                    // When grouped by owner within date, the appointment is only displayed in
                    // the group of its start date.
                    if ( DayViewGroupingStyle.OwnerWithinDate == dayView.GroupingStyle )
                    {
                        GroupUIElement owner = this.GetAncestor( typeof( GroupUIElement ) ) as GroupUIElement;
                        if ( null != owner )
                        {
                            // Only the group's first column date matters; a border side is removed
                            // when the start or end date differs from it (an end at the following
                            // midnight counts as that date), even if the logical day checks above
                            // added it.
                            DateTime startDate = owner.FirstColumnDate;
                            if ( appt.StartDateTime.Date != startDate )
                                sides &= ~Border3DSide.Left;
                            if ( ! EndsOnDate( appt, startDate ) )
                                sides &= ~Border3DSide.Right;
                        }
                    }
                }
                else
                {
                    // Holidays start with all four sides and only drop left or right in the
                    // Office2007 style.
                    sides = Border3DSide.All;

                    if ( dayView.ViewStyleResolved == ViewStyle.Office2007 )
                    {
                        Holiday hol = this.AllDayEvent as Holiday;
                        DateTime firstDate = dayView.VisibleDays[this.startDay].Date;
                        DateTime lastDate = dayView.VisibleDays[this.endDay].Date;

                        // Holidays are compared by date; a holiday starting before or ending after
                        // the visible span loses that side's border, which marks it as continued.
                        if ( hol.StartDate < firstDate )
                            sides &= ~Border3DSide.Left;
                        if ( hol.EndDate > lastDate )
                            sides &= ~Border3DSide.Right;
                    }
                }

                return sides;
            }
        }

        #endregion // BorderSides

        #region GetContext

        /// <summary>
        /// Returns an object of the requested type that relates to the element or null.
        /// </summary>
        /// <param name="type">The requested type.</param>
        /// <param name="checkParentElementContexts">True to walk up the parent chain looking for the context.</param>
        public override object GetContext( Type type, bool checkParentElementContexts )
        {
            // Owner requests are answered from the appointment itself; holidays and other types
            // fall through to the base lookup.
            if ( typeof( Owner ).IsAssignableFrom( type ) )
            {
                object allDayEvent = this.AllDayEvent;
                if ( allDayEvent is Appointment )
                    return ( (Appointment)allDayEvent ).Owner;
            }

            return base.GetContext( type, checkParentElementContexts );
        }

        #endregion // GetContext

        #region InitAppearance

        /// <summary>
		/// Resolves the appearance of this element.
		/// </summary>
		/// <param name="appearance">Appearance object to be resolved.</param>
		/// <param name="requestedProps">Properties whose values need to be resolved.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			this.DayView.ResolveAllDayEventAppearance( this.AllDayEvent, ref appearance, ref requestedProps );
        }

        #endregion InitAppearance

        #region OnDoubleClick

        internal void DoDoubleClick()
        {
            // Calls with adjustableArea false so that accessibility actions go through the same
            // path as a real double click.
            this.OnDoubleClick(false);   
        }

        /// <summary>
        /// Called when the element is double clicked on.
        /// </summary>
        /// <param name="adjustableArea">
        /// Indicates whether the double click occurred in an area that supports adjustment
        /// </param>
        protected override void OnDoubleClick(bool adjustableArea)
        {
            base.OnDoubleClick(adjustableArea);

            UltraDayView dayView = this.DayView;

            if (this.IsAppointment && dayView.AutoAppointmentDialog)
            {
                // end edit of any activity being edited
                dayView.InPlaceApptEditManager.EndCurrentEdit(false, true);

                // if the edit could not be ended, don't display the dialog
                if (dayView.InPlaceApptEditManager.EditInProgress)
                    return;

                dayView.CalendarInfo.DisplayAppointmentDialog((Appointment)this.AllDayEvent);
            }
        }

        #endregion OnDoubleClick

        #region OnMouseDown

        /// <summary>
        /// Handles mouse down
        /// </summary>
        /// <param name="e">Mouse event args.</param>
        /// <param name="adjustableArea">True if the mouse down occurred in an adjustable area; false if the mouse down occurred in a movable area.</param>
        /// <param name="captureMouseForElement">Variable which gets set to the element that should capture the mouse.</param>
        protected override bool OnMouseDown( System.Windows.Forms.MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement )
        {
            Appointment appt = this.Appointment;
            Holiday hol = appt == null ? this.AllDayEvent as Holiday : null;
            // Records whether the pressed event was already selected before the base handler
            // changes selection; the day view reads this later.
            if (appt != null && appt.Selected || hol != null && hol.Selected)
                this.DayView.LastSelectedActivityToReceiveMouseDown = AllDayEvent;
            else
                this.DayView.LastSelectedActivityToReceiveMouseDown = null;

            // call the base since the logic for showing the editor should be applied
            return base.OnMouseDown( e, adjustableArea, ref captureMouseForElement );
        }

        #endregion OnMouseDown

        #region Adjustable
        /// <summary>
        /// Indicates whether instances of this element type are adjustable by dragging one of their adjustment boundaries.
        /// </summary>
        public override bool Adjustable
        {
            get
            {
                Appointment appt = this.Appointment;

                // Holidays and locked appointments can never be resized or moved by dragging.
                return appt != null && !appt.LockedResolved;
            }
        }
        #endregion // Adjustable

        #region PositionChildElements
        //
        /// <summary>
        /// Positions the child elements of this element
        /// </summary>
        protected override void PositionChildElements()
        {
            UIElementsCollection elements = this.ChildElements;

            // Cleared before layout so the child collection is rebuilt from the elements added
            // below; the old elements are kept in the local list for reuse.
            this.childElementsCollection = null;
            UltraDayView dayView = this.DayView;

			// Office2007 has its own layout with continuation markers and location text and skips
			// the classic layout entirely.
			if (dayView.ViewStyleResolved == ViewStyle.Office2007)
            {
                this.PositionChildElementsOffice2007(elements);
                return;
            }

			// retrieve the resolved appearance
			AppearanceData appearanceData = new AppearanceData();
			AppearancePropFlags requestedAppearanceProps = AppearancePropFlags.AllRender;
			
            this.InitAppearance( ref appearanceData, ref requestedAppearanceProps );
			
			bool hasImage = appearanceData.Image != null && appearanceData.Image is System.Drawing.Image;
			System.Drawing.Image image = appearanceData.Image as System.Drawing.Image;

            // The image height only applies when there is an image.
            int imageHeight = this.RectInsideBorders.Height - 1;
            if (hasImage)
                imageHeight = Math.Min(imageHeight, image.Height);
			
			Appointment appt			= null;
			Holiday		hol				= null;
			bool		hasSymbols		= false;
			bool		hasReminder		= false;
			bool		hasRecurrence	= false;
			bool		showClockAtStart= false;
			bool		showClockAtEnd	= false;
			EmbeddableUIElementBase editorElement = null;

			bool isActivityInEditMode = false;
			IEmbeddableEditorOwner iEdOwner = dayView;
			Rectangle borderRect = this.RectInsideBorders;

			string displayedText;
			if ( this.IsAppointment )
			{
				appt = (Appointment)AllDayEvent;
				// An appointment that is about to enter edit mode is treated as already in edit
				// mode, so its layout matches the editor before editing starts.
				isActivityInEditMode = iEdOwner.IsActivityInEditMode( appt ) || dayView.activityEnteringEditMode == appt;

				// Don't draw primitives as overlapping when being edited in place.
				//
				if ( isActivityInEditMode )
				{
					// While editing, clocks, symbols and images are suppressed so the editor can
					// take the whole inner rectangle.
					hasSymbols = false;
					hasReminder = false;
					hasRecurrence = false;
					showClockAtStart = false;
					hasImage = false;
				}
				else
				{
					hasReminder = appt.GetHasReminder( true );
					hasRecurrence = appt.RecurringAppointmentRoot != null;
					hasSymbols = hasReminder || hasRecurrence;

					// The start clock appears only for timed appointments that start on the first
					// visible day of this span; flagged all-day appointments never show clocks.
					showClockAtStart = ! appt.AllDayEvent && appt.StartDateTime.Date == dayView.VisibleDays[startDay].Date;
					if ( ! appt.AllDayEvent )
					{
						System.DateTime endDateOfDayView = dayView.VisibleDays[endDay].Date;
						// An appointment ending exactly at midnight still counts as ending on the
						// last visible day; e.g. an end of the 6th at 00:00 with the 5th as last
						// day shows the end clock.
						showClockAtEnd = EndsOnDate( appt, endDateOfDayView );
					}

					// When we are grouped by owner within date, the owner area unit we display the all-day events in is based
					// on the start date. Therefore we shouldn't draw the symbols if appointment of different start dates was
					// dropped.
					// 
					if ( DayViewGroupingStyle.OwnerWithinDate == dayView.GroupingStyle )
					{
						GroupUIElement owner = this.GetAncestor( typeof( GroupUIElement ) ) as GroupUIElement;
						if ( null != owner )
						{
							DateTime startDate = owner.FirstColumnDate;
							if ( appt.StartDateTime.Date != startDate )
								hasSymbols = showClockAtStart = false;
							if ( ! EndsOnDate( appt, startDate ) )
								showClockAtEnd = false;
						}
					}
				}

				displayedText = dayView.EditorInfoProvider.GetActivityText( appt );
            }
			else
			{
				hol = (Holiday)AllDayEvent;
				displayedText = hol.Name;
			}

			// We need a text element for displaying the holiday name.
			// 
			TextUIElement holidayElement		= null;

			// We need an element that will hold an embeddable editor to show the text or to
			// allow in place editing.
			// 
			if ( this.IsHoliday )
			{
				// Create a text element for displaying the holiday name.
				//
				holidayElement = (TextUIElement)UIElement.ExtractExistingElement( elements, typeof( TextUIElement ), true );
				if ( holidayElement == null )
					holidayElement = new TextUIElement( this, displayedText );
				else
				{
					holidayElement.Text = displayedText;
					holidayElement.TextHAlign = HAlign.Default;
					holidayElement.TextVAlign = VAlign.Default;
				}
			}
			else
			{
				IEditableActivity act = appt;
				// The existing editor element of the editor's element type is pulled out of the
				// old list and handed back so the editor can reuse it.
				EmbeddableEditorBase actEditor = dayView.EditorInfoProvider.GetEditor( act );
				EmbeddableUIElementBase existingEditorElement 
					= (EmbeddableUIElementBase)UIElement.ExtractExistingElement( elements, actEditor.GetEmbeddableElementType( ), true );

				bool includeEditElements = dayView.ShouldIncludeEditElements( act );

				// Get an element for displaying the appointment.
				// 
				editorElement = dayView.EditorInfoProvider.GetEditor( act ).GetEmbeddableElement( this, dayView.EmbeddableEditorOwner, appt,
					includeEditElements , false, false, false, existingEditorElement );
			}

			// Measure the text.
			Size textSize = dayView.MeasureString(appearanceData, null, displayedText + "xx");
			Rectangle remainingRect = borderRect;

			// Paint the start clock.
			// 
			if ( showClockAtStart )
			{
				ImageUIElement startClock = new ImageUIElement( this, Infragistics.Win.UltraWinSchedule.Clock.GetClockImage( appt.StartDateTime, imageHeight, appearanceData.BackColor,
					appearanceData.ForeColor ) );

				Rectangle startClockRect	= borderRect;
				startClockRect.Width		= imageHeight;
				startClockRect.Height		= imageHeight;
				// Shifted down one pixel so the clock does not touch the top border.
				startClockRect.Y			+= 1;	

				startClock.Rect				= startClockRect;

				this.ChildElements.Add( startClock );

				remainingRect.X         += imageHeight;
				remainingRect.Width     -= imageHeight;
            }

            // Paint the end clock.
            // 
            if (showClockAtEnd)
            {
                ImageUIElement endClock = new ImageUIElement(this, Infragistics.Win.UltraWinSchedule.Clock.GetClockImage(appt.EndDateTime, imageHeight, appearanceData.BackColor,
                                                                                                                                  appearanceData.ForeColor));

                Rectangle endClockRect = borderRect;

                endClockRect.X = borderRect.Right - imageHeight;
                // Clamped so the end clock never starts left of the border when the element is
                // narrower than one clock.
                endClockRect.X = Math.Max(borderRect.Left, endClockRect.X);

                endClockRect.Width = imageHeight;
                endClockRect.Height = imageHeight;
                endClockRect.Y += 1;

                endClock.Rect = endClockRect;

                this.ChildElements.Add(endClock);

                // Only the width shrinks because the end clock takes space from the right edge.
                remainingRect.Width -= imageHeight;
            }

            // Paint the image.
            // 
            if (hasImage)
            {
				// Only left and right aligned images are positioned here.
				//
				if ( appearanceData.ImageHAlign == HAlign.Left || appearanceData.ImageHAlign == HAlign.Right )
				{
					ImageUIElement imageElement = new ImageUIElement( this, image );

					Rectangle imageRect = remainingRect;
					if ( appearanceData.ImageHAlign == HAlign.Left )
					{
						imageRect.X += 2;
						imageRect.Width = image.Width;
						imageRect.Height = imageHeight;

						remainingRect.X += imageRect.Width + 2;
						remainingRect.Width -= imageRect.Width + 2;
					}
					else
					{
						imageRect.X = imageRect.Right - image.Width - 2;

						imageRect.Width = image.Width;
						imageRect.Height = imageHeight;

						remainingRect.Width -= imageRect.Width + 2;
					}

					// Allow for 1 pixel above and below the image for the border.
					if ( imageRect.Height + 2 < remainingRect.Height )
					{
						switch ( appearanceData.ImageVAlign )
						{
							case VAlign.Top:
								imageRect.Y += 2;
								break;
							case VAlign.Default:
							case VAlign.Middle:
								imageRect.Y += ( remainingRect.Height - imageRect.Height ) / 2;
								break;
							case VAlign.Bottom:
								imageRect.Y = remainingRect.Bottom - imageRect.Height - 2;
								break;
						}
					}

					imageElement.Rect = imageRect;

					this.ChildElements.Add( imageElement );
				}
			}

			// Calculate the space needed by the text
			int minSize = textSize.Width;
			// Each symbol is counted as one square of imageHeight, plus two pixels of spacing for
			// the row.
			if ( hasSymbols )
			{
				if ( hasReminder )
					minSize += imageHeight;
				if ( hasRecurrence )
					minSize += imageHeight;

				minSize += 2;
			}

			// Account for image
			if ( hasImage )
			{
				if ( appearanceData.ImageHAlign == HAlign.Center || appearanceData.ImageHAlign == HAlign.Default )
					minSize += image.Width + 2;
			}

			// Update ui element's rectangle to fit the ui element snugly.
			// 
			if ( appearanceData.TextHAlign != HAlign.Left && minSize < remainingRect.Width )
			{
				if ( appearanceData.TextHAlign == HAlign.Right )
					remainingRect.X = remainingRect.Right - minSize;
				else
				{
					// Centering example: a remaining width of 100 and minSize of 60 move X by 20.
					remainingRect.X		+= ( remainingRect.Width - minSize ) / 2;
				}
				remainingRect.Width = minSize;
			}

			// Paint the image in front of the text
			if ( hasImage )
			{
				if ( appearanceData.ImageHAlign == HAlign.Center || appearanceData.ImageHAlign == HAlign.Default )
				{
					ImageUIElement imageElement = new ImageUIElement( this, image );

					Rectangle imageRect		= remainingRect;

					imageRect.Width			= image.Width;
					imageRect.Height		= imageHeight;

					// Allow for 1 pixel above and below the image for the border.
					if ( imageRect.Height + 2 < remainingRect.Height )
					{
						switch ( appearanceData.ImageVAlign )
						{
							case VAlign.Top:
							{
								imageRect.Y += 2;
								break;
							}
							case VAlign.Default:
							case VAlign.Middle:
							{
								imageRect.Y += ( remainingRect.Height - imageRect.Height ) / 2;
								break;
							}
							case VAlign.Bottom:
							{
								imageRect.Y = remainingRect.Bottom - imageRect.Height - 2;
								break;
							}
						}
					}

					imageElement.Rect	= imageRect;

					remainingRect.X		+= imageRect.Width + 2;
					remainingRect.Width -= imageRect.Width + 2;

					this.ChildElements.Add( imageElement );
				}
			}

            // Paint the line of symbols
            if (hasSymbols)
            {
				SymbolCharactersUIElement symbols = new SymbolCharactersUIElement(this, appt);
				
				System.Drawing.Size size				= symbols.GetSize();
				System.Drawing.Rectangle symbolsRect	= remainingRect;
				symbolsRect.Width						= size.Width;
                // The symbols are centered vertically within the remaining area: half its height
                // minus half their height.
                symbolsRect.Y							+= remainingRect.Height / 2 - size.Height / 2;
				symbolsRect.Height						= size.Height;

				symbols.Rect							= symbolsRect;

				this.ChildElements.Add( symbols );	

				remainingRect.X += size.Width + 2;
				remainingRect.Width -= size.Width + 2;
            }

            // Paint the holiday name if it is a holiday
			Rectangle textRect	= remainingRect;

			// Holidays end layout here and never get an editor element.
			if ( this.IsHoliday )
			{
				holidayElement.Rect	= textRect;
				this.ChildElements.Add( holidayElement );
				return;
			}

			// Or paint the appointment
			if ( isActivityInEditMode )
				editorElement.Rect = borderRect;
			else
                editorElement.Rect = textRect;

            this.ChildElements.Add( editorElement );
        }

		private void PositionChildElementsOffice2007( UIElementsCollection oldElements )
		{
			UltraDayView dayView = this.DayView;

			System.Drawing.Rectangle borderRect = this.RectInsideBorders;
			Appointment appt = this.AllDayEvent as Appointment;
			Holiday hol = appt == null ? this.AllDayEvent as Holiday : null;
			bool hasAnySymbols = appt != null && appt.GetHasReminder( true );
			bool hasRecurrence = appt != null && appt.RecurringAppointmentRoot != null;
			bool hasSymbols = hasAnySymbols || hasRecurrence;

			// A side without a border means the event continues past the visible span on that
			// side, so a continuation marker is drawn there.
			Border3DSide sides = this.BorderSides;
			bool first = ( sides & Border3DSide.Left ) == Border3DSide.Left;
			bool last = ( sides & Border3DSide.Right ) == Border3DSide.Right;

			// Determine whether the appointment is being edited in place.
			//
			IEmbeddableEditorOwner iEdOwner = dayView;
			// This is checked even when the event is a holiday, in which case appt is null.
			bool isActivityInEditMode =	iEdOwner.IsActivityInEditMode( appt ) || dayView.activityEnteringEditMode == appt;

			System.DateTime startTime = appt != null ? appt.StartDateTime : hol.StartDate;
			System.DateTime endTime = appt != null ? appt.EndDateTime : hol.EndDate;

			Rectangle remainingImageRect = Rectangle.Empty;
			Rectangle remainingBorderRect = borderRect;
			Rectangle remainingRect = Rectangle.Empty;

			AppearanceData appearance = new AppearanceData( );
			AppearancePropFlags requestedAppearanceProps = AppearancePropFlags.AllRender;

			this.InitAppearance( ref appearance, ref requestedAppearanceProps );

			if ( ! isActivityInEditMode )
			{
				if ( !first || !last )
				{
					bool clipTextAndImage;
					// A single width is used for both markers; clipTextAndImage is passed on to
					// each marker.
					int continuationWidth = DateContinuationUIElement.GetWidth( dayView, borderRect.Width, ref appearance, first, last, out clipTextAndImage );

					if ( ! first )
					{
						// Create a continuation element for the first side if it is not continued to
						// the previous day
						// 
						DateContinuationUIElement startContinuationElem = UIElement.ExtractExistingElement( oldElements, typeof( DateContinuationUIElement ), true )
							as DateContinuationUIElement;
						if ( null == startContinuationElem )
							startContinuationElem = new DateContinuationUIElement( this, true, startTime, clipTextAndImage );
						else
							startContinuationElem.Initialize( true, startTime, clipTextAndImage );

						remainingRect = borderRect;
						remainingRect.Width = continuationWidth;
						startContinuationElem.Rect = remainingRect;

						this.ChildElements.Add( startContinuationElem );

						remainingBorderRect.X += continuationWidth;
						remainingBorderRect.Width -= continuationWidth;
					}

					if ( !last )
					{
						// Create a continuation element for the last day if it is not continued in
						// the next day
						// 
						DateContinuationUIElement endContinuationElem = UIElement.ExtractExistingElement( oldElements, typeof( DateContinuationUIElement ), true )
							as DateContinuationUIElement;
						if ( null == endContinuationElem )
							endContinuationElem = new DateContinuationUIElement( this, false, endTime, clipTextAndImage );
						else
							endContinuationElem.Initialize( false, endTime, clipTextAndImage );

						remainingRect = borderRect;
						// The end marker sits flush with the right edge and takes only width from
						// the remaining area.
						remainingRect.X = borderRect.Right - continuationWidth;
						remainingRect.Width = continuationWidth;
						endContinuationElem.Rect = remainingRect;

						this.ChildElements.Add( endContinuationElem );

						remainingBorderRect.Width -= continuationWidth;
					}
				}
			}

			Image image = appearance.Image as Image;
			if ( !isActivityInEditMode && null != image )
			{
				remainingImageRect = remainingBorderRect;

				// The image is capped to a square two pixels shorter than the area height, and it
				// is scaled below when it is bigger than this.
				remainingImageRect.Size = new Size( Math.Min( remainingBorderRect.Height - 2, image.Width ),
					Math.Min( remainingBorderRect.Height - 2, image.Height ) );

				if ( appearance.ImageHAlign == HAlign.Right )
					remainingImageRect.X = remainingBorderRect.Right - remainingImageRect.Size.Width - 1;
				else if ( appearance.ImageHAlign == HAlign.Center )
					remainingImageRect.X = borderRect.Left + remainingBorderRect.Width / 2 - remainingImageRect.Width / 2;

				// Only left and right images take width from the text area; a centered image sits
				// behind the text.
				if ( appearance.ImageHAlign == HAlign.Left || appearance.ImageHAlign == HAlign.Right )
				{
					if ( appearance.ImageHAlign == HAlign.Left )
						remainingBorderRect.X += remainingImageRect.Width;

					remainingBorderRect.Width -= remainingImageRect.Width;
				}

				remainingImageRect.Y = remainingBorderRect.Top + remainingBorderRect.Height / 2 - ( remainingImageRect.Height / 2 );

				ImageUIElement imageElement = UIElement.ExtractExistingElement( oldElements, typeof( ImageUIElement ), true )
					as ImageUIElement;
				if ( null == imageElement )
					imageElement = new ImageUIElement( this, image );
				else
					imageElement.Image = image;

                imageElement.Scaled = remainingImageRect.Width < image.Width || remainingImageRect.Height < image.Height;

				imageElement.Rect = remainingImageRect;

				this.ChildElements.Add( imageElement );
			}

			// The full width after markers and image is saved here for alignment, before the
			// editor, location and symbols use it up.
			remainingRect = remainingBorderRect;

            EmbeddableUIElementBase editorElement = null;
			Rectangle remainingEditorElementRect = Rectangle.Empty;
            AppointmentLocationTextUIElement locationElement = null;
            Rectangle remainingLocationElementRect = Rectangle.Empty;
            SymbolCharactersUIElement symbolsElement = null;
            Rectangle remainingSymbolsRectangleElementRect = Rectangle.Empty;

			if ( remainingBorderRect.Width > 0 && null != appt )
			{
				IEditableActivity act = appt;
                EmbeddableEditorBase actEditor = dayView.EditorInfoProvider.GetEditor( act );
                EmbeddableUIElementBase existingEditorElement
                    = (EmbeddableUIElementBase)UIElement.ExtractExistingElement( oldElements, actEditor.GetEmbeddableElementType(), true );

                bool includeEditElements = dayView.ShouldIncludeEditElements( act );

                // Get an element for displaying the appointment.
                // 
                EmbeddableEditorOwnerBase editorOwner = dayView.EmbeddableEditorOwner;
                editorElement = actEditor.GetEmbeddableElement( this, editorOwner, appt,
                    includeEditElements, false, false, false, existingEditorElement );

                // Don't show drop down button or spin buttons unless this is
                // in-edit element.
                //
				bool isReadOnly = ! includeEditElements;

                int suggestedPrefEditRectWidth = actEditor.GetSize( editorOwner, appt, isReadOnly, true, false ).Width;

                // Give precedence to existing all day events.
                int prefEditRectWidth = Math.Min(suggestedPrefEditRectWidth, remainingBorderRect.Width);

				remainingEditorElementRect = remainingBorderRect;
				remainingEditorElementRect.Width = prefEditRectWidth;

				// Location is hidden during in-place editing so the editor alone fills the
				// element.
				string location = isActivityInEditMode ? string.Empty : appt.Location;
				bool isLocationAssigned = null != location && location.Length > 0;

				remainingBorderRect.X += prefEditRectWidth;
				remainingBorderRect.Width -= prefEditRectWidth;

                // Location is shown only when it is not empty and the editor left some width for
                // it.
                if ( remainingBorderRect.Width > 0 && isLocationAssigned )
                {
                    int locationWidth = dayView.MeasureString( appearance, null, location ).Width;

                    // Besure the container element is big enough for the editor element
                    locationElement = (AppointmentLocationTextUIElement)UIElement.ExtractExistingElement( oldElements, typeof( AppointmentLocationTextUIElement ), true );

                    if (locationElement == null)
                        locationElement = new AppointmentLocationTextUIElement(this, location);
                    else
                        locationElement.Text = location;

                    // We want location text to be always next to the subject of the activity.
                    locationElement.TextHAlign = HAlign.Left;
                    locationElement.TextVAlign = VAlign.Middle; 

					remainingLocationElementRect = remainingBorderRect;
					remainingLocationElementRect.Width = locationWidth;
					remainingBorderRect.X += locationWidth;
					remainingBorderRect.Width -= locationWidth;
				}
			}
			else if ( remainingBorderRect.Width > 0 )
			{
				TextUIElement textElement = UIElement.ExtractExistingElement( oldElements, typeof( TextUIElement ), true )
					as TextUIElement;
				if ( null == textElement )
					textElement = new TextUIElement( this, hol.Name );
				else
					textElement.Text = hol.Name;
				textElement.TextHAlign = appearance.TextHAlign;
				textElement.TextVAlign = appearance.TextVAlign;
				textElement.Rect = remainingBorderRect;

				this.ChildElements.Add( textElement );
			}

			if ( ! isActivityInEditMode && remainingBorderRect.Width > 0 )
			{
				if ( hasSymbols )
				{
					symbolsElement = UIElement.ExtractExistingElement( oldElements, typeof( SymbolCharactersUIElement ), true )
						as SymbolCharactersUIElement;
					if ( null == symbolsElement )
						symbolsElement = new SymbolCharactersUIElement( this, appt );
					else
						symbolsElement.Initialize( appt, null );

					Size symbolsSize = symbolsElement.GetSize( );

					remainingSymbolsRectangleElementRect = remainingBorderRect;
					remainingSymbolsRectangleElementRect.Width = symbolsSize.Width;
					// Centered against the full inner height rather than the remaining area, which
					// has the same height here.
					remainingSymbolsRectangleElementRect.Y += borderRect.Height / 2 - symbolsSize.Height / 2;
					remainingSymbolsRectangleElementRect.Height = symbolsSize.Height;

					remainingBorderRect.X += symbolsSize.Width;
					remainingBorderRect.Width -= symbolsSize.Width;
				}
			}

			// Position the editor, location and symbols elements according to the text alignment.
			if ( editorElement != null || locationElement != null || symbolsElement != null )
			{
				// The editor, location and symbols are shifted together as one block by the text
				// alignment, keeping their order.
				int totalElementWidth = 0;
				totalElementWidth += editorElement != null ? remainingEditorElementRect.Width : 0;
				totalElementWidth += locationElement != null ? remainingLocationElementRect.Width : 0;
				totalElementWidth += symbolsElement != null ? remainingSymbolsRectangleElementRect.Width : 0;

				int horizontalOffset = 0;
				if ( totalElementWidth < remainingRect.Width )
				{
					int leftOver = remainingRect.Width - totalElementWidth;

					if ( appearance.TextHAlign == HAlign.Center )
						horizontalOffset = leftOver / 2;
					else if ( appearance.TextHAlign == HAlign.Right )
						horizontalOffset = leftOver - 1;
				}

				if ( editorElement != null )
				{
					if ( isActivityInEditMode )
						remainingEditorElementRect = borderRect;
					else
						remainingEditorElementRect.Offset( horizontalOffset, 0 );

					editorElement.Rect = remainingEditorElementRect;
					this.ChildElements.Add( editorElement );
				}

                if (locationElement != null)
				{
					remainingLocationElementRect.Offset( horizontalOffset, 0 );
					locationElement.Rect = remainingLocationElementRect;
					this.ChildElements.Add( locationElement );
				}

				if ( symbolsElement != null )
				{
					remainingSymbolsRectangleElementRect.Offset( horizontalOffset, 0 );
					symbolsElement.Rect = remainingSymbolsRectangleElementRect;
					this.ChildElements.Add( symbolsElement );
				}
			}
        }
        #endregion // PositionChildElements 
		
        #endregion Base Class Overrides

        // True when the appointment ends on the date; an end exactly at the following midnight
        // counts as ending on it.
        private static bool EndsOnDate( Appointment appt, DateTime date )
        {
            return appt.EndDateTime.Date == date || ( appt.EndDateTime == appt.EndDateTime.Date && appt.EndDateTime.AddDays( -1 ) == date );
        }

        #region Properties

        #region Private Properties

        internal object AllDayEvent
        {
            get
            {
                return this.PrimaryContext;
            }
            set
            {
                this.PrimaryContext = value;
            }
        }
        internal int StartDay
		{
			get { return startDay; }
			set { startDay = value; }
		}

		internal int EndDay
		{
			get { return endDay; }
			set { endDay = value; }
		}

		internal System.Drawing.Rectangle InPlaceEditorBounds
		{
			get 
			{
				System.Drawing.Point pt = this.InPlaceEditorLocation;
				System.Drawing.Size size = this.InPlaceEditorSize;

				return new System.Drawing.Rectangle( pt.X, pt.Y, size.Width, size.Height );
			}
		}

		internal System.Drawing.Point InPlaceEditorLocation
		{
			get
			{
				System.Drawing.Rectangle rect = this.RectInsideBorders;

				// The editor is inset three pixels from the left and one from the top, and
				// InPlaceEditorSize shrinks by the same amounts.
				return new System.Drawing.Point( rect.Left + 3, rect.Y + 1 );
			}
		}

		internal System.Drawing.Size InPlaceEditorSize
		{
			get
			{
				System.Drawing.Rectangle rect = this.RectInsideBorders;

				return new System.Drawing.Size(
					rect.Width - 3,
					rect.Height - 1 );
			}
		}

		// Returns true if the AllDayEvent member variable references an Appointment object.
		// 
		internal bool IsAppointment
		{
			get
			{
				return this.AllDayEvent is Appointment;
			}
		}

		// Returns true if the AllDayEvent member variable references a Holiday object.
		// 
		internal bool IsHoliday
		{
			get
			{
				// This is an exact type match, so subclasses of Holiday are not counted, unlike
				// the is check in IsAppointment.
				return this.AllDayEvent.GetType( ) == typeof( Holiday );
			}
		}
        #endregion Private Properties

        #endregion Properties	
	
		#region Methods
        /// <summary>
        /// Initializes the element
        /// </summary>
        /// <param name="allDayEvent">Data object which is represented by this element.</param>
        /// <param name="startDay">Starting DayView.VisibleDays index.</param>
        /// <param name="endDay">Ending DayView.VisibleDays index.</param>
        public void Initialize(object allDayEvent,
            int startDay,
            int endDay)
        {
            // The cached accessible object describes the old event, so it is dropped and rebuilt
            // on the next request.
            this.accessibleInstance = null;

            this.PrimaryContext = allDayEvent;
            this.startDay = startDay;
            this.endDay = endDay;

            // Passes the event to the base so its own state matches the new event.
            this.Initialize(allDayEvent);
        }
        #endregion // Methods

        #region Appearance

        /// <summary>
        /// Role associated with the all-day event ui element.
        /// </summary>
        public override Infragistics.Win.AppStyling.UIRole UIRole
        {
            get
            {
                UltraScheduleControlBase editor = this.Control as UltraScheduleControlBase;
                UltraScheduleControlRoleBase componentRole = null != editor ? editor.ScheduleControlRole : null;

                bool isAppt = this.AllDayEvent is Appointment;

                ScheduleControlBaseApplicationStylingRole role = isAppt
                    ? ScheduleControlBaseApplicationStylingRole.AllDayAppointment
                    : ScheduleControlBaseApplicationStylingRole.AllDayHoliday;

                // This assumes the control is a schedule control; otherwise componentRole is null.
                return componentRole.GetRole( role );
            }
        }

        #endregion // Appearance

        #region Office2007 BorderSides Region

        /// <summary>
        /// Gets the region for this element. The region determines the bounds of this element for hit-testing.
        /// </summary>
        public override System.Drawing.Region Region
        {
            get
            {
                if ( this.DayView.ViewStyleResolved == ViewStyle.Office2007 )
                {
                    Rectangle rect = this.Rect;
                    Corners corners = Infragistics.Win.UltraWinSchedule.MonthViewSingle.ActivityUIElement.RoundedCornersFromBorderSides( this.BorderSides );
                    // The hit-test region uses four-pixel rounded corners only on the sides with
                    // borders, so continued sides stay square.
                    return DrawUtility.CreateRoundedRegion( rect, 4, corners );
                }
                else
                    return base.Region;
            }
        }


        /// <summary>
        /// Indicates whether the children of this element should be clipped to this element's borders.
        /// </summary>
        protected override bool ClipSelf
        {
            get
            {
                return this.DayView.ViewStyleResolved == ViewStyle.Office2007;
            }
        }

        /// <summary>
        /// The drawable rectangle of this element which is the rectangle that is the bounds
        /// of this element with the element UI borders deducted. This is the rectangle used
        /// when drawing this element.
        /// </summary>
        public override Rectangle RectInsideBorders
        {
            get
            {
                bool office2007 = this.DayView.ViewStyleResolved == ViewStyle.Office2007;
                if ( office2007 )
                {
                    // Deduct the rounded corners only on the sides that have a border.
                    System.Drawing.Rectangle rect = this.Rect;

                    Border3DSide sides = this.BorderSides;
                    // The padding width may be negative, so its absolute value is used as the
                    // radius that is taken off each bordered side.
                    int cornerRadius = Math.Abs( ScheduleDrawUtility.OFFICE2007_ROUNDED_CORNER_PADDING.Width );
                    if ( ( sides & Border3DSide.Left ) == Border3DSide.Left )
                    {
                        rect.X += cornerRadius;
                        rect.Width -= cornerRadius;
                    }

                    if ( ( sides & Border3DSide.Right ) == Border3DSide.Right )
                        rect.Width -= cornerRadius;

                    // The vertical padding value is applied to both the top and the bottom.
                    rect.Inflate( 0, ScheduleDrawUtility.OFFICE2007_ROUNDED_CORNER_PADDING.Height );

                    return rect;
                }
                else
                    return base.RectInsideBorders;
            }

        }

        #endregion // Office2007 BorderSides Region

        #region Tool Tip Operations

        /// <summary>
        /// Called when the mouse first enters the element and hovers over it for a period of time at least as long as the SystemInformation.MouseHoverTime
        /// </summary>
        protected override void OnMouseHover()
        {
            base.OnMouseHover();

            UltraDayView dayView = this.DayView;

			if ( dayView.ViewStyleResolved == ViewStyle.Office2007 )
            {
				Point pt = dayView.PointToClient( Control.MousePosition );
				Rectangle mousePosition = new Rectangle( pt, Size.Empty );
				// The tooltip is placed one cursor height below the mouse so the cursor does not
				// cover it.
				mousePosition.Offset( 0, SystemInformation.CursorSize.Height );

				AppearanceData appData = new AppearanceData( );
				AppearancePropFlags requestedProps =
					AppearancePropFlags.ToolTipAppearance |
					AppearancePropFlags.FontData;
				
				dayView.ResolveControlAppearanceHelper( ref appData, ref requestedProps, dayView.ComponentRole as UltraDayViewRole );

				string toolTipText = dayView.GetActivityToolTipTextOffice2007( this.AllDayEvent, ref appData, ref mousePosition );

				Appointment appt = this.AllDayEvent as Appointment;
				if ( null != appt )
					dayView.DisplayAppointmentToolTip( appt, toolTipText, mousePosition );
				else
					dayView.ShowToolTip( toolTipText, mousePosition );
			}
        }

        /// <summary>
        /// Indicates whether a preceding OnMouseHover notification is still valid if the mouse moves.
        /// </summary>
        protected override bool WantsMouseHoverNotification
        {
            get
            {
				// Hover tracking is wanted only in the Office2007 style, the only style that shows
				// tooltips here.
				return this.DayView.ViewStyleResolved == ViewStyle.Office2007;
            }
        }

        /// <summary>
        /// Called when the mouse leaves this element
        /// </summary>
        protected override void OnMouseLeave()
        {
            base.OnMouseLeave();

            this.DayView.HideAppointmentToolTip();
        }

        #endregion // Tool Tip Operations
        #region Accessibility
        internal DateTime StartDate
        {
            get
            {
                UltraDayView dayView = this.DayView;
                if (dayView == null)
                    return DateTime.MinValue;

                // These dates come from visible day indexes, not from the event, so they give the
                // span as it is clipped to the view.
                return dayView.VisibleDays[this.startDay].Date;
            }
        }

        internal DateTime EndDate
        {
            get
            {
                UltraDayView dayView = this.DayView;
                if (dayView == null)
                    return DateTime.MinValue;

                return dayView.VisibleDays[this.endDay].Date;
            }
        }

        internal Owner Owner
        {
            get
            {
                if (this.IsHoliday)
                    return null;

                return this.GetContext(typeof(Owner)) as Owner;
            }
        }

        /// <summary>
        /// Gets the 'Accessible Object' wrapper for this element.
        /// </summary>
        public override System.Windows.Forms.AccessibleObject AccessibilityInstance
        {
            get
            {
				// Built once and cached; Initialize clears the cache when the element is reused.
				if (this.accessibleInstance == null)
				{
					AccessibleRole role = AccessibilityDesign.AccessibleRole_AppointmentUIElement;

					Appointment appt = this.Appointment;
					Holiday hol = appt == null ? this.AllDayEvent as Holiday : null;

					if ( null == appt && null == hol )
                        throw new Exception( "No Appointment or Holiday associated with this element." );

					Owner owner = null != appt ?  appt.Owner : null;
					string ownerStr = null != owner ? string.Format( " [{0}]", owner.NameResolved ) : string.Empty;
					string subject = null != appt ? appt.Subject : hol.Name;

					// Long subjects are cut to 64 characters and an ellipsis is added to keep the
					// accessible text short.
					if ( subject.Length > 64 )
						subject = string.Format( "{0}...", subject.Substring( 0, 64 ) );

					DateTime appointmentStart = null != appt ? appt.StartDateTime : hol.StartDate;
					DateTime appointmentEnd = null != appt ? appt.EndDateTime : hol.EndDate;

					string name = null != appt
						? SR.GetString("AllDayEventUIElementAccessibleObject_Appointment_DisplayName")
						: SR.GetString("AllDayEventUIElementAccessibleObject_Holiday_DisplayName");
					// The date range is added only for events that span more than one calendar
					// date.
					string alldayAppointmentTimespan = appointmentStart.Date != appointmentEnd.Date ? string.Format( "({0} - {1})", 
						appointmentStart.ToShortDateString( ), appointmentEnd.ToShortDateString( ) ) : string.Empty;

					string description = string.Format( "{0} '{1}': {2} {3}",
						name,
						subject,
						alldayAppointmentTimespan,
						ownerStr );

					string accessibleName = string.Format("{0} '{1}'", name, subject); 

					accessibleInstance = new AllDayEventUIElementAccessibleObject(this, role, accessibleName, description);

				}
				return accessibleInstance.AccessibleObject;
			}
		}

		/// <summary>
        /// Indicates whether the instances of this element type represent an accessible object.
        /// </summary>
        public override bool IsAccessibleElement
        {
            get
            {
                return true;
            }
        }

		/// <summary>
        /// Private class that wraps this element and creates the accessible object for it.
        /// </summary>
        internal class AllDayEventUIElementAccessibleObject : UIElementAccessibleObject

        {
            private AllDayEventUIElement allDayEventElement = null;

            public AllDayEventUIElementAccessibleObject(AllDayEventUIElement allDayEventElement, AccessibleRole role, string name, string description)
                : base(allDayEventElement, role, name, description)
            {
                if (allDayEventElement == null)
                    throw new ArgumentNullException("allDayEventElement");

                this.allDayEventElement = allDayEventElement;
            }

            public override AccessibleObject GetChild(int index)
            {
                return null;
            }

			public override int GetChildCount( )
			{
				return 0;
			}

            public override AccessibleObject GetFocused()
            {
                // Check to see if this element currently has focus.  If not, return null
                if ((this.State & AccessibleStates.Focused) != AccessibleStates.Focused)
                    return null;

                // Otherwise, return this element
                return this.AccessibleObject;
            }

            public override AccessibleObject GetSelected()
            {
                // Check to see if this element is currently selected.  If not, return null
                if ((this.State & AccessibleStates.Selected) != AccessibleStates.Selected)
                    return null;

                // Otherwise, return this element
                return this.AccessibleObject;
            }

            public override AccessibleObject Parent
            {
                get
                {

					// The logical parent is the day cell for the start date in this element's
					// owner; holidays match any owner.
					AllDayEventAreaDayUIElement parent = GetLogicalParentElement( allDayEventElement.StartDate );
                    if (parent == null)
                        return null;
                    return parent.AccessibilityInstance;
                }
            }

			public override void Select(AccessibleSelection flags)
			{
				UltraDayView dayView = this.allDayEventElement.DayView;
				if (dayView == null)
					return;

				ISelectionManager selectionManager = dayView;
				ISelectableItem item = this.allDayEventElement.AllDayEvent as ISelectableItem;

				AccessibilityDesign.ProcessSelection(selectionManager, item, flags);
			}

			public override AccessibleStates State
			{
				get
				{
					AccessibleStates state = ( AccessibleStates )0;

					UltraDayView dayView = this.allDayEventElement.DayView;

					if ( null == dayView )
						return state;
					
					Appointment appt = this.allDayEventElement.AllDayEvent as Appointment;
					Holiday hol = null == appt
						? this.allDayEventElement.AllDayEvent as Holiday
						: null;

					if ( null == appt && null == hol )
						return state;

					// Holidays are always reported as read-only.
					bool locked = ( null != appt ) ? appt.LockedResolved : true;
					bool visible = ( null != appt ) ? appt.VisibleResolved : hol.Visible;
					bool selected = ( null != appt ) ? appt.Selected : hol.Selected;

					state |= AccessibleStates.Selectable |
						AccessibleStates.Focusable;

					if ( locked )
						state |= AccessibleStates.ReadOnly;
					else
						state |= AccessibleStates.MultiSelectable;

					if ( ! visible )
						state |= AccessibleStates.Invisible;
					
					if ( selected )
						state |= AccessibleStates.Selected;

					// See if this element is currently focused
					object item = null;
					if ( null != appt )
						item = dayView.GetFocusableItem( DayViewFocusableItem.Appointment ) as Appointment;
					else
						item = dayView.GetFocusableItem( DayViewFocusableItem.Holiday ) as Holiday;
					
					if ( item != null && item == this.allDayEventElement.AllDayEvent )
						state |= AccessibleStates.Focused;

					// If the bounds are empty, then the element is offscreen.
					if ( this.Bounds.IsEmpty )
						state |= AccessibleStates.Offscreen;

					return state;
				}
			}

			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				UltraDayView dayView = this.allDayEventElement.DayView;

				if (dayView == null || dayView.UIElement == null)
					return null;

				AllDayEventAreaUIElement allDayEventArea = this.allDayEventElement.GetAncestor(typeof(AllDayEventAreaUIElement)) as AllDayEventAreaUIElement;

				ArrayList adElements = new ArrayList();
				// Siblings are all all-day elements in the same area, in the order this descendant
				// walk returns them.
				AccessibilityDesign.GetDescendantUIElements(allDayEventArea, typeof(AllDayEventUIElement), ref adElements, true);

				UIElement element = null;

				int targetElementIndex = -1;
				switch (navdir)
				{
					case AccessibleNavigation.FirstChild:
					case AccessibleNavigation.LastChild:
						
						// Check to see if we can get the child elements
						if (adElements != null)
						{
							// With no elements, LastChild gives index -1.
							targetElementIndex = (navdir == AccessibleNavigation.FirstChild) ? 0 : (adElements.Count - 1);
							element = adElements[targetElementIndex] as AllDayEventUIElement;
						}
						break;
					case AccessibleNavigation.Down:
					case AccessibleNavigation.Next:
					case AccessibleNavigation.Up:
					case AccessibleNavigation.Previous:
					case AccessibleNavigation.Right:
					case AccessibleNavigation.Left:
						
						// Check to see if we can count siblings
						
						if (allDayEventArea != null)
						{
							// Get the index of this element
							int thisIndex = adElements.IndexOf(this.allDayEventElement);

							// Check to see if we should go "up" or "down" the list
							bool goUp = (navdir == AccessibleNavigation.Previous ||
								navdir == AccessibleNavigation.Left ||
								navdir == AccessibleNavigation.Up);

							// Calculate the index of the target element
							targetElementIndex = (goUp) ? (thisIndex - 1) : (thisIndex + 1);

							// Check for the target element outside of the array bounds
							if (targetElementIndex >= 0 && targetElementIndex < adElements.Count)
								element = adElements[targetElementIndex] as AllDayEventUIElement;
						}
						break;
				}

				// Check to see if nothing was found
				if (element == null)
					return null;

				// Return the element
				return element.AccessibilityInstance;
			}

			private AllDayEventAreaDayUIElement GetLogicalParentElement(DateTime date)
			{
				AllDayEventAreaUIElement allDayEventArea = allDayEventElement.GetAncestor(typeof(AllDayEventAreaUIElement)) as AllDayEventAreaUIElement;

				// Get all elements of this type from the implied parent
				ArrayList parentElements = new ArrayList();
                AccessibilityDesign.GetDescendantUIElements(allDayEventArea, typeof(AllDayEventAreaDayUIElement), ref parentElements, true);

				for (int i = 0; i < parentElements.Count; i++)
				{
					AllDayEventAreaDayUIElement visibleParentElement = parentElements[i] as AllDayEventAreaDayUIElement;
					if (visibleParentElement.Owner == allDayEventElement.Owner ||
						allDayEventElement.IsHoliday == true)
					{
						if (visibleParentElement.Date == date)
							return visibleParentElement;
					}
				}

				// If we didn't find it, return null
				return null;
			}


            public override string DefaultAction
            {
                get
                {
                    UltraDayView dayView = this.allDayEventElement.DayView;
                    bool canDoAction = dayView != null && dayView.AutoAppointmentDialog;

                    if (canDoAction && allDayEventElement.IsAppointment)
                    {
                        string doubleClickString = SR.GetString("WinScheduleAccessibleObject_DefaultAction_DoubleClick");
                        return doubleClickString;
                    }

                    return base.DefaultAction;
                }
            }

            public override void DoDefaultAction()
            {
                UltraDayView dayView = this.allDayEventElement.DayView;
                bool canDoAction = dayView != null && dayView.AutoAppointmentDialog;

                if (canDoAction && allDayEventElement.IsAppointment)
                {
                    // Focus and selection are taken first so the dialog opens for this event, as a
                    // real click would.
                    this.Select(AccessibleSelection.TakeFocus | AccessibleSelection.TakeSelection);
                    this.allDayEventElement.DoDoubleClick();

                    return;
                }

                base.DoDefaultAction();
            }
        }
        #endregion Accessiblity
    }
}
