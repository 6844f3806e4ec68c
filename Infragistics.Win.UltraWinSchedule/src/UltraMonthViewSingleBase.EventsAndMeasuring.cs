#region Using directives

using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Shared;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinSchedule.WeekView;

using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Soap;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;

#endregion // Using directives
namespace Infragistics.Win.UltraWinSchedule
{
    #region UltraMonthViewSingleBase Class


	/// <summary>
	///An abstract base class for month view scheduling constructs of +/- 1 months.
	/// </summary>
	/// <remarks>
	/// <p class="body">This class provides implementation that is common to month view and week view scheduling constructs.</p>
	/// </remarks>
	public abstract partial class UltraMonthViewSingleBase : UltraScheduleControlBase, ISelectionManager, ISilentTextBoxOwner, IEmbeddableEditorOwner
	{
        #region Base Class Overrides

		#region ResolveAppearance

		internal void ResolveNoteAppearance( Note note, ref AppearanceData appData, ref AppearancePropFlags requestedProps )
		{
            UltraCalendarLook look = this.CalendarLook;
			ViewStyle viewStyle = this.ViewStyleResolved;
			bool office2007 = viewStyle == ViewStyle.Office2007;
			// A note being edited is never treated as selected, so the highlight colors do not
			// show behind the editor.
			bool isInEditMode = ((IEmbeddableEditorOwner)this).IsActivityInEditMode( note );
            bool isSelected = !isInEditMode && note.Selected;
            System.DateTime dateOfNote = note.Date;

            AppearanceData ad = new AppearanceData( );

            if ( office2007 )
            {
                Outlook2007ColorSchemeCollection schemes = look.Outlook2007ColorSchemes;
                Owner owner = note.Owner;
                // When a note has no owner, the default color scheme is used instead of an owner
                // scheme.
                Outlook2007ColorScheme colorScheme = null != owner ? owner.GetResolvedOutlook2007ColorScheme( schemes ) : schemes.DefaultScheme;

                bool dateSelected = IsDateSelected( dateOfNote );	

                Color backColor = colorScheme.DayBackColor;
                Color backColor2 = dateSelected ? colorScheme.SelectedDayBackColorMonthViewSingle : colorScheme.AlternateMonthDayBackColor;
                                    
                // While editing, the note uses the window color with no gradient, so the editor
                // sits on a plain background.
                ad.BackColor = isInEditMode ? SystemColors.Window : backColor;
                ad.BackColor2 = backColor2;
                ad.ForeColor = colorScheme.OwnerForeColor;
                // The border checks note.Selected, not isSelected. A selected note keeps its black
                // border even while it is in edit mode.
                ad.BorderColor = note.Selected ? Color.Black : Color.Transparent;
                ad.BackGradientStyle = isInEditMode ? GradientStyle.None : GradientStyle.VerticalBump;
            }
            else
            {
                // In the non Office 2007 styles, the highlight shows only when the note is
                // selected and not being edited. The border is visible only during editing.
                ad.BackColor = isSelected ? SystemColors.Highlight : Color.Transparent;
                ad.BorderColor = isInEditMode ? SystemColors.WindowText : Color.Transparent;
            }

            ad.TextHAlign = HAlign.Left;
			ad.TextVAlign = VAlign.Middle;

			// The defaults built in ad are passed to the look, which combines them with appData
			// for the requested properties.
			look.ResolveNoteAppearance( ScheduleControlRole, note, ref appData, 
				ref requestedProps, isSelected, ref ad );

			// Remove the font, image and text alignment props from the requested props.
			requestedProps = requestedProps & ~( AppearancePropFlags.FontData |
												 AppearancePropFlags.Image |
												 AppearancePropFlags.ImageHAlign |
												 AppearancePropFlags.ImageVAlign |
												 AppearancePropFlags.TextHAlign |
												 AppearancePropFlags.TextVAlign );
		}

