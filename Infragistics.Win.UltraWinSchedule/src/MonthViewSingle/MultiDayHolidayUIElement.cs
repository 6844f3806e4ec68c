using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Shared;
using Infragistics.Win.AppStyling;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
    /// <summary>
	/// A UIElement to represent a Holiday
	/// </summary>
    public class MultiDayHolidayUIElement : HolidayUIElement
    {
		internal DateTime startDate;
		private bool hasStartDate = false;
		private bool hasEndDate = false;
		/// <summary>
		/// Number of visible days covered. It sizes the accessibility array, so it must be set
		/// before the first request.
		/// </summary>
		internal int daysSpanned = 0;
		private AccessibleObject[] partialMultiDayHolidayAccessibleObjects = null;

		/// <summary>
		/// Initializes a new <see cref="MultiDayHolidayUIElement"/>
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="holiday"></param>
		/// <param name="hasStartDate"></param>
		/// <param name="hasEndDate"></param>
		public MultiDayHolidayUIElement( UIElement parent, Holiday holiday, bool hasStartDate, bool hasEndDate ) : base( parent, holiday )
		{
			this.Initialize( holiday, hasStartDate, hasEndDate );
		}

		/// <summary>
		/// Initializes a <see cref="MultiDayHolidayUIElement"/>
		/// </summary>
		/// <param name="holiday"></param>
		/// <param name="hasStartDate"></param>
		/// <param name="hasEndDate"></param>
		public void Initialize( Holiday holiday, bool hasStartDate, bool hasEndDate )
		{
			// The single-argument Initialize sets the context first; the flags are then stored for
			// this holiday.
			this.Initialize( holiday );
			this.hasStartDate = hasStartDate;
			this.hasEndDate = hasEndDate;
		}

		/// <summary>
		/// Returns or sets a value indicating whether the appointment starts inside the displayed calendar.
		/// </summary>
		public bool HasStartDate
		{
			get
			{ 
				return this.hasStartDate;				
			}
			set
			{
				this.hasStartDate = value;
			}
		
		}
			
		/// <summary>
		/// Returns or sets a value indicating whether the appointment ends inside the displayed calendar.
		/// </summary>
		public bool HasEndDate
		{
			get
			{
				return this.hasEndDate;
			}
			set
			{
				this.hasEndDate = value;
			}
		}

		/// <summary>
		/// Returns the border sides that should be drawn for this element.
		/// </summary>
		public override System.Windows.Forms.Border3DSide BorderSides
		{
			get
			{
				Border3DSide sides = (Border3DSide)0; //None
            
				sides = Border3DSide.All; //3D Borders

				// A holiday that continues before or after this element loses that side's border,
				// which also squares those corners.
				if ( !this.HasStartDate )
					sides &= ~Border3DSide.Left;
				
				if ( !this.HasEndDate )
					sides &= ~Border3DSide.Right;
				
				return sides;
			}
		}

		/// <summary>
		/// Sets the positions of all the child elements.
		/// </summary>
		protected override void PositionChildElements(  )
		{
			UIElementsCollection oldElements = this.childElementsCollection;
      
			// The children are always rebuilt. Unlike appointments, no old elements are reused.
			if ( oldElements != null )
				this.childElementsCollection = null;

            this.AddChildUIElements();
		}

		private void AddChildUIElements( )
		{
			UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;

			// first resolve the appearance so we can determine if we need an image element and/or a
			// text element
			AppearanceData appearance = new AppearanceData();
			AppearancePropFlags flags = (AppearancePropFlags)0;
			
			flags = (AppearancePropFlags)137438953471L;
			// The appearance is resolved up front because the image and font settings decide which
			// children are created.
			ctl.ResolveHolidayAppearance( this.Holiday, ref appearance, ref flags );

			ImageUIElement imageElement = null;
			// determine if the image appearance was changed or if we should use the standard image
			if ( appearance.HasPropertyBeenSet( AppearancePropFlags.Image ) )
			{
				Image image = (Image)appearance.Image;

				// When an image was set to null, imageElement stays null and nothing is added or
				// aligned.
				if ( null != image )
				{
					imageElement = new ImageUIElement( this, image );
						
              
				this.ChildElements.Add( imageElement );

				ctl.AlignImageUIElement( imageElement, ctl.ConvertHAlignVAlignToContentAlignment( appearance.ImageHAlign, appearance.ImageVAlign ) );
				}
			}

			Font font = ctl.Font;

			Font customFont = null;

			// create a font if necessary
			if ( appearance.HasFontData )
			{
				// A custom font is created only when the appearance carries font data. It is
				// disposed at the end of this method.
				customFont = appearance.CreateFont( font );

				if ( null != customFont )
					font = customFont;
			}

			// create a text element
			TextUIElement subjectElement = new TextUIElement( this, UltraScheduleControlBase.GetFirstLineOfString( this.Holiday.Name ) );
    
			// A name too wide for the element minus twice HolidayPadding is left-aligned so its
			// start stays readable. The text element itself holds only the name's first line.
			if ( ctl.MeasureString( this.Holiday.Name, this.Holiday ).Width >= this.Rect.Width  - ctl.HolidayPadding * 2 )
				appearance.TextHAlign = HAlign.Left;

			// position them
			if ( null == imageElement )
				subjectElement.Rect = this.RectInsideBorders;
			else
			{
				Rectangle rect = this.RectInsideBorders;
				int left	= rect.Left;
				int top		= rect.Top;
				int width	= rect.Width;
				int height	= rect.Height;

				// The image takes space from the side it is aligned to. With centre alignment the
				// text keeps the full width.
				if ( appearance.ImageHAlign == HAlign.Left )
				{
					left	+= imageElement.Rect.Width;
					width	-= imageElement.Rect.Width;
				}
				else if ( appearance.ImageHAlign == HAlign.Right )				
					width	-= imageElement.Rect.Width;    

				subjectElement.Rect = new Rectangle( left, top, width, height );
			}

			this.ChildElements.Add( subjectElement );
			
			// The font is used only for layout here and is disposed once the children are in
			// place.
			if ( null != customFont )
				customFont.Dispose();
		}

		internal void ResetPartialMultiDayHolidayAccessibleObjects()
		{
			this.partialMultiDayHolidayAccessibleObjects = null;
		}

		/// <summary>
		/// Same slot rule as for appointments: days since the start, minus the hidden weekdays in
		/// between. For example, Friday to Tuesday with the weekend hidden gives 4 − 2 = 2.
		/// </summary>
		internal AccessibleObject GetPartialMultiDayHolidayAccessibleObject( IAccessibleDayUIElement dayUIElement )
		{
			if ( null == this.partialMultiDayHolidayAccessibleObjects )
				this.partialMultiDayHolidayAccessibleObjects = new AccessibleObject[ this.daysSpanned ];

			System.DateTime holidayStartDate = UltraCalendarInfo.RemoveTime( this.startDate );
			System.DateTime dayDate = UltraCalendarInfo.RemoveTime( dayUIElement.Date );

			UltraMonthViewSingleBase ctl = this.Control as UltraMonthViewSingleBase;

			UltraCalendarInfo calendarInfo =  ctl.CalendarInfo;

			int dayOffset = dayDate.Subtract( holidayStartDate ).Days;

			int newArrayOffset = 0;
			for ( int i = 0; i < dayOffset; i++ )
			{
				DateTime date = this.startDate.AddDays( i );
				DayOfWeek day = calendarInfo.DaysOfWeek[ date.DayOfWeek ];

				if ( ! day.Visible )
					newArrayOffset++;
			}

			// A new object is built on every call and replaces the cached one for that day.
			if ( null != ctl )
				this.partialMultiDayHolidayAccessibleObjects[ dayOffset - newArrayOffset ] = ctl.CreateAccessibilityInstance( this, dayUIElement );
			else
				this.partialMultiDayHolidayAccessibleObjects[ dayOffset - newArrayOffset ] = new PartialMultiDayHolidayAccessibleObject( this, dayUIElement ).AccessibleObject;

			return this.partialMultiDayHolidayAccessibleObjects[ dayOffset - newArrayOffset ];
		}

        /// <summary>
        /// <see cref="UIElement.UIRole"/>
        /// </summary>
        public override UIRole UIRole
        {
            get
            {
                UltraScheduleControlBase ctrl = this.Control as UltraScheduleControlBase;

                UltraScheduleControlRoleBase roleBase = ctrl != null ? ctrl.ScheduleControlRole : null;

                ScheduleControlBaseApplicationStylingRole roleResolver = ScheduleControlBaseApplicationStylingRole.ScheduleHoliday;

                // The role base is null for non-schedule controls, and this call would then throw.
                return roleBase.GetRole(roleResolver);
            }
        }

		/// <summary>
		/// An interal accessibility helper class for use with multiday Holidays.
		/// </summary>
		public class PartialMultiDayHolidayAccessibleObject : AccessibleObjectWrapper
		{
			private MultiDayHolidayUIElement multiDayHolidayUIElement;
			private IAccessibleDayUIElement dayUIElement = null;

			/// <summary>
			/// Instantiates a new PartialMultiDayHolidayAccessibleObject.
			/// </summary>
			public PartialMultiDayHolidayAccessibleObject( MultiDayHolidayUIElement multiDayHolidayUIElement, IAccessibleDayUIElement dayUIElement )
			{
				if ( multiDayHolidayUIElement == null )
					throw new ArgumentNullException( "multiDayHolidayUIElement" );

				if ( dayUIElement == null )
					throw new ArgumentNullException( "dayUIElement" );

				this.multiDayHolidayUIElement = multiDayHolidayUIElement;
				this.dayUIElement = dayUIElement;
			}

			/// <summary>
			/// Gets the location of the object in screen coordinates. 
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					Control mainControl = this.multiDayHolidayUIElement.Control;
					if ( null == mainControl || !mainControl.IsHandleCreated )
						return Rectangle.Empty;

                    System.Drawing.Rectangle elementRect = this.multiDayHolidayUIElement.ClipRect;
					return mainControl.RectangleToScreen( elementRect );
				}
			}		
		
			/// <summary>
			/// Gets a child AccessibleObject by index.
			/// </summary>
			/// <param name="index">Child index.</param>
			/// <returns>A Child AccessibleObject.</returns>
			public override AccessibleObject GetChild(int index) 
			{
				return null;
			}
		
			/// <summary>
			/// Gets the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>The number of children.</returns>
			public override int GetChildCount() 
			{
				return 0;
			}
		
			/// <summary>
			/// Returns the marshalling control
			/// </summary>
			/// <returns></returns>
			protected override Control GetMarshallingControl()
			{
				return this.multiDayHolidayUIElement.Control;
			}
		
			/// <summary>
			/// Returns the currently selected child.
			/// </summary>
			/// <returns>The currently selected child.</returns>
			public override AccessibleObject GetSelected() 
			{
				if ( ( this.State & AccessibleStates.Selected ) != AccessibleStates.Selected )
					return null;

				return this.AccessibleObject;
			}
		
			/// <summary>
			/// Gets or sets the name of the Holiday accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					string name = base.Name;
				
					if ( null != name && name.Length > 0 )
						return name;

					System.Text.StringBuilder s = new System.Text.StringBuilder();

					s.Append( "Holiday: " );

					s.Append( this.multiDayHolidayUIElement.Holiday.Name );
					s.Append( Environment.NewLine );
					// Holidays have only dates, so the description shows no times.
					s.Append( "From " );

					s.Append( this.multiDayHolidayUIElement.Holiday.StartDate.ToLongDateString() );

					s.Append( " to " );

					s.Append( this.multiDayHolidayUIElement.Holiday.EndDate.ToLongDateString() );

					return s.ToString();
				} 
				set
				{
					base.Name = value;
				}
			}
		
			/// <summary>
			/// Navigate to another accessible object.
			/// </summary>
			/// <param name="navdir">One of Down, First, Last, Next, Previous, Right, Left, Up</param>
			/// <returns>A Child AccessibleObject.</returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir) 
			{
				AccessibleObject value = this.dayUIElement.NavigateActivities( this.multiDayHolidayUIElement, navdir );

				if ( null != value )
					return value;

				return base.Navigate( navdir );
			}
		
			/// <summary>
			/// Gets the parent accessible object.
			/// </summary>
			public override AccessibleObject Parent
			{
				get
				{
					// since the element is postioned relative to the day element
					// use it as the parent
					return this.dayUIElement.AccessibilityInstance;
				}    
			}
		
			/// <summary>
			/// Gets the role of this accessible object.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.Text;
				}    
			}

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					Holiday holiday = this.multiDayHolidayUIElement.Holiday;

					// get the control
					Control mainControl = this.multiDayHolidayUIElement.Control;
					
					AccessibleStates state = new AccessibleStates();
					
					UltraMonthViewSingleBase ctl = mainControl as UltraMonthViewSingleBase;

					if (null == ctl)
						return state;

					// Disabled takes priority over Invisible. Holidays can be selectable but are
					// never reported as focusable or focused.
					if ( !ctl.Enabled )
						state |= AccessibleStates.Unavailable;
					else if ( !ctl.Visible || !holiday.Visible )
						state |= AccessibleStates.Invisible;
					else
					{
						state |= AccessibleStates.Selectable;

						if ( holiday.Selected )
              				state |= AccessibleStates.Selected;
					}

					// The bounds are empty before the handle exists, so the holiday is then
					// reported as Offscreen.
					if ( this.Bounds.IsEmpty )
						state |= AccessibleStates.Offscreen;
    
					return state;
				}
			}
		}
	}
}
