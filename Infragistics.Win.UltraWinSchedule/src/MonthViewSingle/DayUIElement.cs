using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Shared;
using System.Collections;
using System.Globalization;
using System.Drawing;


namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	using DayOfWeek = System.DayOfWeek;

	/// <summary>
	/// UIElement that represents an individual Day in a calendar view.
	/// </summary>
	public partial class DayUIElement : UIElement, Infragistics.Win.UltraWinSchedule.IAccessibleDayUIElement
	{
		#region Private Variables

		private DateTime date;		
		private Day day;
		private int visiblePosition;
		private Rectangle multiDayActivityArea;
		private DayNumberUIElement dayNumberElement;
		private bool moreActivityIndicatorVisible = false;
		private AccessibleObject  accessibleObject;

		#endregion Private Variables
		
		#region InitDate

		/// <summary>
		/// The cached Day is dropped only when the date actually changes, so calling this again
		/// with the same date keeps the Day. The activity area and the more-activity flag are
		/// always reset here.
		/// </summary>
		internal void InitDate( int visiblePosition, DateTime date )
		{
			// if we had a day, but it's not the same, 
			// then nuke the day object
			if ( this.day != null && this.date != date )
				this.day = null;

			this.visiblePosition	= visiblePosition;
			this.date				= date;

			UltraMonthViewSingle mv = (UltraMonthViewSingle)this.Control;

			if (!mv.CalendarInfo.IsDateEnabled(this.Date))
			{
				this.Enabled = false;
			}
			else 
			{
				this.Enabled = true;
			}

			this.multiDayActivityArea		= Rectangle.Empty;
			this.moreActivityIndicatorVisible = false;
		}

		#endregion InitDate

		internal DayNumberUIElement GetDayNumberUIElement( )
		{
			return this.DayNumberElement;
		}

		#region UIRole

		/// <summary>
		/// Returns the <see cref="Infragistics.Win.AppStyling.UIRole"/> associated with this element.
		/// </summary>
		/// <remarks>
		/// <para class="note"><b>Note:</b> This property is meant for internal use and it's usage is subject to change.</para>
		/// </remarks>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraScheduleControlBase scheduleControl = this.Control as UltraScheduleControlBase;
				UltraScheduleControlRoleBase controlRole = null != scheduleControl ? scheduleControl.ScheduleControlRole : null;
				ScheduleControlBaseApplicationStylingRole role = this.Date == DateTime.Today ? 
					ScheduleControlBaseApplicationStylingRole.MonthViewToday : ScheduleControlBaseApplicationStylingRole.MonthViewDay;

				return controlRole.GetRole( role );
			}
		}
		
		#endregion // UIRole

		#region Date

		/// <summary>
		/// Returns the date of the day that this element represents.
		/// </summary>
		public DateTime Date
		{
			get
			{
				return this.date;
			}
		}

		#endregion Date

		#region Day

		/// <summary>
		/// Returns the day object of the day that this element represents.
		/// </summary>
		public Infragistics.Win.UltraWinSchedule.Day Day
		{
			get
			{
				// Created lazily through GetDay with true so a Day object is always returned; the
				// layout code calls GetDay with false and may get null when the date has no Day.
				if ( this.day == null )
				{
					UltraCalendarInfo info = ((UltraMonthViewSingle)this.Control).CalendarInfo;
					this.day = info.GetDay( this.date, true );
				}
				return this.day;
			}
		}

		#endregion Day

		#region GetContext

		/// <summary>
		/// Called when you need to get context for this UIElement.
		/// </summary>
		/// <param name="type">The data type you specify to retrieve from the Context.</param>
		/// <param name="checkParentElements">Indicates whether or not to check parent elements.</param>
		/// <returns></returns>
		public override object GetContext(Type type, bool checkParentElements)
		{
			if ( type == typeof(Day) )
			{
				return this.Day;
			}

			if ( type == typeof(DateTime) )
			{
				return this.Date;
			}
		
			if ( checkParentElements && this.Parent != null )
				return this.Parent.GetContext( type );

			return null;
		}


		/// <summary>
		/// Overridden. Returns false if the context specified matches the date of this day element
		/// </summary>
		/// <param name="type">The type of the context object(s)</param>
		/// <param name="contexts">An array of context objects.</param>
		/// <returns>False if et the context specified matches the date of this day element. Other wise true.</returns>
		protected override bool ContinueDescendantSearch(Type type, object[] contexts)
		{
			// Returns at the first DateTime or Day context found, so later entries in the array
			// are never checked; false stops the search below this day.
			if (contexts == null)
				return true;

			for (int i = 0; i < contexts.Length; i++)
			{
				if ( contexts[i] is DateTime )
				{
					return this.date.Date == ((DateTime)contexts[i]).Date;
				}
				else
				if ( contexts[i] is Day )
				{
					// When the Day is already cached, the match is by reference; otherwise it
					// compares date parts only.
					if ( this.day != null )
						return this.day == contexts[i];

					return  ((Day)contexts[i]).Date == this.date.Date;
				}
			}
			return true;
		}

		#endregion // GetContext

		#region SelectableItem 

		/// <summary>
		/// Overrides this property from the base.
		/// </summary>
		public override Infragistics.Shared.ISelectableItem SelectableItem
		{
			get
			{
				UltraScheduleControlBase scheduleControl = this.Control as UltraScheduleControlBase;

				// When alternate selected date ranges are in use, selection goes through the Day's
				// alternate selectable item instead of the Day itself.
				if (scheduleControl != null && scheduleControl.UseAlternateSelectedDateRanges)
					return this.Day.AlternateSelectableItem;

				return this.Day;
			}
		}
		#endregion SelectableItem 

		#region VisiblePosition

		/// <summary>
		/// Returns the visible position of this day element relative to the visual representation of the calendar.
		/// </summary>
		public int VisiblePosition
		{
			get
			{
				return this.visiblePosition;
			}
		}


		#endregion VisiblePosition

		#region MultiDayActivityArea

		/// <summary>
		/// Computed on first use and cached until InitDate or PositionChildElements resets it to
		/// Rectangle.Empty; a cached area with an empty size is treated as unset and recomputed.
		/// </summary>
		internal Rectangle MultiDayActivityArea
		{
			get
			{
				if ( this.multiDayActivityArea.Size.IsEmpty )
				{
                    {
						UltraMonthViewSingle monthViewSingle = this.Control as UltraMonthViewSingle;

						bool office2007 = monthViewSingle.ViewStyleResolved == ViewStyle.Office2007;

						Rectangle rectInsideBorders = this.RectInsideBorders;

						if ( office2007 )
						{
							// If the border is drawn on the top, then adjust our activity boundary accordingly
							//
							Border3DSide bs = this.BorderSides;
							UIElementBorderStyle borderStyle = this.BorderStyle;

							bool topBorderSpecified = ( (int)bs & (int)Border3DSide.Top ) == (int)Border3DSide.Top;
							bool raisedBorderStyle = borderStyle == UIElementBorderStyle.RaisedSoft;

							// In Office2007 style, a missing top border moves the area down 1
							// pixel, and a raised top border moves it up 1 pixel.
							if ( ! topBorderSpecified )
								rectInsideBorders.Y += 1;
							else if ( raisedBorderStyle )
								rectInsideBorders.Y -= 1;
						}

						int tempMultiDayActivityAreaHeight = rectInsideBorders.Height;
						int tempMultiDayActivityAreaTop = rectInsideBorders.Top;

						// exclude the day number area, if it's currently displayed
						DayNumberUIElement dayNumberElement = this.DayNumberElement;
						int dayHeaderHeight = dayNumberElement != null ? 
                            dayNumberElement.Rect.Height : 0;

						// Get height from the MonthViewSingle item. 
						//
						if (0 == dayHeaderHeight)
							dayHeaderHeight = monthViewSingle.GetDayHeaderHeight( this.Date );
                        
						// When we are in office2007 view style, we don't draw a border
						// on the day number element but we do for classic mode.
						//
						int extraPaddingToClearBorders = office2007 ? 0 : 3;

						tempMultiDayActivityAreaHeight -= dayHeaderHeight + extraPaddingToClearBorders;
						tempMultiDayActivityAreaTop += dayHeaderHeight + extraPaddingToClearBorders;

						// exclude the more activity area if it's shown
						if ( monthViewSingle.ShowClickToAddIndicatorResolved )
						{
							int clickToAddHeight = monthViewSingle.GetAppointmentRectHeight( null );
							tempMultiDayActivityAreaHeight -= clickToAddHeight;
						}
						
                        this.multiDayActivityArea = rectInsideBorders;
                        this.multiDayActivityArea.Y = tempMultiDayActivityAreaTop;
                        this.multiDayActivityArea.Height = tempMultiDayActivityAreaHeight;
                    }
				}
				return this.multiDayActivityArea;
			}
		}
		#endregion MultiDayActivityArea

		#region CurrentActivityRegion

		/// <summary>
		/// Specifices whether the more activity indicator will be shown for this day.
		/// </summary>
		public bool MoreActivityIndicatorVisible
		{
			get
			{
				return this.moreActivityIndicatorVisible;
			}
			set
			{
				this.moreActivityIndicatorVisible = value;
			}
		}

		#endregion CurrentActivityRegion

		#region Owner

		internal Owner Owner
		{
			get
			{
				OwnerUIElement owner = (OwnerUIElement)this.GetAncestor( typeof( OwnerUIElement ) );
				if ( null == owner )
					return null;
				return owner.Owner;
			}
		}

		#endregion Owner

		#region DecreaseMultiDayActivityAreaHeight

		/// <summary>
		/// The area shrinks from the top and is clamped: when amount is at least the current
		/// height, it collapses to zero height at its old bottom and never goes negative.
		/// </summary>
		internal void DecreaseMultiDayActivityAreaHeight( int amount )
		{
			Rectangle r = this.MultiDayActivityArea;
			if ( amount >= r.Height )
			{
				r.Y = r.Bottom;
				r.Height = 0;
			}
			else
			{
				r.Y += amount;
				r.Height -= amount;
			}
			this.multiDayActivityArea = r;
		}

		#endregion DecreaseMultiDayActivityAreaHeight

		#region GetRow

		private int GetRow()
		{
			WeekUIElement weekElement = (WeekUIElement)this.Parent;
			return weekElement.VisiblePosition;
		}

		#endregion GetRow

		#region BorderStyle

		/// <summary>
		/// Returns the border style for the MonthViewSingle day.
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				UltraMonthViewSingle mv = (UltraMonthViewSingle)this.Control;

				// Specify the today's date's border style to be RaisedSoft to force the border
				// drawer to use 0xCC for the bottom/right side color so the day appears raised.
				// Only do this for the Office2007 view style.
				// 
				if ( date == DateTime.Today 
					&& mv.ViewStyleResolved == ViewStyle.Office2007 )
					return UIElementBorderStyle.RaisedSoft;
				
				// Instead of using the BorderStyle property of UltraMonthViewSingle control, 
				// use the BorderStyleDayResolved property so we resolver appearance resolver
				// strings which could apply border color.
				
				return mv.BorderStyleDayResolved;
			}
		}

		#endregion BorderStyle

		#region BorderSides

		/// <summary>
		/// Returns the border sides for the day.
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				// With no border style, no sides are reported, so the merge rules in
				// GetBorderSides are not applied.
				if ( UIElementBorderStyle.None == this.BorderStyle )
					return (Border3DSide)0;
				else
					return this.GetBorderSides();
			}		
		}
		#endregion BorderSides

		#region ClipChildren

		/// <summary>
		/// Overridden. Returns false.
		/// </summary>
		protected override bool ClipChildren
		{
			get 
			{
				// Specify false for the ClipChildren property instead of true. This will improve
				// the performance when scrolling because the ClipChildren requires creation of a
				// new cliping region and clipping, which is expensive in GDI.
				//
				return false;
			}
		}
		#endregion ClipChildren

		#region DayNumberElement

		// The day number element is a child of the DayElement
		private DayNumberUIElement DayNumberElement
		{
			// Reading this property also refreshes Enabled from the calendar's enabled dates, as
			// InitDate does.
			get 
			{
				UltraMonthViewSingle mv = (UltraMonthViewSingle)this.Control;

				if (!mv.CalendarInfo.IsDateEnabled(this.Date))
				{
					this.Enabled = false;
				}
				else 
				{
					this.Enabled = true;
				}

				// A single day number element is kept and reused for the lifetime of this day
				// element.
				if ( this.dayNumberElement == null )
				{
					this.dayNumberElement = new DayNumberUIElement( this );
				}
				return this.dayNumberElement; 
			}
		}
		#endregion DayNumberElement

		#region PositionChildElements

		/// <summary>
		/// Overridden. Set the child element positions.
		/// </summary>
		protected override void PositionChildElements()
		{
			Rectangle rect			= this.Rect;
			Rectangle insideBorders = this.RectInsideBorders;

			// The current children are taken before the collection is cleared so the holiday,
			// appointment and selection elements can be pulled out and reused by
			// ExtractExistingElement.
			UIElementsCollection oldElements = this.ChildElements;

			if ( this.childElementsCollection != null )
				this.childElementsCollection = null;

			// Positon the day number element first
			this.DayNumberElement.InitText( this.GetDisplayString() );

			// add the day number element as a child
			base.ChildElements.Add(this.DayNumberElement);


			UltraMonthViewSingle monthViewSingle = this.Control as UltraMonthViewSingle;

			ViewStyle viewStyle = monthViewSingle.ViewStyleResolved;
			bool office2007 = viewStyle == ViewStyle.Office2007;

			int horizontalPadding = monthViewSingle.HorizontalActivityPadding;
			int verticalPadding = monthViewSingle.VerticalActivityPadding;

			// When in the office 2007 view style, only pad from the border not the border and
			// background
			// 
			int borderXOffset = viewStyle == ViewStyle.Office2007 ? 0 : monthViewSingle.GetDayNumberBorderPaddingConst();

			WeekUIElement weekElement = (WeekUIElement)this.Parent;

			bool moreActivityIndicatorVisible =
				!((UltraMonthViewSingle)this.Control).HideMoreActivityIndicator;

			bool displayHolidays = false;
			bool displayAppointments = false;
			bool displayNotes = false;

			if ( 0 != ( monthViewSingle.ActivityDisplayStyle & ActivityDisplayStyleEnum.Holidays ) )
				displayHolidays = true;

			if ( 0 != ( monthViewSingle.ActivityDisplayStyle & ActivityDisplayStyleEnum.Appointments ) )
				displayAppointments = true;

			if ( 0 != ( monthViewSingle.ActivityDisplayStyle & ActivityDisplayStyleEnum.Notes ) )
				displayNotes = true;

			// position the day number element
			int dayHeaderHeight = 
				monthViewSingle.GetDayHeaderHeight( date );

			Rectangle availableRectForDayNumberElement = office2007 ? rect : insideBorders;

			this.DayNumberElement.Rect = new Rectangle(
				availableRectForDayNumberElement.Left + borderXOffset, 
				availableRectForDayNumberElement.Top + borderXOffset, 
				availableRectForDayNumberElement.Width - 2 * borderXOffset, 
				dayHeaderHeight );


			// if the MultiDayActivityArea isn't marked as having activity,
			// then reset it because we are going to position multiday activity areas
			// below
			//
			if ( !this.HasMultiDayActivity )
				this.multiDayActivityArea = Rectangle.Empty;

			Day day = monthViewSingle.CalendarInfo.GetDay( Date, false );

			// When the control does not show activity for this date, all three kinds are switched
			// off but the day number is still laid out.
			if ( ! monthViewSingle.DisplayActivityInDay( Date ) )
			{
				displayHolidays = displayAppointments = displayNotes = false;
			}

			int lastRectHeight = 0;

			bool clickToAddAdded = false;

			// ----------------------------------------------------------------------
			if ( day != null && day.Holidays.Count > 0 )
			{
				// Special Days
				if ( displayHolidays )
				{
					Holiday currentHoliday = null;
					// Holidays are read from the calendar's full collection so they keep its
					// order; only visible single-day holidays whose start date equals this date
					// are placed.
					for ( int i = 0; i < monthViewSingle.CalendarInfo.Holidays.Count; i++ )
					{
						currentHoliday = monthViewSingle.CalendarInfo.Holidays[ i ];
						if ( currentHoliday.NumberOfDays <= 1 
							&& currentHoliday.Visible 
							&& monthViewSingle.RemoveTime( this.Date ) == monthViewSingle.RemoveTime( currentHoliday.StartDate ) )
						{
							SingleDayHolidayUIElement activityElement =  this.GetSingleDayHolidayUIElement( oldElements, currentHoliday );

							lastRectHeight = monthViewSingle.GetHolidayRectHeight( activityElement.Holiday );

							Rectangle nextActivityArea = this.GetNextSingleDayActivityArea( lastRectHeight + verticalPadding );

							// If one item does not fit, layout of this day stops there. The
							// more-activity indicator goes on the week element, and later
							// holidays, appointments and notes are not placed.
							if ( nextActivityArea.Height < lastRectHeight )
							{
								if ( moreActivityIndicatorVisible )
									weekElement.AddMoreActivityUIElement( this );

								return;
							}

							// The slot asked for includes the vertical padding; the padding is
							// then cut from the bottom and from both sides of the item's rect.
							nextActivityArea.Inflate( horizontalPadding * -1, 0 );
							nextActivityArea.Height -= verticalPadding;

							activityElement.Rect = nextActivityArea;
							base.ChildElements.Add( activityElement );
							
							this.DecreaseMultiDayActivityAreaHeight( lastRectHeight + verticalPadding );
						}
					}
				}
			}


			// ----------------------------------------------------------------------
			Appointment appointment = null;
			if ( day != null && day.Appointments.Count > 0 ) 
			{
				// Single-day appointments
				if ( displayAppointments ) 
				{
					for ( int i = 0; i < day.Appointments.Count; i++ )
					{
						appointment = day.Appointments[ i ];
						if ( ! appointment.IsMultiDay 
							&& ( null == this.Owner || appointment.IsAssociatedWithOwner( this.Owner ) ) 
						   // Use the VisibleResolved property because an appointment could not be
						   // visible for other reasons aside from being filtered out.
						   //
						   && appointment.VisibleResolved )
						{
							SingleDayAppointmentUIElement activityElement =  this.GetSingleDayAppointmentUIElement( oldElements, appointment );
							
							Rectangle nextActivityArea = insideBorders;
							bool isClickToAdd = false;
												
							// The click-to-add appointment takes the fixed indicator rect and does
							// not use up any of the activity area.
							if ( appointment == monthViewSingle.clickToAddAppointment )
							{
								nextActivityArea = monthViewSingle.GetClickToAddIndicatorRect( insideBorders );
								clickToAddAdded = true;
							}
							else
							{
								lastRectHeight = monthViewSingle.GetAppointmentRectHeight( appointment );

								nextActivityArea = this.GetNextSingleDayActivityArea( lastRectHeight + verticalPadding );

								// if we don't have enough room for the activity element
								// then exit the loop so we stop displaying elements
								//
								if ( nextActivityArea.Height < lastRectHeight )
								{
									// Check to see if the ClickToAddAppointmentUIElement needs to be 
									// repositioned.
									//
									Appointment clickToAddApp = monthViewSingle.clickToAddAppointment;

									// When space runs out and this day holds the click-to-add
									// appointment, the element that did not fit is reused to show
									// it in the indicator rect. Layout then returns right after it
									// is placed.
									if ( null != clickToAddApp && day.Appointments.Contains( clickToAddApp ) ) 
									{
										appointment = clickToAddApp;

										activityElement.Initialize( appointment );

										nextActivityArea = monthViewSingle.GetClickToAddIndicatorRect( insideBorders );

										isClickToAdd = true;
									} 
									else
									{
										if ( moreActivityIndicatorVisible )
											weekElement.AddMoreActivityUIElement( this );

										return;
									}
								}

								if ( ! isClickToAdd )
								{
									nextActivityArea.Inflate( horizontalPadding * -1, 0 );
									nextActivityArea.Height -= verticalPadding;
								}
							}

							activityElement.Rect = nextActivityArea;

							base.ChildElements.Add( activityElement );

							// Keep the selection highlight indicator in the activity element class.
							// 
							if ( office2007 && ! appointment.LockedResolved && appointment.Selected && 
								// We should do this for AllDayEvent nor multi-day
								// 
								appointment.AllDayEvent )
							{
								AppointmentSelectedUIElement selectedUIElem = UIElement.ExtractExistingElement( oldElements, typeof( AppointmentSelectedUIElement ), true )
									as AppointmentSelectedUIElement;

								if ( null == selectedUIElem )
									selectedUIElem = new AppointmentSelectedUIElement( this, appointment );
								else
									selectedUIElem.Initialize( appointment );

								selectedUIElem.Rect = AppointmentSelectedUIElement.GetRect( activityElement, true );
								this.ChildElements.Add( selectedUIElem );

								// Add the selection highlight for the right side as well.
								// 
								AppointmentSelectedUIElement selectedUIElem2 = UIElement.ExtractExistingElement( oldElements, typeof( AppointmentSelectedUIElement ), true )
									as AppointmentSelectedUIElement;

								if ( null == selectedUIElem2 )
									selectedUIElem2 = new AppointmentSelectedUIElement( this, appointment );
								else
									selectedUIElem2.Initialize( appointment );

								selectedUIElem2.Rect = AppointmentSelectedUIElement.GetRect( activityElement, false );
								this.ChildElements.Add( selectedUIElem2 );
							}

							// The area is also reduced after the click-to-add appointment is
							// placed, using whatever lastRectHeight was left from the previous
							// item.
							this.DecreaseMultiDayActivityAreaHeight( lastRectHeight + verticalPadding );

							// Return if we re-positioned the ClickToAddAppointmentUIElement.
							//
							if ( isClickToAdd )
								return;
						} // if appointment is in my range
					} // for appointmentCount
				} // if display appointments
			} // if day.Activities.Count > 0

			// ----------------------------------------------------------------------
			Note note = null;
			if ( day != null && day.Notes.Count > 0 )
			{
				// Notes
				if ( displayNotes )
				{
					// Use the calendar info's Note collection instead as timed events appear sorted in it and we
					// have to maintain that order so we don't run into multi day overlap problem due to notes treating
					// it as being all day event.
					//
					// ----------------------------------------------------------------					
					for ( int i = 0; i < monthViewSingle.CalendarInfo.Notes.Count; i++ )
					{
						note = monthViewSingle.CalendarInfo.Notes[ i ];

						// When there is no Owner ancestor, notes from every owner are shown.
						if ( null != this.Owner && ! note.IsAssociatedWithOwner( this.Owner ) )
							continue;

						// Use the VisibleResolved property because a note could not be visible
						// for other reasons aside from being filtered out.
						//
						if ( note.VisibleResolved && monthViewSingle.RemoveTime( this.Date ) == monthViewSingle.RemoveTime( note.Date ) )
						{
							NoteUIElement activityElement = this.GetNoteUIElement( oldElements, note );
							if (activityElement == null)
								continue;

							lastRectHeight = monthViewSingle.GetNoteRectHeight( note );

							Rectangle nextActivityArea = this.GetNextSingleDayActivityArea( lastRectHeight + verticalPadding );

							if ( nextActivityArea.Height < lastRectHeight )
							{
								if ( moreActivityIndicatorVisible )
									weekElement.AddMoreActivityUIElement( this );

								// Remove the NoteUIElement from the week element if it already has been added for this note.
								//
								// ------------------------------------------------------------
								NoteUIElement noteElem = weekElement.GetDescendant(
									typeof( NoteUIElement ), note ) as NoteUIElement;

								if ( null != noteElem && weekElement.ChildElements.Contains( noteElem ) )
									weekElement.ChildElements.Remove( noteElem );
								// ------------------------------------------------------------

								return;
							}

							nextActivityArea.Inflate( horizontalPadding * -1, 0 );
							nextActivityArea.Height -= verticalPadding;
							
							// We have to position notes in edit mode differently. If the note inline
							// editors is visible then increase its size to accomodate it.
							// 
							if ( monthViewSingle.EditorInfoProvider.IsActivityInEditMode( note ) )
							{
								int width = Math.Max( nextActivityArea.Width, Note.EDIT_MODE_RECT_WIDTH );
								int height = Math.Max( nextActivityArea.Height, Note.EDIT_MODE_RECT_HEIGHT );
								nextActivityArea = new Rectangle( nextActivityArea.Left, nextActivityArea.Top, width, height );
								this.VerifyNoteUIElementRect( ref nextActivityArea );
							}
							// Notes sit in the week element (an edited note may reach past its day).
							activityElement.Rect = nextActivityArea;
							if ( !weekElement.ChildElements.Contains( activityElement ) )
								weekElement.ChildElements.Add( activityElement );

							this.DecreaseMultiDayActivityAreaHeight( lastRectHeight + verticalPadding );
						}
					}
				}
				// ----------------------------------------------------------------
			}

			if ( monthViewSingle != null )
			{
				// Once layout is done, the click-to-add element is removed when the indicator is
				// turned off, and attached to this day when it is on and was not placed by the
				// appointment loop.
				bool isClickToAdd = ClickToAddAppointmentUIElement.IsParent( this );

				// if the  click to add indicator isn't visible then remove it
				//
				if ( !monthViewSingle.ShowClickToAddIndicatorResolved )
				{
					if ( isClickToAdd ) 
					{
						UltraScheduleControlBase.RemoveClickToAddAppointmentUIElement( );
					}
				}
				else 
				{
					if ( !clickToAddAdded )
					{
						// if the day area rect goes all the
						// way to the bottom, then add the clicktoadd indicator to the
						// day area and not the day element.
						if ( isClickToAdd ) 
						{
							monthViewSingle.AddClickToAddAppointmentUIElement( this, false );
						}
					}
				}
			}
		}

		#endregion PositionChildElements

		#region InitAppearance

		// AppearanceExplorer
		//
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)Control;
			monthViewSingle.ResolveDayAppearance( this.Date, ref appearance, ref requestedProps, Owner );
		}

		#endregion InitAppearance

		#region GetDisplayString

		private string GetDisplayString()
		{
			UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;

			string displayString = string.Empty;
			string formatString = string.Empty;
			string monthFormatString = string.Empty;
			Rectangle insideBorders = this.RectInsideBorders;

			if ( !monthViewSingle.DisplayDayNumber( this.Date ) )
				return string.Empty;

			bool office2007View = monthViewSingle.ViewStyleResolved == ViewStyle.Office2007;

			if ( monthViewSingle.DayDisplayStyle == DayDisplayStyleEnum.Automatic ) 
			{
				// In Automatic style the format is built from the culture's long date pattern with
				// the weekday names removed and the day shown without a leading zero.
				formatString = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

				if ( office2007View )
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString("MMMM", "MMM", ref formatString);

				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "dddd", string.Empty, ref formatString );

				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "ddd", string.Empty, ref formatString );

				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "dd", "d", ref formatString );

				UltraScheduleControlBase.CleanFormatString( ref formatString );
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
				
				// The month name portion of the string is shown for the first day of the month
				// and for the first day in the calendar
				// 
				if ( this.date.Day == 1 || ( this.visiblePosition == 0 && this.GetRow() == 0 ) )
				{
					// A two-digit year is kept only on the 1st of a month: in January for
					// FirstInRow, or on any month for FirstDayOfMonth. Otherwise the year is
					// stripped.
					if ( this.date.Day == 1 && 
						( (YearDisplayStyleEnum.FirstInRow == monthViewSingle.YearDisplayStyle && this.date.Month == 1) || 
						YearDisplayStyleEnum.FirstDayOfMonth == monthViewSingle.YearDisplayStyle ) )
						UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "yyyy", "yy", ref formatString );
					else
					{
						// in this case strip off the year
						UltraScheduleControlBase.StripYearPortionFromFormatString( ref formatString );
						UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
					}

					monthFormatString = formatString;

					monthViewSingle.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref monthFormatString );
	
					displayString = this.Date.ToString( monthFormatString );

					// see if the string fits
					Size textSize = monthViewSingle.MeasureString( displayString, this );

					// The text must be narrower than the inner width minus 2 pixels. The full
					// month name is tried first, then the abbreviated one, then the day number
					// alone.
					if ( textSize.Width < insideBorders.Width - 2 )
						return displayString;

					// nope so use a shorter version of the month
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMMM", "MMM", ref formatString );
					monthFormatString = formatString;
					monthViewSingle.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref monthFormatString );
	
					displayString = this.Date.ToString( monthFormatString );

					// see if the string fits
					textSize = monthViewSingle.MeasureString( displayString, this );

					if ( textSize.Width < insideBorders.Width - 2 )
						return displayString;

					// still no, just show the day portion
					return monthViewSingle.GetDayPortionOfDisplayString( this.date.Day );
				}	
					
				return monthViewSingle.GetDayPortionOfDisplayString( this.date.Day );
			}
			else
				if ( monthViewSingle.DayDisplayStyle == DayDisplayStyleEnum.Full 
					|| monthViewSingle.DayDisplayStyle == DayDisplayStyleEnum.Medium		)
			{
				formatString = CultureInfo.CurrentCulture.DateTimeFormat.LongDatePattern;

				if ( this.date.Day == 1 && 
					( YearDisplayStyleEnum.FirstInRow == monthViewSingle.YearDisplayStyle && this.date.Month == 1 || 
					YearDisplayStyleEnum.FirstDayOfMonth == monthViewSingle.YearDisplayStyle ) )
				{
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "yyyy", "yy", ref formatString );
				}
				else 
				{
					// in this case strip off the year
					UltraScheduleControlBase.StripYearPortionFromFormatString( ref formatString );
					UltraScheduleControlBase.CleanFormatString( ref formatString );
					UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );
				}
				
				// Medium style shortens full month names to abbreviations; Full keeps them.
				if ( monthViewSingle.DayDisplayStyle == DayDisplayStyleEnum.Medium ) 
				{
					formatString = formatString.Replace( "MMMM", "MMM" );
					UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "MMMM", "MMM", ref formatString );
				}

				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "dddd", string.Empty, ref formatString );

				UltraScheduleControlBase.ReplaceIfNotInsideLiteralString( "ddd", string.Empty, ref formatString );

				// Strip off the slashes at the end if we have stripped off the day part 
				// portion of the date pattern.
				//
				UltraScheduleControlBase.StripLiteralsOffEndsOfDateFormatString( ref formatString );

				monthViewSingle.ApplyMonthOfYearDescriptionToFormatString( this.Date, ref formatString );
	
				displayString = this.Date.ToString( formatString );

				return displayString;
			}
			else
				if ( monthViewSingle.DayDisplayStyle == DayDisplayStyleEnum.Short )
					{
						return monthViewSingle.GetDayPortionOfDisplayString( this.date.Day );
					}

			return monthViewSingle.GetDayPortionOfDisplayString( this.date.Day );
		}

		#endregion GetDisplayString

		#region GetBorderSides

		private Border3DSide GetBorderSides()
		{
			// This is called on paint
			// we need to establish what edges shoudl be 
			// drawn based on the visible state of this day elemment    
			UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;
			ViewStyle viewStyle = monthViewSingle.ViewStyleResolved;
			bool office2007View = (viewStyle == ViewStyle.Office2007);

			WeekUIElement week = (WeekUIElement)Parent;

			Border3DSide borders = Border3DSide.All;

			// Weeks that cannot merge adjacent borders draw all four sides on every day.
			if( !week.CanMergeAdjacentBorders() )
				return borders;

			// in 2k and xp classic mode, the left border of the first day in the row
			// is shared. We must remove it
			//
			if ( !office2007View && this.visiblePosition == 0 )
				borders = borders & ~Border3DSide.Left;

			// If the currently displayed week is also the first visible week
			// then the top border is removed unless the day is a compressed Sunday
			if ( week.VisiblePosition == 0 )
			{
				if ( !IsCompressedSunday() )
					borders = borders & ~Border3DSide.Top;
			}


			// adjust the right border so it is only shown if this
			// is the last day in the row
			// Only remove the right border when the veiw style is 2k or classic.
			// For 2k7, leave the border if the date is today's date because we want to differentiate 
			// today.
			//
			if ( ! office2007View || ( ! IsLastInRow && this.Date.Date != DateTime.Today ) )
				borders = borders & ~Border3DSide.Right;

			if ( ! office2007View )
			{
				// if this isn't the last visible week of the month
				// then if the day is Saturday we need to show a bottom border
				if ( week.VisiblePosition != monthViewSingle.VisibleWeeks - 1 ||
					monthViewSingle.BorderStyle != UIElementBorderStyle.None ||
					this.IsCompressedSaturday() )
					borders = borders & ~Border3DSide.Bottom;
			}
			
			return borders;
		}

		#endregion GetBorderSides

		#region IsCompressedSaturday

		private bool IsCompressedSaturday()
		{
			UltraMonthViewSingle calendarControl = (UltraMonthViewSingle)this.Control;

			if ( calendarControl.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
			{
				if ( this.Date.DayOfWeek == DayOfWeek.Saturday)
					return true;
			}
			return false;
		}

		#endregion IsCompressedSaturday

		#region IsCompressedSunday

		private bool IsCompressedSunday()
		{
			UltraMonthViewSingle calendarControl = (UltraMonthViewSingle)this.Control;

			if ( calendarControl.InternalGetWeekendDisplayStyle() == WeekendDisplayStyleEnum.Compressed )
			{
				if (this.Date.DayOfWeek == DayOfWeek.Sunday)
					return true;
			}

			return false;
		}

		#endregion IsCompressedSunday

		#region IsFirstDayOfMultiDayAppointment

		private bool IsFirstDayOfMultiDayAppointment( Appointment appointment )
		{
			return false;
		}

		#endregion IsFirstDayOfMultiDayAppointment

		#region IsLastDayOfMultiDayAppointment

		private bool IsLastDayOfMultiDayAppointment( Appointment appointment )
		{
			return false;
		}

		#endregion IsLastDayOfMultiDayAppointment

		#region GetNextSingleDayActivityArea

		internal Rectangle GetNextSingleDayActivityArea( int height )
		{
			Rectangle r = this.MultiDayActivityArea;
			// Rectangle.Empty has height 0, so callers that compare the returned height with the
			// item height treat this as running out of room.
			if ( r.Height < height )
				return Rectangle.Empty;

			UltraMonthViewSingle monthViewSingle = (UltraMonthViewSingle)this.Control;

			// if we don't have any multiday activity, then
			// just return the day area
			//
			if ( !this.HasMultiDayActivity )
			{
				r.Height = height;
				return r;
			}

			WeekUIElement weekElem = this.Parent as WeekUIElement;
			UIElementsCollection old = this.ChildElements;

			// The week's children are copied into a separate list so that the note elements found
			// in the month area can be added without changing the week's own collection.
			ArrayList weekChildElemsCol = new ArrayList( weekElem.ChildElements.Count );
			weekChildElemsCol.AddRange( weekElem.ChildElements );

			// Instead of fetching notes from the activities collection fetch them from the day's notes
			// collection.
			//
			NotesSubsetCollection notes = this.Day.Notes;
			if (notes != null && notes.Count > 0)
			{
				MonthAreaUIElement monthArea = (MonthAreaUIElement)this.GetAncestor(typeof(MonthAreaUIElement));
				if (monthArea != null)
				{
					for ( int i = 0; i < notes.Count; i++ )
					{
						Note note = notes[i];

						NoteUIElement noteElem = (NoteUIElement)monthArea.GetDescendant(
							typeof(NoteUIElement), note);

						if (noteElem != null)
							weekChildElemsCol.Add(noteElem);
					}
				}
			}

			Rectangle insideBorders = this.RectInsideBorders;

			// The array holds the day number rect first, a sentinel at the bottom edge of the day
			// last, and occupied rects from the week children in between; slots for entries that
			// are skipped stay Rectangle.Empty and are passed over by the scan below.
			Rectangle[] rs = new Rectangle[ weekChildElemsCol.Count + old.Count + 2 ];
			// First one is the day number element.
			rs[0] = this.DayNumberElement.Rect;
			// Last one is the next available position.
			Rectangle nextAvailableRect = insideBorders;
			nextAvailableRect.Y = insideBorders.Bottom;
			rs[rs.Length-1] = nextAvailableRect;

			// Middle ones are the occupied areas.
			for ( int i = 0; i < weekChildElemsCol.Count; i++ )
			{
				Rectangle rect = Rectangle.Empty;
				AppointmentUIElement appElem = weekChildElemsCol[i] as AppointmentUIElement;

				if ( null != appElem )
				{
					rect = appElem.Rect;
				}
				else
				{
					ActivityUIElement actElem = weekChildElemsCol[i] as ActivityUIElement;
					if ( null != actElem && ! actElem.Rect.IsEmpty )
						rect = actElem.Rect;
				}

				if ( ! rect.IsEmpty && insideBorders.IntersectsWith( rect ) )
					rs[i] = rect;
			}

			// Now run through the occupied areas list and see if there is enough
			// height to accommodate the activity. Two occupied areas can have an empty space
			// between them and it may not be enough height to put in the new activity.
			//
			int extraHeightNeeded = 0;
			Rectangle prev = rs[ 0 ];
			Rectangle cur = Rectangle.Empty;
			for ( int i = 1; i < rs.Length; i++ )
			{
				cur = rs[ i ];
				if ( cur.IsEmpty )
					continue;

				// Gap between the bottom of the previous occupied rect and the top of this one;
				// for example a previous bottom of 40 and a current top of 62 leaves 22 pixels,
				// enough for a height of 20.
				extraHeightNeeded = cur.Top - prev.Bottom;

				// If we need extra height then we found some empty space, check to see
				// if it is enough and there are no old elements that intersect it.
				//
				if ( extraHeightNeeded >= height )
				{
					// The candidate starts one VerticalActivityPadding below the previous rect and
					// spans the full inner width, so the caller's horizontal inflate still applies
					// afterwards.
					Rectangle nextActivityRect = new Rectangle( insideBorders.Left
						, prev.Bottom + monthViewSingle.VerticalActivityPadding
						, insideBorders.Width, height );


					// If next activity rect intersects any of the old elements, then
					// try again.
					//
					bool intersectsOldElems = false;
					// A gap only counts if it does not overlap any child already placed on this
					// day during the current layout pass.
					for ( int j = 0; j < old.Count; j++ )
					{
						UIElement elem = old[j];
						if ( nextActivityRect.IntersectsWith( elem.Rect ) )
						{
							intersectsOldElems = true;
							break;
						}
					}

					// If we found a space that's good then return it.
					//
					if ( ! intersectsOldElems )
						return nextActivityRect;
				}

				prev = cur;
			}

			// When no gap qualifies, the result falls back to the top of the remaining activity
			// area, trimmed to the requested height.
			r.Height = height;
			return r;
		}

		private bool HasMultiDayActivity
		{
			get
			{
				UltraMonthViewSingle monthViewSingle = this.Control as UltraMonthViewSingle;

				Day day = monthViewSingle.CalendarInfo.GetDay( this.Date, false );

				if ( null == day )
					return false;

				AppointmentsSubsetCollection appointments = day.Appointments;
				for ( int i = 0; i < appointments.Count; i++ )
				{
					Appointment appointment = appointments[i];
					if ( appointment.IsMultiDay )
						return true;
				}

				HolidaysSubsetCollection holidays = day.Holidays;
				for ( int i = 0; i < holidays.Count; i++ )
				{
					Holiday holiday = holidays[i];
					if ( holiday.NumberOfDays > 1 )
						return true;
				}

				return false;
			}
		}

		#endregion GetNextSingleDayActivityArea

		#region GetSingleDayAppointmentUIElement

		private SingleDayAppointmentUIElement GetSingleDayAppointmentUIElement( UIElementsCollection oldElements, Appointment appointment )
		{
			SingleDayAppointmentUIElement appElem = UIElement.ExtractExistingElement( oldElements, typeof( SingleDayAppointmentUIElement ), true, appointment ) as SingleDayAppointmentUIElement;
			if ( null != appElem )
				return appElem;

			return new SingleDayAppointmentUIElement( this, appointment );
		}

		#endregion GetSingleDayAppointmentUIElement

		#region GetSingleDayHolidayUIElement

		private SingleDayHolidayUIElement GetSingleDayHolidayUIElement( UIElementsCollection oldElements, Holiday holiday )
		{
			SingleDayHolidayUIElement holidayElem = UIElement.ExtractExistingElement( oldElements, typeof( SingleDayHolidayUIElement ), true, holiday ) as SingleDayHolidayUIElement;
			if ( null != holidayElem )
				return holidayElem;

			return new SingleDayHolidayUIElement( this, holiday );
		}

		#endregion GetSingleDayHolidayUIElement

		#region GetNoteUIElement
		
		private NoteUIElement GetNoteUIElement( UIElementsCollection oldElements, Note note )
		{
			// We don't use the old elements to create the notes. Existing note elements are
			// looked up in the month area.
			// 
			MonthAreaUIElement monthArea = (MonthAreaUIElement)this.GetAncestor(
				typeof(MonthAreaUIElement));

			NoteUIElement noteElem = (NoteUIElement)monthArea.GetDescendant(
					typeof(NoteUIElement), note);

			if ( null == noteElem )
			{
				return new NoteUIElement( this, note );
			}

			return noteElem;
		}
		
		#endregion // GetNoteUIElement

		#region AccessibilityInstance
			
		/// <summary>
		/// Indicates whether this element is accessible (i.e. it will be returned by the <see cref="UIElementsCollection.ElementFromPoint"/> or <see cref="UIElementsCollection.AccessibleElementFromPoint"/> methods.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get { return true; }
		}

		/// <summary>
		/// AccessibilityInstance property.
		/// </summary>
		public override AccessibleObject AccessibilityInstance
		{
			get
			{            
				// The accessible object is created once and cached. The control builds it when the
				// control is an UltraMonthViewSingle; otherwise a DayAccessibleObject is used.
				if (null == this.accessibleObject)
				{
					UltraMonthViewSingle mv = this.Control as UltraMonthViewSingle;
					if (null != mv)
						this.accessibleObject = mv.CreateAccessibilityInstance(this);
					else
						this.accessibleObject = new DayAccessibleObject(this).AccessibleObject;
				}

				return this.accessibleObject;
			}
		}


		AccessibleObject IAccessibleDayUIElement.AccessibilityInstance { get { return this.AccessibilityInstance; } }

		System.DateTime IAccessibleDayUIElement.Date { get { return this.Date; } }

		AccessibleObject IAccessibleDayUIElement.NavigateActivities(UIElement activityUIElement, AccessibleNavigation navdir)
		{
			return UltraMonthViewSingleBase.NavigateActivities(this, activityUIElement, navdir);
		}

		UIElement IAccessibleDayUIElement.DayUIElement { get { return this; } }

		Day IAccessibleDayUIElement.Day { get { return this.Day; } }

		ArrayList IAccessibleDayUIElement.GetAccessibleActivityUIElements()
		{
			return UltraMonthViewSingleBase.GetAccessibleActivityUIElements( this );
		}

		UIElement IAccessibleDayUIElement.MultiDayActivityContainingUIElement { get { return this.GetAncestor( typeof( WeekUIElement ) ) as WeekUIElement; } }

		UIElement IAccessibleDayUIElement.DayGroupingUIElement { get { return this.GetAncestor( typeof( MonthAreaUIElement) ) as MonthAreaUIElement; } }

		internal bool IsFirstInRow
		{
			get { return this.visiblePosition == 0; }
		}

		internal bool IsLastInRow
		{
			get 
			{ 
				UltraMonthViewSingle mv = this.Control as UltraMonthViewSingle;

				// The last position in a row is one less than the number of visible day headers.
				int lastPos = mv.GetNumberOfVisibleHeaders() - 1;

				return this.visiblePosition == lastPos;
			}
		}
		#endregion

		#region Mouse Hover/Leave

		/// <summary>
		/// Called when the mouse hovers over the element.
		/// </summary>
		protected override void OnMouseHover()
		{
			base.OnMouseHover();
			UltraMonthViewSingleBase monthView = this.Control as UltraMonthViewSingleBase;
			
			monthView.OnDayUIElementMouseHover(this, monthView.PointToClient(Control.MousePosition));
		}

		/// <summary>
		/// Returns true if this UIElement wants to be notified of mouse hover events
		/// </summary>
		protected override bool	WantsMouseHoverNotification
		{
			get
			{
				UltraMonthViewSingleBase monthView = this.Control as UltraMonthViewSingleBase;
				return monthView.ShowClickToAddIndicatorResolved;
			}
		}

		/// <summary>
		/// Called when the mouse leaves the element.
		/// </summary>
		protected override void OnMouseLeave()
		{
			base.OnMouseLeave();
			UltraMonthViewSingleBase monthView = this.Control as UltraMonthViewSingleBase;
			monthView.OnDayUIElementMouseLeave(this);
		}
		#endregion Mouse Hover/Leave
		
		#region DayAccessibleObject class

		/// <summary>
		/// AccessibleObject for a day UIElement in the <see cref="UltraMonthViewSingle"/> control.
		/// </summary>
		public class DayAccessibleObject : UltraMonthViewSingleBase.DayAccessibleObjectBase
		{
			#region Constructor

			/// <summary>
			/// Constructor.
			/// </summary>
			/// <param name="dayUIElement"></param>
			public DayAccessibleObject(DayUIElement dayUIElement )
				: base ( dayUIElement)
			{
			}

			#endregion Constructor

			#region Base Class Overrides

			#region Navigate

			/// <summary>
			/// Returns the object that is flagged by the specified <see cref="AccessibleNavigation"/> value.
			/// </summary>
			/// <param name="navdir">One of the <see cref="AccessibleNavigation"/> values.</param>
			/// <returns>An <see cref="AccessibleObject"/> flagged by the specified <see cref="AccessibleNavigation"/> value, or null if no object is flagged by the value.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				UltraMonthViewSingle mv = this.DayUIElement.DayUIElement.Control as UltraMonthViewSingle;
				if (null == mv) return null;

				int proposedRelativeIndex = 0;

				// If the first and last day are consolidated, we need to check for that situation
				bool isFirstAndLastVisibleDayOfWeekCombined = mv.WeekendDisplayStyleResolved == WeekendDisplayStyleEnum.Compressed
					&& mv.CalendarInfo.DaysOfWeek[DayOfWeek.Sunday].Visible
					&& mv.CalendarInfo.DaysOfWeek[DayOfWeek.Saturday].Visible;

				bool treatAsFirstVisibleDayOfWeek = this.DayUIElement.Date.DayOfWeek == DayOfWeek.Sunday;
				bool treatAsLastVisibleDayOfWeek = this.DayUIElement.Date.DayOfWeek == DayOfWeek.Saturday;

				// If the first/last day of the week are both combined and visible, they should be treat as consecutive elements
				// since they visually are combined in the UI, so handle that separately
                if (isFirstAndLastVisibleDayOfWeekCombined && (treatAsFirstVisibleDayOfWeek || treatAsLastVisibleDayOfWeek))
                {
                    // Since Saturday is the end of the week, it should behave as the last visible day of the week
                    // was just before (i.e. with a lower index) the first visible day of the week.
                    if (treatAsLastVisibleDayOfWeek)
                    {
                        switch (navdir)
                        {
                            case AccessibleNavigation.Down:
                            case AccessibleNavigation.Next:
                                proposedRelativeIndex = 1;
                                break;
                            case AccessibleNavigation.Previous:
                                proposedRelativeIndex = -1;
                                // From Saturday, Up moves back 6 days to the Sunday shown above in
                                // the same shared cell.
                                break;
                            case AccessibleNavigation.Up:
                                proposedRelativeIndex = -6;
                                break;
                        }
                    }
                    // Since Sunday is the beginning of the week, it should behave as the first visible day of the week
                    // was just after (i.e. with a higher index) the last visible day of the week.
                    else
                    {
                        switch (navdir)
                        {
                            case AccessibleNavigation.Down:
                                // From Sunday, Down moves forward 6 days, the value of
                                // DayOfWeek.Saturday, which lands on the next Saturday.
                                proposedRelativeIndex = (int)DayOfWeek.Saturday;
                                break;
                            case AccessibleNavigation.Next:
                                proposedRelativeIndex = 1;
                                break;
                            case AccessibleNavigation.Previous:
                            case AccessibleNavigation.Up:
                                proposedRelativeIndex = -1;
                                break;
                        }
                    }
                }
                else
                {
                    switch (navdir)
                    {
                        case AccessibleNavigation.Down:
                            proposedRelativeIndex = 7;
                            break;
                        case AccessibleNavigation.Next:
                            proposedRelativeIndex = 1;
                            break;
                        case AccessibleNavigation.Previous:
                            proposedRelativeIndex = -1;
                            break;
                        case AccessibleNavigation.Up:
                            proposedRelativeIndex = -7;
                            break;
                    }
                }

				// An offset of 0 means the direction is not handled above, such as Left or Right,
				// so it goes to the base class.
				if (proposedRelativeIndex != 0)
					return this.GetRelativeDayAccessibleObject(proposedRelativeIndex);

				return base.Navigate (navdir);
			}
			
			/// <summary>
			/// Returns the accessible object given its relative two-dimensional index
			/// </summary>
			/// <param name="offset">Offset from current element</param>
			/// <returns>An <see cref="AccessibleObject"/>, or null if no object is flagged by the value.</returns>
			private AccessibleObject GetRelativeDayAccessibleObject(int offset)
			{
				UltraMonthViewSingle mv = this.DayUIElement.DayUIElement.Control as UltraMonthViewSingle;

				if (null == mv) 
					return null;
				
				MonthAreaUIElement monthAreaElem = this.DayUIElement.DayUIElement.GetAncestor( typeof(MonthAreaUIElement) ) as MonthAreaUIElement;

				if ( null == monthAreaElem ) 
					return null;


				return mv.GetRelativeDayAccessibleObject(monthAreaElem, this.DayUIElement.Date, offset);
			}

			#endregion Navigate

			#endregion Base Class Overrides
		}


		#endregion DayAccessibleObject class
	}
}