		internal void ResolveHolidayAppearance( Holiday holiday, ref AppearanceData appData, 
			ref AppearancePropFlags requestedProps )
		{
            UltraCalendarLook look = this.CalendarLook;
			ViewStyle viewStyle = this.ViewStyleResolved;
			bool office2007 = viewStyle == ViewStyle.Office2007;
			bool multiday = holiday.NumberOfDays > 1;
            bool isSelected = holiday.Selected;

            AppearanceData adHoliday = new AppearanceData( );

            adHoliday.BorderAlpha = Alpha.Transparent;
			// A holiday spanning more than one day has its text centered across the span; a single
			// day holiday is left aligned.
			adHoliday.TextHAlign = multiday ? HAlign.Center : HAlign.Left;
			adHoliday.TextVAlign = VAlign.Middle;

			if ( viewStyle == ViewStyle.Office2003 )
			{
				// For office 2003.
				//
				if ( isSelected )
				{
					adHoliday.BackColor = SystemColors.Highlight;
					adHoliday.ForeColor = SystemColors.HighlightText;
				}
				else
				{
					adHoliday.BackColor = Color.White;
					adHoliday.ForeColor = Color.Black;
				}
			}
			else if ( office2007 )
			{
				// Holidays always take the default color scheme, because a holiday is not tied to
				// an owner here.
				Outlook2007ColorScheme colorScheme = this.CalendarLook.Outlook2007ColorSchemes.DefaultScheme;
				adHoliday.BorderColor = holiday.Selected ? Color.Black : colorScheme.HolidayBorderColor;
				adHoliday.BackColor = colorScheme.HolidayBackColor;
				adHoliday.BackColor2 = colorScheme.HolidayBackColor2;
				adHoliday.BackGradientStyle = GradientStyle.Vertical;
				adHoliday.FontData.Bold = DefaultableBoolean.True;
			}
			else
			{
				// For standard and office 2002.
				//
				adHoliday.BackColor = SystemColors.ControlLight;
				// In Standard and Office 2002, a selected multiday holiday switches to window
				// colors. A selected single day holiday keeps ControlLight.
				if ( multiday && holiday.Selected )
				{
					adHoliday.BackColor = SystemColors.Window;
					adHoliday.ForeColor = SystemColors.WindowText;
				}
			}

			look.ResolveHolidayAppearance( ScheduleControlRole, holiday, ref appData, 
				ref requestedProps, holiday.Selected, ref adHoliday );

			// Remove the font, image and text alignment props from the requested props.
			requestedProps = requestedProps & ~( AppearancePropFlags.FontData |
				AppearancePropFlags.Image |
				AppearancePropFlags.ImageHAlign |
				AppearancePropFlags.ImageVAlign |
				AppearancePropFlags.TextHAlign |
				AppearancePropFlags.TextVAlign );
		}
		#endregion // ResolveAppearance

		#region GetGenericDayOfWeekHeaderRect

		/// <summary>
		/// Returns an empty rectangle. This is used while resolving appearance to resolve appearance 
		/// for the entire day of week header area with vertical text alignment and font ajusted for 
		/// vertical text and will be used while measuring the desired area for the day of the week header area.
		/// </summary>
		protected internal virtual Rectangle GetGenericDayOfWeekHeaderRect( )
		{
			// The base implementation returns an empty rectangle; derived views override it to
			// supply a real header area.
			return Rectangle.Empty;
		}

		#endregion // GetGenericDayOfWeekHeaderRect

        #region GetRequiredDayOfWeekHeaderHeight

        /// <summary>
        /// Returns the required day of week header height.
        /// </summary>
        protected internal virtual int GetRequiredDayOfWeekHeaderHeight( )
        {
            // The base implementation requires no day of week header height; derived views
            // override it.
            return 0;
        }

        #endregion GetRequiredDayOfWeekHeaderHeight

        #region GetScrollbarWidth

        /// <summary>
        /// Returns 0 when the scrollbar is hidden, so layout reserves no width for it.
        /// </summary>
        internal int GetScrollbarWidth( )
        {
            if ( !this.ScrollbarVisible )
                return 0;

            // This uses the system metric, so the width follows the current display settings.
            return System.Windows.Forms.SystemInformation.VerticalScrollBarWidth;
        }

        #endregion // GetScrollbarWidth

        #region GetPreWeekAreaWidth

		/// <summary>
		/// This is used for partial month week rows when the have this property set to true
		/// which can occur when the first day of the week the <see cref="UltraMonthViewSingle.FirstDayOfWeek"/> 
		/// is set to a day other than Sunday.
		/// </summary>
        /// <returns>The width of the PreWeek area.</returns>
        protected internal virtual int GetPreWeekAreaWidth( )
        {
            // The base implementation reserves no pre-week area; derived views that use one
            // override this.
            return 0;
        }

        #endregion // GetPreWeekAreaWidth

        #region MeasureString

