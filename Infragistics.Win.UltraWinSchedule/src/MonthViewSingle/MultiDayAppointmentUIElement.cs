using System;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.AppStyling;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	/// <summary>
	/// A UIElement to kind of absrtacts the appearance storage object and the display
	/// of an appointment.
	/// </summary>
	public class MultiDayAppointmentUIElement: AppointmentUIElement
	{
		/// <summary>
		/// Date of the first day this entry covers; day offsets for the accessible objects are
		/// counted from its date part.
		/// </summary>
		internal DateTime startDate;
		private bool hasStartDate = false;
		private bool hasEndDate = false;
		/// <summary>
		/// Number of visible days this element covers; it sizes the accessible-object array, so it
		/// must already be set before the first accessibility request.
		/// </summary>
		internal int daysSpanned = 0;
		private AccessibleObject[] partialMultiDayAppointmentAccessibleObjects = null;

		/// <summary>
		/// The flags say whether the entry's real start and end fall inside this element; they
		/// decide which ends get a border and time text.
		/// </summary>
		public MultiDayAppointmentUIElement( UIElement parent, Appointment appointment, bool hasStartDate, bool hasEndDate ) : base( parent, appointment )
		{
			this.Initialize( appointment, hasStartDate, hasEndDate );
		}

		/// <summary>
		/// Initializes the <see cref="MultiDayAppointmentUIElement"/>
		/// </summary>
		/// <param name="appointment"></param>
		/// <param name="hasStartDate"></param>
		/// <param name="hasEndDate"></param>
		public void Initialize( Appointment appointment, bool hasStartDate, bool hasEndDate )
		{
			base.Initialize( appointment );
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
				// The None value is overwritten at once; the getter always starts from all four
				// sides.
				Border3DSide sides = (Border3DSide)0; //None
				sides = Border3DSide.All; //3D Borders

				// An entry that continues from before this element gets no left edge, so the
				// pieces of one appointment read as a single bar.
				if ( !this.HasStartDate )
					sides &= ~Border3DSide.Left;
				
				if ( !this.HasEndDate )
					sides &= ~Border3DSide.Right;
				
				return sides;
			}
		}

		/// <summary>
		/// Returns a boolean indicating whether child element clipping should be done.
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Sets the positions of all the child elements.
		/// </summary>
		protected override void PositionChildElements(  )
		{

			// save old collection in local variable for use later
			
			
			UIElementsCollection oldElements = this.childElementsCollection;
      
			if ( oldElements != null )
				this.childElementsCollection = null;

			UltraMonthViewSingleBase ctl = this.ScheduleControl;	

			// The Office 2007 style lays out its children on its own path and returns early; the
			// standard layout below is used only for other styles.
			if ( ctl.ViewStyleResolved == ViewStyle.Office2007 )
			{
				bool hideLeftBorder = false;
				bool hideRightBorder = false;

				if ( ctl is UltraMonthViewSingle )
				{
					Appointment appt = this.Appointment;
					
					// A side is hidden only when the element lacks that end and the appointment
					// really extends past the visible range. Controls other than
					// UltraMonthViewSingle keep both borders.
					hideLeftBorder  = ( ! this.HasStartDate ) && appt.StartDateTime < ((UltraMonthViewSingle)ctl).FirstVisibleDate;
					hideRightBorder = ( ! this.HasEndDate   ) && appt.EndDateTime   > ((UltraMonthViewSingle)ctl).LastVisibleDate;
				}

				this.PositionChildElementsOffice2007( oldElements, hideLeftBorder, hideRightBorder );
				return;
			}


			// For each of the elements, if we didn't find an old ui element then create
			// a new one of the proper type.
			//

			this.AddChildUIElements( oldElements );
        
		}

		/// <summary>
		/// Indicates whether the appointment spans days in the current calendar display. If true, the appointment
		/// may not necessarily be adjustable since the adjustment handles are at the far ends of the activity.
		/// </summary>
		public override bool Adjustable
		{
			get
			{
				UltraMonthViewSingleBase ctl = this.ScheduleControl;

				// if we returned a false then we're done
				if ( false == base.Adjustable )
					return false;

				// get the mouse position inside the control
				Point ptCursorPosition = Cursor.Position;
				ptCursorPosition = ctl.PointToClient( ptCursorPosition );

				// see if the cursor is over the left or right side of the activity
				if ( this.PointInLeftAdjustableArea( ptCursorPosition ) && !this.HasStartDate )
					return false;

				if ( this.PointInRightAdjustableArea( ptCursorPosition ) && !this.HasEndDate )
					return false;

				// otherwise, let the code above determine if we're adjustable
				return true;   
			}
		}

        private void AddChildUIElements( UIElementsCollection oldElements )
        {
			UltraMonthViewSingleBase ctl	= (UltraMonthViewSingleBase)this.Control;

			// The subject element is reused from the old children when one exists. Time elements
			// are always created anew.
			MultiDayAppointmentSubjectUIElement subjectElement = UIElement.ExtractExistingElement( (System.Collections.ArrayList)oldElements, typeof(MultiDayAppointmentSubjectUIElement), true ) as MultiDayAppointmentSubjectUIElement;

			if ( null == subjectElement )
				subjectElement = new MultiDayAppointmentSubjectUIElement( this );  
  
			MultiDayAppointmentTimeUIElement startTimeElement = null;
			MultiDayAppointmentTimeUIElement endTimeElement = null;

			// The start time is shown only for timed appointments that begin in this element, and
			// only when times are displayed at all.
			if ( !this.Appointment.AllDayEvent && this.HasStartDate && ctl.TimeDisplayStyle != TimeDisplayStyleEnum.None )
			{
				startTimeElement  = new MultiDayAppointmentTimeUIElement( this, true );
			}      
        
			// The end time also needs AppointmentEndTimeVisible, so it can be hidden while the
			// start time still shows.
			if ( ctl.TimeDisplayStyle != TimeDisplayStyleEnum.None &&
				ctl.AppointmentEndTimeVisible &&
				!this.Appointment.AllDayEvent &&
				this.HasEndDate )
			{
				endTimeElement = new MultiDayAppointmentTimeUIElement( this, false );
			}

			// position the subject and time elements
			System.Drawing.Rectangle rInside = this.RectInsideBorders;
			int sujbectElementLeft = rInside.Left;
			int endTimeElementRight = rInside.Right;
		
			if ( null != startTimeElement )
			{
				this.ChildElements.Add( startTimeElement );
				// The subject fills the space between the time elements. Their rectangles are read
				// straight after they are added, so the time elements must size themselves when
				// they are built.
				sujbectElementLeft = startTimeElement.Rect.Right;
			}

			if ( null != endTimeElement )
			{
				this.ChildElements.Add( endTimeElement );
				endTimeElementRight = endTimeElement.Rect.Left;
			}

			// The width is zero or less if the time elements overlap; the subject rectangle is not
			// clamped here.
			subjectElement.Rect = new Rectangle( sujbectElementLeft, rInside.Top, endTimeElementRight - sujbectElementLeft, rInside.Height );
			this.ChildElements.Add( subjectElement );
        }

		internal Rectangle GetEditControlRect()
		{
			UltraMonthViewSingleBase ctl = (UltraMonthViewSingleBase)this.Control;

			// The edit box is inset by 2 pixels at top and bottom. For example, a 20-pixel-high
			// element gives a 16-pixel editor starting at Top + 2. Horizontally it follows the
			// inner border rectangle.
			int top    = this.Rect.Top + 2;
			int height = this.Rect.Height - 4;

			Rectangle rc = this.RectInsideBorders;

			return new Rectangle( rc.Left, top, rc.Width, height );
		}

		internal void ResetPartialMultiDayAppointmentAccessibleObjects()
		{
			this.partialMultiDayAppointmentAccessibleObjects = null;
		}

		/// <summary>
		/// Builds the accessible object for the part of this entry shown in one day cell. The slot
		/// index counts only visible weekdays from startDate.
		/// </summary>
		internal AccessibleObject GetPartialMultiDayAppointmentAccessibleObject( IAccessibleDayUIElement dayUIElement )
		{
			// The array is created lazily with daysSpanned slots and is kept until
			// ResetPartialMultiDayAppointmentAccessibleObjects is called.
			if ( null == this.partialMultiDayAppointmentAccessibleObjects )
				this.partialMultiDayAppointmentAccessibleObjects = new AccessibleObject[ this.daysSpanned ];

			System.DateTime apptStartDate = UltraCalendarInfo.RemoveTime( this.startDate );
			System.DateTime dayDate = UltraCalendarInfo.RemoveTime( dayUIElement.Date );

			UltraMonthViewSingleBase ctl = this.Control as UltraMonthViewSingleBase;

			UltraCalendarInfo calendarInfo =  ctl.CalendarInfo;

			// Both dates have their time removed so that the difference is a whole number of
			// calendar days.
			int dayOffset = dayDate.Subtract( apptStartDate ).Days;

			int newArrayOffset = 0;
			// Hidden weekdays between the start and this day are counted and then subtracted. For
			// example, if the start is Friday, Saturday and Sunday are hidden, and the day is
			// Monday: dayOffset is 3, hidden is 2, so the slot is 1.
			for ( int i = 0; i < dayOffset; i++ )
			{
				DateTime date = this.startDate.AddDays( i );
				DayOfWeek day = calendarInfo.DaysOfWeek[ date.DayOfWeek ];

				if ( ! day.Visible )
					newArrayOffset++;
			}

			newArrayOffset = dayOffset - newArrayOffset;

			// An object is created on every call and overwrites the cached slot, so the cache only
			// holds the most recent object per day.
			if ( null != ctl )
				this.partialMultiDayAppointmentAccessibleObjects[ newArrayOffset ] = ctl.CreateAccessibilityInstance( this, dayUIElement );
			else
				this.partialMultiDayAppointmentAccessibleObjects[ newArrayOffset ] = new PartialMultiDayAppointmentAccessibleObject( this, dayUIElement ).AccessibleObject;

			return this.partialMultiDayAppointmentAccessibleObjects[ newArrayOffset ];
			}

		internal AccessibleObject EditorAccessibilityObject
		{
			get
			{
				UltraMonthViewSingle ctl = this.Control as UltraMonthViewSingle;
				if ( null == ctl )
					return null;

				if ( ! ctl.EditorInfoProvider.IsActivityInEditMode( this.Appointment ) )
					return null;

				EmbeddableEditorBase editor = ctl.EditorInfoProvider.GetEditor( this.Appointment );
				
				if ( null == editor )
					return null;

				// The editor's accessible object is created with this element's own accessibility
				// instance as its parent. It exists only while the appointment is in edit mode.
				return editor.CreateAccessibilityInstance( this.AccessibilityInstance, ctl.EmbeddableEditorOwner, this.Appointment );
			}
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

                // All-day events and timed appointments resolve different application-styling
                // roles.
                ScheduleControlBaseApplicationStylingRole roleResolver = this.Appointment.AllDayEvent ? ScheduleControlBaseApplicationStylingRole.ScheduleAllDayEvent : ScheduleControlBaseApplicationStylingRole.ScheduleEvent;

                // The role base is null when the control is not an UltraScheduleControlBase, and
                // this call would then throw.
                return roleBase.GetRole(roleResolver);
            }
        }

		/// <summary>
		/// An interal accessibility helper class for use with multiday appointments.
		/// </summary>
		public class PartialMultiDayAppointmentAccessibleObject : AccessibleObjectWrapper
		{
			private MultiDayAppointmentUIElement multiDayAppointmentUIElement;
			private IAccessibleDayUIElement dayUIElement = null;

			/// <summary>
			/// Instantiates a new PartialMultiDayAppointmentAccessibleObject.
			/// </summary>
			public PartialMultiDayAppointmentAccessibleObject( MultiDayAppointmentUIElement multiDayAppointmentUIElement, IAccessibleDayUIElement dayUIElement )
			{
				if ( multiDayAppointmentUIElement == null )
					throw new ArgumentNullException( "multiDayAppointmentUIElement" );

				if ( dayUIElement == null )
					throw new ArgumentNullException( "dayUIElement" );

				this.multiDayAppointmentUIElement = multiDayAppointmentUIElement;
				this.dayUIElement = dayUIElement;
			}

			/// <summary>
			/// Gets the location of the object in screen coordinates. 
			/// </summary>
			public override System.Drawing.Rectangle Bounds
			{
				get
				{
					// No screen rectangle can be computed before the control has a window handle,
					// so Empty is returned, which State then reports as Offscreen.
					Control mainControl = this.multiDayAppointmentUIElement.Control;
					if ( null == mainControl || !mainControl.IsHandleCreated )
						return Rectangle.Empty;

					// Using the rect of the element may include elements that aren't
					// visible in the current container, so use the clip rect instead
					System.Drawing.Rectangle elementRect = this.multiDayAppointmentUIElement.ClipRect;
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
				// The only possible child is the in-place editor, at index 0, and it exists only
				// during edit mode.
				if ( index == 0 )
					return this.multiDayAppointmentUIElement.EditorAccessibilityObject;

				return null;
			}
		
			/// <summary>
			/// Gets the number of children belonging to an accessible object.
			/// </summary>
			/// <returns>The number of children.</returns>
			public override int GetChildCount() 
			{
				if ( null != this.multiDayAppointmentUIElement.EditorAccessibilityObject )
					return 1;

				return 0;
			}
		
			/// <summary>
			/// Returns the marshalling control
			/// </summary>
			/// <returns></returns>
			protected override Control GetMarshallingControl()
			{
				return this.multiDayAppointmentUIElement.Control;
			}
		
			/// <summary>
			/// Returns the currently selected child.
			/// </summary>
			/// <returns>The currently selected child.</returns>
			public override AccessibleObject GetSelected() 
			{
				// if this currently reflects the selected state return it, otherwise return null...
				if ( ( this.State & AccessibleStates.Selected ) != AccessibleStates.Selected )
					return null;

				return this.AccessibleObject;
			}
		
			/// <summary>
			/// Gets or sets the name of the appointment accessible object.
			/// </summary>
			public override string Name
			{
				get
				{
					// A name that has been set explicitly wins over the generated description.
					string name = base.Name;
				
					if ( null != name && name.Length > 0 )
						return name;

					System.Text.StringBuilder s = new System.Text.StringBuilder();

					s.Append( "Appointment: " );

					s.Append( this.multiDayAppointmentUIElement.Appointment.Subject );
					s.Append( Environment.NewLine );
					s.Append( "From " ); 
					s.Append( this.multiDayAppointmentUIElement.Appointment.StartDateTime.ToLongDateString() );
					s.Append( " " );  
					s.Append( this.multiDayAppointmentUIElement.Appointment.StartDateTime.ToLongTimeString() );
					s.Append( " to " );
					s.Append( this.multiDayAppointmentUIElement.Appointment.EndDateTime.ToLongDateString() );
					s.Append( " " );
					s.Append( this.multiDayAppointmentUIElement.Appointment.EndDateTime.ToLongTimeString() );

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
				// The day element gets the first chance to move between activities within its
				// cell. The base navigation is used only when it returns null.
				AccessibleObject value = this.dayUIElement.NavigateActivities( this.multiDayAppointmentUIElement, navdir );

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
			/// Modifies the selection of the control.
			/// </summary>
			/// <param name="flags">One or more of the AccessibleSelection values.</param>
			public override void Select(AccessibleSelection flags) 	
			{
				Control mainControl = this.multiDayAppointmentUIElement.Control;

				ISelectionManager selectionManager = mainControl as ISelectionManager;

				if ( null == selectionManager )
					return;
			}

			/// <summary>
			/// Gets the state of this accessible object.
			/// </summary>
			public override AccessibleStates State
			{
				get
				{
					Appointment appt = this.multiDayAppointmentUIElement.Appointment;

					// get the control
					Control mainControl = this.multiDayAppointmentUIElement.Control;
					
					// The state starts empty; when the control is not a month view, no flags are
					// reported.
					AccessibleStates state = new AccessibleStates();
					
					UltraMonthViewSingleBase ctl = mainControl as UltraMonthViewSingleBase;

					if (null == ctl)
						return state;

					// Disabled takes priority over Invisible. Only an enabled, visible appointment
					// can gain Focusable, Selectable, Selected or Focused.
					if ( !ctl.Enabled )
						state |= AccessibleStates.Unavailable;
					else if ( !ctl.Visible || !appt.VisibleResolved )
						state |= AccessibleStates.Invisible;
					else
					{
						state |= AccessibleStates.Focusable;
						state |= AccessibleStates.Selectable;

						if ( appt.Selected )
              			    state |= AccessibleStates.Selected;

						IEmbeddableEditorOwner activityEditor = mainControl as IEmbeddableEditorOwner;
						// The appointment is reported as Focused while it is being edited in
						// place.
						if ( null != activityEditor && activityEditor.IsActivityInEditMode( this.multiDayAppointmentUIElement.Appointment ) )
							state |= AccessibleStates.Focused;
					}

					// Offscreen is added whichever branch ran above, because Bounds is empty when
					// there is no handle.
					if ( this.Bounds.IsEmpty )
						state |= AccessibleStates.Offscreen;
    
					return state;
				}
			}

			/// <summary>
			/// Gets or sets the value of the control.
			/// </summary>
			public override string Value
			{
				get
				{
					return this.multiDayAppointmentUIElement.Appointment.Subject;
				}
				set
				{
					// Setting the accessible value changes the appointment's subject itself.
					this.multiDayAppointmentUIElement.Appointment.Subject = value;
				}
			}
		}
    }
}
