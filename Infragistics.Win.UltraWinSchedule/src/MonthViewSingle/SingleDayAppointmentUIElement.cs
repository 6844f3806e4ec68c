#region Using directives

using System;
using System.Drawing;
using System.Globalization;
using System.Text;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.MonthViewSingle
{
	#region SingleDayAppointmentUIElement Class

	/// <summary>
	/// Defines a ui element that represents an appoitnment in the single day month view
	/// </summary>
	public class SingleDayAppointmentUIElement : AppointmentUIElement
	{
		#region Private member variables

		// store a reference to the accessible element
		private System.Windows.Forms.AccessibleObject			accessibleObject = null;

		#endregion Private member variables

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="SingleDayAppointmentUIElement"/> instance with specified parent.
		/// </summary>
		/// <param name="parent">The parent element.</param>
		public SingleDayAppointmentUIElement( UIElement parent ) : base( parent, null)
		{
			
		}

		/// <summary>
		/// Creates a new instance of an <see cref="SingleDayAppointmentUIElement"/>.
		/// </summary>
		/// <param name="parent"></param>
		/// <param name="appointment"></param>

		public SingleDayAppointmentUIElement(	UIElement	parent,
												Appointment	appointment	) : base( parent, appointment )
		{
			this.Initialize(appointment);
		}

		/// <summary>
		/// Initialize
		/// </summary>
		/// <param name="appointment"></param>
		public override void Initialize(Appointment	appointment)
		{
			base.Initialize(appointment);
		}

		#endregion Constructor

		#region Methods

		#region ClipChildren
		/// <summary>
		/// Gets a value indicating whether child elements will be clipped to the element's Rect
		/// </summary>
		protected override bool ClipChildren
		{
			get
			{
				return true;
			}
		}
		#endregion // ClipChildren

		#region PositionChildElements
		
		/// <summary>
		/// Responsible for placing all the ChildElements
		/// </summary>
		protected override void PositionChildElements()
		{
			// Get the old elements list before we erase the list
			UIElementsCollection oldElements = this.ChildElements;

			// erase the previous child element collection
			if ( null != childElementsCollection )
			{
				// The collection is dropped rather than cleared, so the old subject element stays
				// in oldElements and can be reused.
				this.childElementsCollection = null;
			}

			UltraMonthViewSingleBase control = this.ScheduleControl;

			// If the view style is set to office 2007, we need to use the office 2007 layout
			if ( control.ViewStyleResolved == ViewStyle.Office2007 )
			{
				this.PositionChildElementsOffice2007( oldElements );
			}
			else
			{
				// add the child elements
				this.AddChildUIElements( oldElements );
			}
		}		
		#endregion // PositionChildElements

		#region AddChildUIElements
		
		/// <summary>
		/// Adds all the child elements for this ui element.
		/// </summary>
		/// <param name="oldElements">The UIElements collection that contains old elements.</param>
		private void AddChildUIElements( UIElementsCollection oldElements )
		{
			// Despite the name, this is the rect inside the borders.
			Rectangle padding = this.RectInsideBorders;

			if ( this.ShouldTimeRangeUIElementBeDrawn() )
			{
				// create the time range element
				SingleDayAppointmentTimeRangeUIElement timeRange = new SingleDayAppointmentTimeRangeUIElement( this );

				UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;

				string startTimeString = string.Empty,
					endTimeString = string.Empty;

				string timeDisplayString = this.GetTimeRangeDisplayString(false, out startTimeString, out endTimeString);

				// measure the entire time range so that we can resize ourselves accordingly
				int length = (int)Math.Ceiling( (double)control.MeasureString( timeDisplayString, this).Width);

				// if the element is not wider than twice the time range, size the
				// time range element to fit the start time only
				if ( padding.Width <= ( length * 2) )
				{
					int width;

					// When the area is no wider than twice the full time range, the time element
					// is narrowed to the start time. For example, a width of 100 and a range
					// length of 60 give 100 <= 120, so it is narrowed.
					width = (int)Math.Ceiling( (double)control.MeasureString( startTimeString, this).Width);

					Rectangle temp = timeRange.Rect;

					temp.Width = width;

					timeRange.Rect = temp;
				}

				// add the child element
				this.ChildElements.Add( timeRange );

				// get the activity scheduleActivity uielement
				SingleDayAppointmentSubjectUIElement subject = GetSingleDayAppointmentSubjectUIElement(oldElements);

				// The subject takes whatever width the time range leaves.
				subject.Rect = new Rectangle(
					padding.Left + timeRange.Rect.Width, 
					padding.Top, 
					padding.Width - timeRange.Rect.Width, 
					padding.Height );

				this.ChildElements.Add( subject );
			}
			else
			{
				// get the activity scheduleActivity uielement

				SingleDayAppointmentSubjectUIElement subject = GetSingleDayAppointmentSubjectUIElement(oldElements);

				subject.Rect = padding;

				this.ChildElements.Add( subject );
			}
		}

		#endregion // AddChildUIElements

		#region ShouldTimeRangeUIElementBeDrawn
		/// <summary>
		/// No time element for all-day appointments or TimeDisplayStyle None. Text needs more than
		/// twice the start-time width, and clocks need more than two clock widths plus 1.
		/// </summary>
		private bool ShouldTimeRangeUIElementBeDrawn()
		{
			// don't show the timerange element for all day activies
			if ( this.Appointment.AllDayEvent )
				return false;
						
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			if ( control.TimeDisplayStyle == TimeDisplayStyleEnum.None )
				return false;

			Rectangle padding = this.RectInsideBorders;

			if ( control.TimeDisplayStyle != TimeDisplayStyleEnum.Clock )
			{
				// get the start time string for this activity
				string startTimeString = control.GetTimeWithAMPMDesignator( this.Appointment.StartDateTime, true );

				int startTimeWidth = (int)Math.Ceiling( (double)control.MeasureString( (startTimeString), this ).Width );

				if ( padding.Width > (startTimeWidth * 2) )
					return true;
			}
			else
			{
				if ( padding.Width > (control.GetClockImageSizeConst() * 2) + 1 )
					return true;
			}

			return false;
		}
		#endregion // ShouldTimeRangeUIElementBeDrawn 

		#region GetSingleDayAppointmentSubjectUIElement
		/// <summary>
		/// An existing subject element from the previous pass is reused; a new one is created only
		/// when none is found.
		/// </summary>
		private SingleDayAppointmentSubjectUIElement GetSingleDayAppointmentSubjectUIElement ( UIElementsCollection oldElements )
		{
			// try extracting the activity title element
			SingleDayAppointmentSubjectUIElement subject = 
				UIElement.ExtractExistingElement( 
				oldElements, 
				typeof(SingleDayAppointmentSubjectUIElement), 
				true ) as SingleDayAppointmentSubjectUIElement;
			// create it if we were unable to find an existing subtitle element to extract
			if ( subject != null )
				return subject;

			subject = new SingleDayAppointmentSubjectUIElement( this );

			return subject;
		}
		#endregion //GetSingleDayAppointmentSubjectUIElement

		#region GetTimeRangeDisplayString
		
		internal string GetTimeRangeDisplayString(bool forceIncludeEndTime)
		{
			string ignored = string.Empty;

			string ignored2 = string.Empty;

			return this.GetTimeRangeDisplayString(forceIncludeEndTime, out ignored, out ignored2 );
		}

		/// <summary>
		/// Builds "start-end" in the control's time style. Clock and None return an empty string
		/// and leave both out values empty. With 12-hour style and an "AM"/"PM" culture, 9:30 to
		/// 14:00 gives "9:30am-2:00pm", since the result is lowercased and spaces are removed.
		/// 24-hour style gives "9:30-14:00".
		/// </summary>
		internal string GetTimeRangeDisplayString(bool forceIncludeEndTime, out string startTime, out string endTime)
		{
			startTime = endTime = string.Empty;

			UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;

			TimeDisplayStyleEnum timeDisplayStyle = control.TimeDisplayStyle;

			Appointment appointment = this.Appointment;
			
			DateTime startDateTime = appointment.StartDateTime, endDateTime = appointment.EndDateTime;


			// Time formats for 12 and 24 hour time formats
			string AMPMAppendStartTimeString = string.Empty,
				AMPMAppendEndTimeString = string.Empty,
				timeFormatString = string.Empty;
			switch ( timeDisplayStyle )
			{
				case TimeDisplayStyleEnum.Clock:
				case TimeDisplayStyleEnum.None:
					// this is not a valid value.
					return string.Empty;
				case TimeDisplayStyleEnum.Time12Hour:
					timeFormatString = "h:mm";
					AMPMAppendStartTimeString = System.Globalization.DateTimeFormatInfo.CurrentInfo.AMDesignator;
					AMPMAppendEndTimeString = System.Globalization.DateTimeFormatInfo.CurrentInfo.PMDesignator;
					break;
				case TimeDisplayStyleEnum.Time24Hour:
					timeFormatString = "H:mm";
					break;
				case TimeDisplayStyleEnum.UseSystemSetting:
					timeFormatString = AppointmentDialog.TimeFormatString;
					break;
			}

			// if we didn't get a valid format string return an empty string
			if ( timeFormatString.Length == 0 )
				return string.Empty;

			// assemble the duration string
			StringBuilder stringBuilder = new StringBuilder(32);

			stringBuilder.Append ( startDateTime.ToString( timeFormatString, CultureInfo.CurrentCulture ));
			// The AM designator is used before hour 12 and the PM designator from 12 on. With
			// 24-hour or system formats both are empty.
			stringBuilder.Append( startDateTime.Hour < 12 ? AMPMAppendStartTimeString : AMPMAppendEndTimeString);

			startTime = stringBuilder.ToString () ;
			// Cleanup time string
			startTime = startTime.ToLower();
            startTime = startTime.Replace(" ", string.Empty);

			// The builder is emptied so it can be reused for the end time and then the joined
			// result.
			stringBuilder.Remove(0, stringBuilder.Length);

			stringBuilder.Append(endDateTime.ToString( timeFormatString, CultureInfo.CurrentCulture ));
			stringBuilder.Append(endDateTime.Hour < 12 ? AMPMAppendStartTimeString : AMPMAppendEndTimeString);

			endTime = stringBuilder.ToString();
			// Cleanup time string
			endTime = endTime.ToLower();
			endTime = endTime.Replace(" ", string.Empty);

			stringBuilder.Remove(0, stringBuilder.Length);

			stringBuilder.Append( startTime );

			// The end time is added when the caller forces it or the control shows end times.
			bool forceEndTime = forceIncludeEndTime || control.AppointmentEndTimeVisible;

			// only show the end time if it is forced or the control shows end times
			if ( forceEndTime )
			{
				stringBuilder.Append ( "-");
				stringBuilder.Append ( endTime );
			}

			return stringBuilder.ToString();
		}
		#endregion // GetTimeRangeDisplayString

		#region GetEditControlRect
		/// <summary>
		/// The edit area starts at the subject's left plus the horizontal padding, or at this
		/// rect's left when there is no subject. A 2 pixel border is removed at top and bottom. For
		/// example, Top 50 and Height 20 give Top 52 and Height 16.
		/// </summary>
		internal Rectangle GetEditControlRect()
		{
			UltraMonthViewSingleBase control = (UltraMonthViewSingleBase)this.Control;

			int paddingLeft = this.Rect.Left + control.HorizontalActivityPadding;

			// search for the scheduleActivitySubjectUIElement -- this contains the titles
			for ( int i = 0; i < this.ChildElements.Count; i++ )
			{
				if ( this.ChildElements[i] is SingleDayAppointmentSubjectUIElement )
				{
					SingleDayAppointmentSubjectUIElement element = 
						(SingleDayAppointmentSubjectUIElement)this.ChildElements[i];

					paddingLeft = element.Rect.Left + control.HorizontalActivityPadding;
					break;
				}
			}

			int paddingTop = this.Rect.Top + 2; // 2 is the thickness of the border drawn around the
			// entire element

			int paddingHeight = this.Rect.Height - 4; // 2 is the thickness of the border drawn around the
			// entire element

			int paddingWidth = this.RectInsideBorders.Right - paddingLeft ;

			return new Rectangle(paddingLeft, paddingTop, paddingWidth, paddingHeight );
		}
		#endregion // GetEditControlRect
		#endregion Methods

		#region Properties

		#region Adjustable

		/// <summary>
		/// Indicates whether user is allowed to move and resize this element.
		/// </summary>
		public override bool Adjustable
		{
			get
			{
				if ( base.Adjustable == false )	
					return false;

				// Beyond the base rule, only all-day appointments are adjustable here.
				return this.Appointment.AllDayEvent;
			}
		}
		#endregion //Adjustable

		#region ShouldDisplayTooltip

		/// <summary>
		/// No tooltip while a mouse button is down, tooltips are off, the form is inactive, the
		/// appointment is all-day, the control is editing, or an activity is being dragged.
		/// Otherwise a tooltip shows when the text is not fully visible or the time range asks for
		/// one.
		/// </summary>
		internal bool ShouldDisplayTooltip
		{
			get
			{
				// don't display tool tips if the mouse is down
				if( System.Windows.Forms.Control.MouseButtons != MouseButtons.None)
				{
					return false;
				}
				
				UltraMonthViewSingleBase control = this.Control as UltraMonthViewSingleBase;

				if ( control.ShouldDisplayAppointmentTooltips == false )
				{
					return false;
				}

				if ( Utilities.IsControlOnActiveForm(control) == false )
				{
					return false;
				}

				if ( this.Appointment.AllDayEvent )
					return false;

				if ( control.IsInEditMode )
					return false;

                if (control.isDraggingActivity)
                    return false;

				EmbeddableUIElementBase textElement = this.GetDescendant( typeof( EmbeddableUIElementBase ) ) as EmbeddableUIElementBase;

				if ( textElement == null || !textElement.IsDataFullyVisible )
					return true;

				SingleDayAppointmentTimeRangeUIElement child = this.GetDescendant( typeof( SingleDayAppointmentTimeRangeUIElement ) ) as SingleDayAppointmentTimeRangeUIElement;

				if ( child == null || child.NeedsTooltip)
					return true;

				return false;

			}
		}
		#endregion // ShouldDisplayTooltip
		
		#region IsAccessibleElement

		/// <summary>
		/// Indicates whether the element can have a custom <see cref="AccessibilityInstance"/>.
		/// </summary>
		public override bool IsAccessibleElement
		{
			get
			{
				return true;
			}
		}
		
		#endregion // IsAccessibleElement

		#region AccessibilityInstance
		
		/// <summary>
		/// Gets the AccessibleObject for this instance.
		/// </summary>
		public override System.Windows.Forms.AccessibleObject AccessibilityInstance
		{
			get
			{
				// The accessible object is created once and cached for this element.
				if (this.accessibleObject == null)
				{
					// if this is the ultrimonthviewsingle, then we want to create an accessible object that
					// includes this object plus the inline editor object

					UltraMonthViewSingle mvsc = this.Control as UltraMonthViewSingle;

					if (mvsc != null)
					{
						// UltraMonthViewSingle builds an object that also covers the inline
						// editor.
						this.accessibleObject = mvsc.CreateAccessibilityInstance(this);
					}
					else
					{
						this.accessibleObject = new SingleDayAppointmentAccessibleObject(this).AccessibleObject;
					}
				}

				return this.accessibleObject;
			}
		}

		#endregion // AccessibilityInstance

		#region EditorAccessibilityObject

		/// <summary>
		/// Null unless this appointment is in edit mode and has an editor.
		/// </summary>
		internal System.Windows.Forms.AccessibleObject EditorAccessibilityObject
		{
			get
			{
				UltraMonthViewSingle control = this.Control as UltraMonthViewSingle;

				if ( control == null )
					return null;

				// only return if we are in edit mode
				if ( !control.EditorInfoProvider.IsActivityInEditMode(this.Appointment) )
					return null;

				EmbeddableEditorBase editor = control.EditorInfoProvider.GetEditor(this.Appointment);

				if ( editor == null )
					return null;
				else
				{
					return editor.CreateAccessibilityInstance( this.AccessibilityInstance, control.EmbeddableEditorOwner, this.Appointment );
				}
			}
		}

		#endregion // EditorAccessibilityObject

		#region UIRole
		/// <summary>
		/// Gets the <see cref="UIRole"/> that defines the appearance settings of the UI element.
		/// </summary>
		/// <seealso cref="Infragistics.Win.AppStyling.UIRole"/>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraScheduleControlBase scheduleControl = this.Control as UltraScheduleControlBase;
				UltraScheduleControlRoleBase scheduleControlRole = ( null != scheduleControl ) ? scheduleControl.ScheduleControlRole : null;
				// All-day appointments take their styling role from AllDayAppointment.
				ScheduleControlBaseApplicationStylingRole activityRole = this.Appointment.AllDayEvent
					? ScheduleControlBaseApplicationStylingRole.AllDayAppointment
					: ScheduleControlBaseApplicationStylingRole.Appointment;

				return scheduleControlRole.GetRole( activityRole );
			}
		}
		#endregion //UIRole

		#endregion // Properties

		#region SingleDayAppointmentAccessibleObject

		/// <summary>
		/// A custom AccessibleObject for an instance of a SingleDayAppointmentUIElement.
		/// </summary>
		public class SingleDayAppointmentAccessibleObject : AccessibleObjectWrapper
		{
			private SingleDayAppointmentUIElement singleDayAppointmentUIElement = null;

			/// <summary>
			/// Initializes a new instance of the <see cref="SingleDayAppointmentAccessibleObject"/> class.
			/// </summary>
			/// <param name="singleDayAppointmentUIElement"></param>
			public SingleDayAppointmentAccessibleObject(SingleDayAppointmentUIElement singleDayAppointmentUIElement)
			{
				if (singleDayAppointmentUIElement == null)
					throw new ArgumentNullException("singleDayAppointmentUIElement");

				this.singleDayAppointmentUIElement = singleDayAppointmentUIElement;
			}

			#region Bounds

			/// <summary>
			/// Gets the Bounds.
			/// </summary>
			public override Rectangle Bounds
			{
				get
				{
					Control control = this.singleDayAppointmentUIElement.Control;

					// Empty bounds when the control has no handle. State then reports the element
					// as Offscreen.
					if (control == null || !control.IsHandleCreated)
						return Rectangle.Empty;

					return control.RectangleToScreen(this.singleDayAppointmentUIElement.ClipRect);
				}
			}
			#endregion // Bounds

			#region GetChild
			/// <summary>
			/// Gets the child object at a specific index. Returns null if the object doesn't have a child at the index.
			/// </summary>
			/// <param name="index">Zero based index of the child.</param>
			/// <returns></returns>
			public override AccessibleObject GetChild(int index)
			{
				// The only possible child is the inline editor at index 0, and only while editing.
				if (index == 0)
				{
					return this.singleDayAppointmentUIElement.EditorAccessibilityObject;
				}
				
				return null;
			}
			#endregion // GetChild

			#region GetChildCount
			/// <summary>
			/// Returns the number of children.
			/// </summary>
			/// <returns></returns>
			public override int GetChildCount()
			{
				if (this.singleDayAppointmentUIElement.EditorAccessibilityObject != null)
					return 1;
				
				return 0;
			}
			#endregion // GetChildCount

			#region GetMarshallingControl
			/// <summary>
			/// Returns the control that should be marshalled for events
			/// </summary>
			/// <returns>The marshalling control</returns>
			protected override Control GetMarshallingControl()
			{
				return this.singleDayAppointmentUIElement.Control;
			}
			#endregion // GetMarshallingControl

			#region GetSelected
			/// <summary>
			/// Returns the selected child object. If this instance is selected, it will return a reference to itself. If a child is selected, it will return a reference to that child. If none are selected it will return null.
			/// </summary>
			/// <returns></returns>
			public override AccessibleObject GetSelected()
			{
				// Returns itself when selected, otherwise null.
				if ((this.State & AccessibleStates.Selected) != AccessibleStates.Selected)
					return null;
				
				return this.AccessibleObject;
			}
			#endregion // GetSelected

			#region Name
			/// <summary>
			/// Gets or sets the name of the element.
			/// </summary>
			public override string Name 
			{ 
				get 
				{
					string returnValue = base.Name;

					// An explicitly set name takes precedence over the built one.
					if (returnValue != null && returnValue.Length > 0)
						return returnValue;

					StringBuilder help = new StringBuilder();
					help.Append( "Appointment: " );
					help.Append( this.singleDayAppointmentUIElement.Appointment.Subject );
					help.Append( Environment.NewLine );
					help.Append( "From " );
					help.Append( this.singleDayAppointmentUIElement.Appointment.StartDateTime.ToShortTimeString() );
					help.Append( " to " );
					help.Append( this.singleDayAppointmentUIElement.Appointment.EndDateTime.ToShortTimeString() );

					return help.ToString();
				}			
				set 
				{
					base.Name = value;
				}
			}
			#endregion // Name

			#region Navigate
			/// <summary>
			/// Navigates to another accessible object.
			/// </summary>
			/// <param name="navdir">AccessibleNavigation value.</param>
			/// <returns></returns>
			public override AccessibleObject Navigate(AccessibleNavigation navdir)
			{
				IAccessibleDayUIElement dayElement = this.singleDayAppointmentUIElement.GetAncestor(typeof(IAccessibleDayUIElement)) as IAccessibleDayUIElement;

				// check to make sure we have a day element
				if (dayElement == null)
					return null;

				// Handle the Up and Down easily first
				AccessibleObject returnObject;
				// NavigateActivities moves between activities within the day. When it returns
				// null, the base handles navigation.
				returnObject = UltraMonthViewSingleBase.NavigateActivities( dayElement, this.singleDayAppointmentUIElement, navdir );
				if (returnObject != null)
					return returnObject;
				
				// if we don't have anything to do with Up or Down, let the base handle it without any children.
				return base.Navigate(navdir);
			}
			#endregion // Navigate

			#region Role
			/// <summary>
			/// Gets the Role.
			/// </summary>
			public override AccessibleRole Role
			{
				get
				{
					return AccessibleRole.Text;
				}
			}
			#endregion // Role

			#region Select
			/// <summary>
			/// Selects this element.
			/// </summary>
			/// <param name="flags"></param>
			public override void Select(AccessibleSelection flags)
			{
				ISelectionManager selectionManager = this.singleDayAppointmentUIElement.Control as ISelectionManager;

				// the selection is not changed when an appointment gets focus
				if (selectionManager == null)
					return;
			}
			#endregion // Select

			#region State

			/// <summary>
			/// Gets the State.
			/// </summary>
			public override AccessibleStates State 
			{ 
				get 
				{
					Appointment appt = this.singleDayAppointmentUIElement.Appointment;
					// Disabled takes precedence over invisible; selectable, focusable and selected
					// apply only when enabled and visible. Offscreen is added in every case when
					// the bounds are empty.
					AccessibleStates returnState = 0;

					UltraMonthViewSingleBase activityManager = this.singleDayAppointmentUIElement.Control as UltraMonthViewSingleBase;
					if (activityManager == null)
						return returnState;

					if (activityManager.Enabled == false)
					{
						returnState |= AccessibleStates.Unavailable;
					}
					else if (activityManager.Visible == false || appt.VisibleResolved == false)
					{
						returnState |= AccessibleStates.Invisible;
					}
					else
					{
						returnState |= AccessibleStates.Selectable;
						returnState |= AccessibleStates.Focusable;

						if (appt.Selected)
							returnState |= AccessibleStates.Selected;
						
						IEmbeddableEditorOwner contextEditOwner = 
							this.singleDayAppointmentUIElement.Control as IEmbeddableEditorOwner;

						if (contextEditOwner != null && contextEditOwner.IsActivityInEditMode(this.singleDayAppointmentUIElement.Appointment))
							returnState |= AccessibleStates.Focused;
					}

					if (this.Bounds.IsEmpty)
						returnState |= AccessibleStates.Offscreen;

					return returnState;
				}
			}
			#endregion // State

			#region Value

			/// <summary>
			/// Gets or sets the activity's value.
			/// </summary>
			public override string Value 
			{ 
				get 
				{
					return this.singleDayAppointmentUIElement.Appointment.Subject;
				}		
	
				set 
				{
					// Writing the accessible value changes the appointment's subject directly.
					this.singleDayAppointmentUIElement.Appointment.Subject = value;
				}
			}
			#endregion // Value
		}
		#endregion // SingleDayAppointmentAccessibleObject
	}
	#endregion // SingleDayAppointmentUIElement Class
}