		internal Size MeasureString( string text, object requester )
		{
			// A caller that gives no orientation is measured as horizontal text.
			return this.MeasureString( text, requester, System.Windows.Forms.Orientation.Horizontal );
		}

        
		/// <summary>
		/// Internal private version to be used by UI elements. It resolves appearance for the specified requester
		/// which can be an instance of day, note, holiday, appointment, owner, header, OwnerHeader, DayOfWeek.
		/// DayOfWeek UI Element, DayOfWeekHeader. It then create the font from the resolved appearance
		/// and measures the string using that font resolving other header attributes.
		/// 
		/// If an invalid requester object is passed in it defaults to control's font.
		/// </summary>
		internal Size MeasureString( string text, object requester, System.Windows.Forms.Orientation textOrientation )
		{
			// An AppearanceData left empty has no font data, so requesters that match no branch
			// below are measured with the control Font.
			AppearanceData ad = new AppearanceData( ); AppearancePropFlags requestedProps = 0;
			requestedProps = AppearancePropFlags.FontData |
                AppearancePropFlags.Image |
                AppearancePropFlags.ImageHAlign |
                AppearancePropFlags.ImageVAlign |
                AppearancePropFlags.TextHAlign |
                AppearancePropFlags.TextVAlign;
			
			// A DateTime requester is unboxed and measured with the same day header appearance as
			// a DayUIElement for that date.
			if ( requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayUIElement || requester is System.DateTime )
			{
				Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayUIElement dayElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayUIElement;
				System.DateTime date = null != dayElem ? dayElem.Date : (System.DateTime)requester;
				this.ResolveDayHeaderAppearance( date, ref ad, ref requestedProps, null, false );
			}
			else if ( requester is Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement )
			{
				Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement weekViewDayElem = requester as Infragistics.Win.UltraWinSchedule.WeekView.DayUIElement;
				System.DateTime date = weekViewDayElem.Date;
				this.ResolveDayHeaderAppearance( date, ref ad, ref requestedProps, null, false );
			}
			else if ( requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.SingleDayAppointmentUIElement || requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.MultiDayAppointmentUIElement || requester is Appointment )
			{
				Appointment appt = null;

				if ( requester is Appointment )
					appt = requester as Appointment;
				else
				{
					Infragistics.Win.UltraWinSchedule.MonthViewSingle.SingleDayAppointmentUIElement singleDayApptElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.SingleDayAppointmentUIElement;
					Infragistics.Win.UltraWinSchedule.MonthViewSingle.MultiDayAppointmentUIElement multiDayApptElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.MultiDayAppointmentUIElement;
					appt = null != singleDayApptElem ? singleDayApptElem.Appointment : multiDayApptElem.Appointment;
				}

				this.ResolveAppointmentAppearance( appt, ref ad, ref requestedProps );
			}
			else if ( requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.NoteUIElement || requester is Note )
			{
				Note note = null;

				if ( requester is Note )
					note = requester as Note;
				else
				{
					Infragistics.Win.UltraWinSchedule.MonthViewSingle.NoteUIElement noteElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.NoteUIElement;
					note = noteElem.Note;
				}

				this.ResolveNoteAppearance( note, ref ad, ref requestedProps );
			}
			else if ( requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.SingleDayHolidayUIElement || requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.MultiDayHolidayUIElement || requester is Holiday )
			{
				Holiday holiday = null;

				if ( requester is Holiday )
					holiday = requester as Holiday;
				else
				{
					Infragistics.Win.UltraWinSchedule.MonthViewSingle.SingleDayHolidayUIElement singleDayHolidayElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.SingleDayHolidayUIElement;
					Infragistics.Win.UltraWinSchedule.MonthViewSingle.MultiDayHolidayUIElement multiDayHolidayElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.MultiDayHolidayUIElement;
					holiday = null != singleDayHolidayElem ? singleDayHolidayElem.Holiday : multiDayHolidayElem.Holiday;
				}

				this.ResolveHolidayAppearance( holiday, ref ad, ref requestedProps );
			}
			else if ( requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekHeaderUIElement || requester is DayOfWeek || requester is System.DayOfWeek )
			{
				// DayOfWeek here is the schedule's own reference type, which is why "as" can be
				// used. System.DayOfWeek is the framework enum, so it cannot be cast this way and
				// is mapped through CalendarInfo.DaysOfWeek below.
				DayOfWeek day = requester as DayOfWeek;
				Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekHeaderUIElement dayOfWeekHeaderUIElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.DayOfWeekHeaderUIElement;

				if ( null == day )
				{
					if ( null != dayOfWeekHeaderUIElem )
						day = dayOfWeekHeaderUIElem.DayOfWeek;
					else
					{
						// This is reached only when the requester is a boxed System.DayOfWeek,
						// because the other two matching types were handled above.
						System.DayOfWeek systemDayOfWeek = (System.DayOfWeek)requester;
						day = this.CalendarInfo.DaysOfWeek[ systemDayOfWeek ];
					}
				}

				this.ResolveDayOfWeekHeaderAppearance( ref day, ref ad, ref requestedProps, null );
			}
			else if ( requester is UltraMonthViewSingle )
			{
				#region Measure Control Text

                Graphics g = this.GetCachedGraphics();
                Size retVal = MeasureStringF( g,
                    text, this.Font ).ToSize();                    
                this.ReleaseCachedGraphics( g );

                // The control's own text is measured with the control Font and returns early. It
                // skips the appearance resolution and the Office 2007 and vertical branch below,
                // but it still adds the same one pixel of width.
                retVal.Width += 1;
                return retVal;

				#endregion // Measure Control Text
			}
			else if ( requester is Infragistics.Win.UltraWinSchedule.MonthViewSingle.OwnerHeaderUIElement || requester is string && (string)requester == "OwnerHeaderHeight" )
			{
				#region OwnerHeaderUIElement

				Infragistics.Win.UltraWinSchedule.MonthViewSingle.OwnerHeaderUIElement ownerHeaderElem = requester as Infragistics.Win.UltraWinSchedule.MonthViewSingle.OwnerHeaderUIElement;
				Owner owner = null != ownerHeaderElem ? ownerHeaderElem.Owner : null;
				this.ResolveOwnerHeaderAppearance( owner, ref ad, ref requestedProps );

				#endregion // OwnerHeaderUIElement
			}
			else if ( requester is Week || requester is string && (string)requester == "WeekHeaderSize" )
			{
				#region WeekHeaderSize

				// The string "WeekHeaderSize" resolves week header appearance for week number 0
				// when no Week is passed.
				Week week = requester as Week;
				int weekNumber = null != week ? week.WeekNumber : 0;

				// Only UltraMonthViewSingle resolves a week header appearance. For any other
				// derived control, the appearance stays empty and the control Font is used.
				if ( this is UltraMonthViewSingle )
				{
					UltraMonthViewSingle monthView = this as UltraMonthViewSingle;
					monthView.ResolveWeekHeaderAppearance( weekNumber, ref ad,
						ref requestedProps, null, false );
				}

				#endregion // WeekHeaderSize
			}

			// Create a font from the resolved appearance and use that font to
			// measure the string.
			// 			
			Font font = this.Font;
			Font rFont = null;
			if ( ad.HasFontData )
			{
				rFont = ad.CreateFont( font );
				if ( null != rFont )
					font = rFont;
			}

			// The cached graphics is released before the method returns. Any new early return
			// added between here and the release must release it too.
			Graphics graphics = this.GetCachedGraphics();

			StringFormat verticalFormat = System.Windows.Forms.Orientation.Vertical == textOrientation 
				? new StringFormat( StringFormatFlags.DirectionVertical ) : null;

            // Use MeasureStringF for horizontal text so that the measured size matches
            // the size used while drawing.
            // 
            Size size = Size.Empty;
            // Office 2007 and vertical text use the overload that takes a StringFormat. For Office
            // 2007 horizontal text that format is null; for vertical text it carries
            // DirectionVertical. Every other case uses MeasureStringF so the size matches what
            // drawing uses.
            if ( ViewStyleResolved == ViewStyle.Office2007 || textOrientation == System.Windows.Forms.Orientation.Vertical )
                size = MeasureString( graphics, text, font, verticalFormat );
            else
                size = MeasureStringF( graphics, text, font ).ToSize();

			this.ReleaseCachedGraphics( graphics );

			// Only a font created from the resolved appearance is disposed here. When no font data
			// was resolved, font still refers to this.Font, which the control owns and which must
			// not be disposed.
			if ( null != rFont )
				rFont.Dispose( );
			if ( null != verticalFormat )
				verticalFormat.Dispose( );
			
			// ToSize on the MeasureStringF result drops the fraction, so one pixel is added back
			// to keep the last glyph from being clipped. For example, a measured width of 41.7
			// becomes 41 and is returned as 42. The same pixel is added on every path that reaches
			// here.
			size.Width += 1;
			return size;                
		}
		#endregion // MeasureString

		#region AppointmentPadding

		internal int AppointmentPadding
		{
			get
			{
                UltraCalendarLook look = this.CalendarLook;
				ViewStyle viewStyle = this.ViewStyleResolved;

				// Standard uses the class padding constant, Office 2007 uses 1 pixel, and every
				// other style uses 2.
				switch ( viewStyle )
				{
					case ViewStyle.Standard:
						return UltraMonthViewSingleBase.appointmentPadding;
					case ViewStyle.Office2007:
						// Added 1 pixel padding for appointments and notes for Office 2007 style.
						// 
						return 1;
					default:
						return 2;
				}
			}
		}

		#endregion // AppointmentPadding

		#region NotePadding

		internal int NotePadding
		{
			get
			{
                UltraCalendarLook look = this.CalendarLook;
				ViewStyle viewStyle = this.ViewStyleResolved;

				// Note padding follows the same rule as appointment padding: the class constant
				// for Standard, 1 for Office 2007, 2 otherwise.
				switch ( viewStyle )
				{
					case ViewStyle.Standard:
						return UltraMonthViewSingleBase.notePadding;
					case ViewStyle.Office2007:
						// Added 1 pixel padding for appointments and notes for Office 2007 style.
						// 
						return 1;
					default:
						return 2;
				}
			}
		}

		#endregion // NotePadding

		#region HolidayPadding

		internal int HolidayPadding
		{
			get
			{
				ViewStyle viewStyle = this.ViewStyleResolved;

				// Holidays use the class constant only in Standard; every other style, Office 2007
				// included, uses 1.
				switch ( viewStyle )
				{
					case ViewStyle.Standard:
						return UltraMonthViewSingleBase.holidayPadding;
					default:
						return 1;
				}
			}
		}
		#endregion // HolidayPadding

		#region GetClockImageSizeConst
		internal int GetClockImageSizeConst( )
		{
			return clockImageSize;
		}

		#endregion

        #region DayNumberHeightPadding

		// Made it protected internal so it's accessible in the UIElement classes.
		//
		protected internal virtual int DayNumberHeightPadding
		{
			get
			{
				return UltraMonthViewSingleBase.dayNumberHeightPadding;
			}
		}

		#endregion // DayNumberHeightPadding

		#region GetDayNumberBorderPaddingConst
		internal int GetDayNumberBorderPaddingConst( )
		{
			return dayNumberBorderPadding;
		}

		#endregion

		#region HorizontalActivityPadding

		internal int HorizontalActivityPadding
		{
			get
			{
				bool viewStyle2007 = this.ViewStyleResolved == ViewStyle.Office2007;

				// Every style except Office 2007 shares the default padding.
				if ( !viewStyle2007 )
					return defaultPadding;
				else
				{
					// In Office 2007, we use a larger fixed horizontal padding.
					//
					return ScheduleDrawUtility.OFFICE2007_MONTHVIEWSINGLE_HORIZONTAL_ACTIVITY_SPACING;
				}
			}
		}

		#endregion // HorizontalActivityPadding

		#region VerticalActivityPadding

		internal int VerticalActivityPadding
		{
			get
			{
				// The vertical gap between activities is the same for every view style.
				return UltraMonthViewSingleBase.interActivityPadding;
			}
		}

		#endregion // VerticalActivityPadding



		#endregion // Base Class Overrides

		#region Events
		#region BeforeScroll

		/// <summary>
		/// Event that is raised before the UltraMonthViewSingle scrolls to the next/previous month.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingleBase_E_BeforeScroll")]
		public event BeforeScrollEventHandler BeforeScroll
		{
			add
			{
                this.dk += value;
			}
			remove
			{
                this.dk -= value;
			}
		}
		#endregion // BeforeScroll

        #region AfterScroll

        /// <summary>
        /// Event that is raised after the UltraMonthViewSingle has scrolled to the next/previous month.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_AfterScroll")]
        public event AfterScrollEventHandler AfterScroll
        {
            add
            {
                this.dl += value;
            }
            remove
            {
                this.dl -= value;
            }
        }
        #endregion // AfterScroll

        #region BeforeAppointmentEdit

        /// <summary>
        /// Event that is raised before an Appointment goes into edit mode.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_BeforeAppointmentEdit")]
        public event BeforeAppointmentEditEventHandler BeforeAppointmentEdit
        {
            add
            {
                this.dm += value;
            }
            remove
            {
                this.dm -= value;
            }
        }
        #endregion // BeforeAppointmentEdit

        #region AfterAppointmentEdit

        /// <summary>
        /// Event that is raised after an Appointment has gone into edit mode.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_AfterAppointmentEdit")]
        public event AfterAppointmentEditEventHandler AfterAppointmentEdit
        {
            add
            {
                this.dn += value;
            }
            remove
            {
                this.dn -= value;
            }
        }
        #endregion // AfterAppointmentEdit

        #region BeforeNoteEdit

        /// <summary>
        /// Event that is raised before a Note goes into edit mode.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_BeforeNoteEdit")]
        public event BeforeNoteEditEventHandler BeforeNoteEdit
        {
            add
            {
                this.dp += value;
            }
            remove
            {
                this.dp -= value;
            }
        }
        #endregion // BeforeNoteEdit

        #region AfterNoteEdit

        /// <summary>
        /// Event that is raised after a Note has gone into edit mode.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_AfterNoteEdit")]
        public event AfterNoteEditEventHandler AfterNoteEdit
        {
            add
            {
                this.dq += value;
            }
            remove
            {
                this.dq -= value;
            }
        }
        #endregion // AfterNoteEdit

        #region MoreActivityIndicatorClicked

        /// <summary>
        /// Event that is raised when the More Activity Indicator link button is clicked.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_MoreActivityIndicatorClicked")]
        public event MoreActivityIndicatorClickedEventHandler MoreActivityIndicatorClicked
        {
            add
            {
                this.ds += value;
            }
            remove
            {
                this.ds -= value;
            }
        }
        #endregion // MoreActivityIndicatorClicked

        #region BeforeActivitiesDeleted

        /// <summary>
        /// Event that is raised before selected activities are deleted via the Delete key.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_BeforeActivitiesDeleted")]
        public event BeforeActivitiesDeletedEventHandler BeforeActivitiesDeleted
        {
            add
            {
                this.du += value;
            }
            remove
            {
                this.du -= value;
            }
        }
        #endregion // BeforeActivitiesDeleted

        #region AfterActivitiesDeleted

        /// <summary>
        /// Event that is raised after selected activities are deleted via the Delete key.
        /// </summary>
        [LocalizedDescription("LD_UltraMonthViewSingleBase_E_AfterActivitiesDeleted")]
        public event AfterActivitiesDeletedEventHandler AfterActivitiesDeleted
        {
            add
            {
                this.dv += value;
            }
            remove
            {
                this.dv -= value;
            }
        }
        #endregion // AfterActivitiesDeleted

		#region BeforeActiveOwnerChanged

		/// <summary>
		/// Event that is raised before the active owner changes.
		/// </summary>
		[LocalizedDescription("LD_E_BeforeActiveOwnerChanged")]
		public event BeforeActiveOwnerChangedEventHandler BeforeActiveOwnerChanged
		{
			add
			{
                this.dw += value;
			}
			remove
			{
                this.dw -= value;
			}
		}
		#endregion // BeforeActiveOwnerChanged

		#region AfterActiveOwnerChanged

		/// <summary>
		/// Event that is raised after the active owner changes.
		/// </summary>
		[LocalizedDescription("LD_E_AfterActiveOwnerChanged")]
        public event AfterActiveOwnerChangedEventHandler AfterActiveOwnerChanged
		{
			add
			{
                this.dx += value;
			}
			remove
			{
                this.dx -= value;
			}
		}

		#endregion // AfterActiveOwnerChanged

		#region ActivitiesDragComplete

		/// <summary>
		/// Event that is raised after the drag completes.
		/// </summary>
		[LocalizedDescription("LD_UltraMonthViewSingleBase_E_ActivitiesDragComplete")]
        public event ActivitiesDragCompleteEventHandler ActivitiesDragComplete
		{
			add
			{
				this.dy += value;
			}
			remove
			{
				this.dy -= value;
			}
		}

		#endregion // ActivitiesDragComplete
		#endregion // Events

		#region Event Firers
        protected internal virtual void OnBeforeScroll(BeforeScrollEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
            if (null == this.dk)
                return;

            // When the EventManager refuses the event, no handler runs and e keeps the values the
            // caller gave it. A caller that checks e afterwards then sees its own defaults.
            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.BeforeScroll))
				return;
            
            // The event is marked in progress before handlers run. It is unmarked in finally so
            // that a throwing handler does not leave the event marked and block later firings.
            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.BeforeScroll);

			try 
            {			
                this.dk(this, e);
			}
            finally 
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.BeforeScroll);
			}
        }



        protected internal virtual void OnAfterScroll(AfterScrollEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
            if (null == this.dl)
                return;

            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.AfterScroll))
				return;
            
            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.AfterScroll);

			try 
            {			
                this.dl(this, e);
			}
            finally 
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.AfterScroll);
			}
        }

        /// <summary>
        /// Method which is called before an Appointment goes into edit mode.
        /// </summary>
        /// <param name="e"><see cref="BeforeAppointmentEditEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnBeforeAppointmentEdit(BeforeAppointmentEditEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers
            if (null == this.dm)
                return;

            // This uses the same guard as OnBeforeScroll: the event fires only when it has
            // subscribers and the EventManager allows it.
            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.BeforeAppointmentEdit))
                return;

            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.BeforeAppointmentEdit);

            try
            {
                this.dm(this, e);
            }
            finally
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.BeforeAppointmentEdit);
            }
        }

        /// <summary>
        /// Method which is called after an Appointment goes into edit mode.
        /// </summary>
        /// <param name="e"><see cref="AfterAppointmentEditEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnAfterAppointmentEdit(AfterAppointmentEditEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
            if (null == this.dn)
                return;

            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.AfterAppointmentEdit))
                return;

            // The in progress count is kept balanced by the finally block, even if a handler
            // throws.
            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.AfterAppointmentEdit);

            try
            {
                this.dn(this, e);
            }
            finally
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.AfterAppointmentEdit);
            }
        }

        /// <summary>
        /// Method which is called before a Note goes into edit mode.
        /// </summary>
        /// <param name="e"><see cref="BeforeNoteEditEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnBeforeNoteEdit(BeforeNoteEditEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers
            if (null == this.dp)
                return;

            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.BeforeNoteEdit))
                return;

            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.BeforeNoteEdit);

            try
            {
                this.dp(this, e);
            }
            finally
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.BeforeNoteEdit);
            }
        }

        /// <summary>
        /// Method which is called after a Note goes into edit mode.
        /// </summary>
        /// <param name="e"><see cref="AfterNoteEditEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnAfterNoteEdit(AfterNoteEditEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
            if (null == this.dq)
                return;

            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.AfterNoteEdit))
                return;

            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.AfterNoteEdit);

            try
            {
                this.dq(this, e);
            }
            finally
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.AfterNoteEdit);
            }
        }

        /// <summary>
        /// Method which is called when the more activity indicator link button is clicked.
        /// </summary>
        /// <param name="e"><see cref="MoreActivityIndicatorClickedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnMoreActivityIndicatorClicked(MoreActivityIndicatorClickedEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
            if (null == this.ds)
                return;

            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.MoreActivityIndicatorClicked))
                return;

            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.MoreActivityIndicatorClicked);

            try
            {
                this.ds(this, e);
            }
            finally
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.MoreActivityIndicatorClicked);
            }
        }

        /// <summary>
        /// Method which is called before selected activities are deleted via the Delete key.
        /// </summary>
        /// <param name="e"><see cref="BeforeActivitiesDeletedEventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnBeforeActivitiesDeleted(BeforeActivitiesDeletedEventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers
            if (null == this.du)
                return;

            // A handler can inspect e before the selected activities are removed by the Delete
            // key.
            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.BeforeActivitiesDeleted))
                return;

            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.BeforeActivitiesDeleted);

            try
            {
                this.du(this, e);
            }
            finally
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.BeforeActivitiesDeleted);
            }
        }

        /// <summary>
        /// Method which is called after selected activities are deleted via the Delete key.
        /// </summary>
        /// <param name="e"><see cref="System.EventArgs"/> instance containing the event data.</param>
        protected internal virtual void OnAfterActivitiesDeleted(System.EventArgs e)
        {
            // Check for null deletegate to avoid performance penalty for throwing an event with no subscribers
            if (null == this.dv)
                return;

            if (!this.EventManager.CanFireEvent(UltraMonthViewSingleEventIds.AfterActivitiesDeleted))
                return;

            this.EventManager.IncrementInProgress(UltraMonthViewSingleEventIds.AfterActivitiesDeleted);

            try
            {
                this.dv(this, e);
            }
            finally
            {
                this.EventManager.DecrementInProgress(UltraMonthViewSingleEventIds.AfterActivitiesDeleted);
            }
        }

		#region OnBeforeActiveOwnerChanged

		/// <summary>
		/// Allows for firing the BeforeActiveOwnerChanged event within the derived class.
		/// </summary>
		protected internal virtual void OnBeforeActiveOwnerChanged( BeforeActiveOwnerChangedEventArgs e )
		{
			// Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
			if ( null == this.dw )
				return;
            
			// The in progress mark is held only while the handlers run, and it is cleared in
			// finally.
			if ( !this.EventManager.CanFireEvent( UltraMonthViewSingleEventIds.BeforeActiveOwnerChanged ) )
				return;
            
			this.EventManager.IncrementInProgress( UltraMonthViewSingleEventIds.BeforeActiveOwnerChanged );

			try 
			{			
				this.dw( this, e );
			}
			finally 
			{
				this.EventManager.DecrementInProgress( UltraMonthViewSingleEventIds.BeforeActiveOwnerChanged );
			}
		}

		#endregion // OnBeforeActiveOwnerChanged

		#region OnAfterActiveOwnerChanged

		/// <summary>
		/// Allows for firing the AfterActiveOwnerChanged event within the derived class.
		/// </summary>
		protected internal virtual void OnAfterActiveOwnerChanged( AfterActiveOwnerChangedEventArgs e )
		{
			// Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
			if ( null == this.dx )
				return;
            
			if ( !this.EventManager.CanFireEvent( UltraMonthViewSingleEventIds.AfterActiveOwnerChanged ) )
				return;
            
			this.EventManager.IncrementInProgress( UltraMonthViewSingleEventIds.AfterActiveOwnerChanged );

			try 
			{			
				this.dx( this, e );
			}
			finally 
			{
				this.EventManager.DecrementInProgress( UltraMonthViewSingleEventIds.AfterActiveOwnerChanged );
			}
		}

		#endregion // OnAfterActiveOwnerChanged

		#region OnActivitiesDragComplete

		/// <summary>
		/// Allows for firing the ActivitiesDragComplete event within the derived class.
		/// </summary>
		protected internal virtual void OnActivitiesDragComplete( ActivitiesDragCompleteEventArgs e )
		{
			// Check for null deletegate to avoid performance penalty for throwing an event with no subscribers		
			if ( null == this.dy )
				return;
            
			// The event is skipped entirely when it has no subscribers or the EventManager refuses
			// it.
			if ( !this.EventManager.CanFireEvent( UltraMonthViewSingleEventIds.ActivitiesDragComplete ) )
				return;
            
			this.EventManager.IncrementInProgress( UltraMonthViewSingleEventIds.ActivitiesDragComplete );

			try 
			{			
				this.dy( this, e );
			}
			finally 
			{
				this.EventManager.DecrementInProgress( UltraMonthViewSingleEventIds.ActivitiesDragComplete );
			}
		}

		#endregion // OnActivitiesDragComplete
		#endregion // Event Firers

		#region ModifyStartAndEndDatesForSelectionDrag

		protected void ModifyStartAndEndDatesForSelectionDrag( int numDays )
		{
			// numDays may be negative to move items earlier, and 0 leaves them in place. For
			// example, -3 moves an appointment starting on the 10th at 14:00 to the 7th at 14:00.
			System.TimeSpan timeSpan = new System.TimeSpan( numDays, 0, 0, 0, 0 );

			// The loop runs over a copy of the selected appointments, so it is not disturbed by
			// any change the offsets make to the selection collection.
			Appointment[] selectedAppts = new Appointment[this.CalendarInfo.SelectedAppointments.Count];
			this.CalendarInfo.SelectedAppointments.CopyTo( selectedAppts, 0 );

			for ( int i = 0; i < selectedAppts.Length; i++ )
			{
				Appointment appt = selectedAppts[i];
				// Locked appointments keep their times, even when they are selected.
				if ( ! appt.LockedResolved )
					appt.OffsetStartTime( timeSpan );
			}

			// Also offset the notes.
			//
			NoteEnumerator notes = this.CalendarInfo.Notes.GetEnumerator( );
			while ( notes.MoveNext( ) )
			{
				Note note = notes.Current;
				if ( note.Selected && ! note.LockedResolved )
					note.OffsetDate( timeSpan );
			}
		}
		#endregion // ModifyStartAndEndDatesForSelectionDrag

		#region ClearAllSelectedActivityCollections
		
		/// <summary>
		/// Only appointment, holiday and note selections are cleared here; selected days are left
		/// as they are.
		/// </summary>
		protected void ClearAllSelectedActivityCollections( )
		{
			if ( this.CalendarInfo.SelectedAppointments.Count > 0 )
				this.CalendarInfo.SelectedAppointments.Clear( );

			if ( this.CalendarInfo.SelectedHolidays.Count > 0 )
				this.CalendarInfo.SelectedHolidays.Clear( );

			if ( this.CalendarInfo.SelectedNotes.Count > 0 )
				this.CalendarInfo.SelectedNotes.Clear( );
		}
		#endregion ClearAllSelectedActivityCollections

		#region UpdateActualSelection
		
		protected void UpdateActualSelection( Infragistics.Shared.ISelectableItem item )
		{
			// Only day selection is synchronized. For any other item type, this method does
			// nothing.
			if ( item is Day )
			{
				// Remove from the selection anything which isn't in the internalSelection list.
				// Iterate through each DateRange 
				// And then iterate through that DateRange's Days
				foreach(DateRange dr in this.SelectedDateRanges)
				{
					if ( dr.Days != null )
					{
						foreach(Day day in dr.Days)
						{
							if ( !this.DoesDayExistInInternalSelection(day))
								this.SelectedDateRanges.Remove(day);
						}
					}
				}

				// And then add anything in the internalSelection list which doesn't already
				// exist in the selection.
				//
				Day lastSelectedDay = null;
				for ( int i = 0; i < this.internalSelection.Count; i++ )
				{
					if (this.internalSelection[i] is Day)
						lastSelectedDay = (Day) this.internalSelection[i];
		
					if (!this.SelectedDateRanges.Exists(lastSelectedDay.Date))
						this.SelectedDateRanges.Add(lastSelectedDay);
				}
			}
		}
		#endregion UpdateActualSelection

		#region DoesDayExistInInternalSelection
		
		protected bool DoesDayExistInInternalSelection( Day day )
		{
			// Start iterating thru the internal selection,
			// Iterate throuh the days and when you find what you're
			// looking for return true.
			Day lastDay = null;
			for ( int i = 0; i < this.internalSelection.Count; i++ )
			{
				if (this.internalSelection[i] is Day)
					lastDay = (Day) this.internalSelection[i];

				// Time is removed before comparing, so two entries for the same calendar day at
				// different times count as a match.
				if (RemoveTime(lastDay.Date) == RemoveTime(day.Date))
					return true;
			}

			return false;
		}
		#endregion DoesDayExistInInternalSelection

		#region AppointmentMonthSelectionHelpers
		
		protected bool IsSameSelectableTypeAsPivotItem( Infragistics.Shared.ISelectableItem item )
		{
			// A week pivot accepts days and weeks, so a range can mix the two.
			if (this.pivotItem is Week)
			{
				if ( item is Day || item is Week)
					return true;
				else
					return false;
			}

			// A day pivot accepts only days. Any other pivot, including a null one, accepts every
			// item that is not a Day, including weeks.
			if (this.pivotItem is Day)
			{
				if (item is Day)
					return true;
			}
			else 
			{
				if ( !(item is Day) )
					return true;
			}

			return false;
		}
		#endregion AppointmentMonthSelectionHelpers		

		#region SelectAppointmentsInRange
		protected void SelectAppointmentsInRange( Appointment endAppointment )
		{
			// Calling without the unselect flag always adds to the selection.
			this.SelectAppointmentsInRange( endAppointment, false );
		}

		protected void SelectAppointmentsInRange( Appointment endAppointment, bool unselect )
		{
			// Range selection needs an appointment as the anchor. With any other pivot, nothing
			// changes.
			if ( ! (this.pivotItem is Appointment) )
				return;

			Appointment startAppointment = this.pivotItem as Appointment;

			System.DateTime startDateTime = startAppointment.StartDateTime;
			System.DateTime endDateTime = endAppointment.StartDateTime;

			// Swap the start and end date times.
			//
			if ( startDateTime > endDateTime )
			{
				System.DateTime tempDT = startDateTime;
				startDateTime = endDateTime;
				endDateTime = tempDT;
			}

			// Start at the beginning of the start date time and end at the
			// end of the endDateTime.
			//
			startDateTime = UltraCalendarInfo.ForceEarliestTimeOfDay( startDateTime );
			endDateTime = UltraCalendarInfo.ForceLatestTimeOfDay( endDateTime );

			// Resolve the active owner this way because we might not be in edit mode.
			//
			Owner activeOwner = this.IsAppointmentGroupingInEffect ? this.activeOwner : null;

			// Get all the appointments within the time range from startDateTime to 
			// endDateTime. Pass in the active owner so it only selects the appts
			// belonging to the active owner.
			//
			Infragistics.Win.UltraWinSchedule.AppointmentsSubsetCollection apptsInRange = 
				this.CalendarInfo.GetAppointmentsInRange( startDateTime, endDateTime, activeOwner );

			// The Contains checks keep Add from adding an appointment twice and keep Remove from
			// being called for an appointment that is not selected.
			for ( int i = 0; i < apptsInRange.Count; i++ )
			{
				Appointment appt = apptsInRange[i];

				if ( unselect )
				{
					// If the unselect is true, then the appts are to be unselected. This is used
					// while holding the meta key down and toggling the date range selection.
					// Basically it's the same as clicking on a selected element while holding
					// the meta key down which will unselect the clicked element.
					//
					// If the appointment is in the selection unselect it.
					//
					if ( this.CalendarInfo.SelectedAppointments.Contains(appt) )
						this.CalendarInfo.SelectedAppointments.Remove(appt);
				}
				else
				{
					// If the appointment is not in the selection, select it.
					//
					if ( ! this.CalendarInfo.SelectedAppointments.Contains(appt) )
						this.CalendarInfo.SelectedAppointments.Add(appt);
				}
			}
		}

		#endregion // SelectAppointmentsInRange		

		#region SelectHolidaysInRange
		protected void SelectHolidaysInRange( Holiday endHoliday )
		{
			// Calling without the unselect flag always adds holidays to the selection.
			this.SelectHolidaysInRange( endHoliday, false );
		}
		#endregion // SelectHolidaysInRange		
		
    }

    #endregion //UltraMonthViewSingleBase Class
}
