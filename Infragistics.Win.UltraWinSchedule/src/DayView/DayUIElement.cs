#region Using directives

using System;
using System.Collections;
using System.Text;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;

using Infragistics.Win.UltraWinSchedule;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win;

#endregion // Using directives

namespace Infragistics.Win.UltraWinSchedule.DayView
{
	/// <summary>
	/// UI element that represents a particular date in a <see cref="UltraDayView"/>
	/// </summary>
	public partial class DayUIElement : AdjustableUIElement
	{
		internal static readonly int MAX_TIME_SLOT_COLUMNS		= 64;
		internal static readonly int INTER_APPT_SPACING			= 4;

		private bool				isFirstVisibleDay			= false;
		private Owner				owner						= null;
		private InViewColumn		inViewColumn				= null;
		private int					origColumnCount				= 0;
		private int					resizeColumnCount			= 0;

		private DayUIElementAccessibleObject accessibleInstance	= null;

		#region Constructor

		/// <summary>
		/// Initializes a new <see cref="DayUIElement"/>
		/// </summary>
		/// <param name="parent">Parent element</param>
		/// <param name="isFirstVisibleDay">True if this element represents the first visible day</param>
		/// <param name="date">Logical date represented by this element</param>
		/// <param name="owner">The <see cref="Owner"/> represented by this element</param>
		public DayUIElement(UIElement parent, bool isFirstVisibleDay, DateTime date, Owner owner)
            : base(parent, true, false)
		{
			this.isFirstVisibleDay				= isFirstVisibleDay;
			this.PrimaryContext					= date;
			this.owner							= owner;
		}
		#endregion //Constructor

		#region Overrides

		/// <summary>
		/// Draws the background color for the element.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> containing parameters used for drawing the element.</param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
			// We don't want any element to draw the back color (ControlLight). Only the TimeSlotUIElement
			// should draw the back color for alternating rows. The appearance of the DayUIElement stems 
			// from that of the TimeSlotUIElement. Thus, check to see if there was any back color 
			// explicitly set from all those sources. Only if set, should we draw it.
			if ( drawParams.AppearanceData.HasPropertyBeenSet( AppearancePropFlags.BackColor ) )
				base.DrawBackColor( ref drawParams );
		}

		/// <summary>
		/// Returns the <see cref="Border3DSide"/> sides for this element
		/// </summary>
		public override Border3DSide BorderSides
		{
			get
			{
				return this.DayView.ViewStyleResolved == ViewStyle.Office2007 ?
					Border3DSide.All :
					(Border3DSide)0;
			}
		}

		/// <summary>
		/// Returns the <see cref="UIElementBorderStyle"/> for this element
		/// </summary>
		public override UIElementBorderStyle BorderStyle
		{
			get
			{
				return this.DayView.ViewStyleResolved == ViewStyle.Office2007 ?
					UIElementBorderStyle.Solid :
					UIElementBorderStyle.None;
			}
		}

		/// <summary>
		/// Draws the foreground for the element.
		/// </summary>
		/// <param name="drawParams">A <see cref="UIElementDrawParams"/> containing parameters used for drawing the element.</param>
		protected override void DrawForeground(ref UIElementDrawParams drawParams) 
		{
			// We don't want any element to draw the foreground. Only the TimeSlotUIElement
			// should draw the foreground for the time text.
		}

        /// <summary>
        /// Gets the AccessibleObject for the element to do the custom stuff for the element
        /// </summary>
        public override AccessibleObject AccessibilityInstance
        {
            get
            {
                if (this.accessibleInstance == null)
                {
                    AccessibleRole role = UltraDayView.DayViewAccessibleObject.AccessibleRole_DayUIElement;
                    Owner owner = this.Owner;
                    
                    // If no owner, don't include the brackets
                    string ownerText = owner == null ? string.Empty : $" [{owner.NameResolved}]"; 

                    string namePrefix = SR.GetString("DayUIElementAccessibleObject_DisplayName");
                    string namePart1 = Date.ToShortDateString();
                    string namePart2 = Date.ToLongDateString();

                    string name = $"{namePrefix}: {namePart1} {ownerText}"; 

                    this.accessibleInstance = new DayUIElementAccessibleObject(
                        this, role, namePart2, name);
                }

                return this.accessibleInstance.AccessibleObject;
            }
        }

        /// <summary>
        /// Gets a boolean indicating if the element is accssible or note
        /// </summary>
        public override bool IsAccessibleElement
        {
            get { return true; }
        }

		/// <summary>
		/// Returns whether the columns in the DayView can be resized through this element.
		/// </summary>
		public override bool Adjustable
		{
			get
			{
				UltraDayView				dayView						= this.DayView;

				if ( !dayView.AllowColumnResizingResolved )
					return false;

				int							visibleColumnCount			= dayView.InViewColumnCount;

				// Resizing makes sense when several columns show or some are scrolled out of view.
				// A single column showing the only logical column cannot change.
				return visibleColumnCount > 1 
					|| visibleColumnCount < dayView.LogicalColumnCount;
			}
		}
		/// <summary>
		/// Handles the resizing of columns in the day view.
		/// </summary>
		/// <param name="delta">Point representing the delta of the mouse movement</param>
		public override void ApplyAdjustment(System.Drawing.Point delta)
		{
			UltraDayView					dayView						= this.DayView;

			// Erase the rect indicating what column borders would be moved.
			this.InvertColumnBorders();
			
			// Find out the number of columns visible for that amount of movement
			int totalPossibleColumns = CalculateTotalPossibleColumns( dayView.GetColumnWidth(0) + delta.X );
			// We'll only apply the resize if the number of columns would have changed
			// so we don't have to modify the preferredColumnWidth if it wouldn't change anything.
			if ( totalPossibleColumns != this.origColumnCount )
			{
				// We need to make sure any column we move away from (those the current preferred
				// column width show) does not go off screen. So, store the date and owner
				// since these are the things that uniquely identify any one column.
				DateTime	date	= this.Date;
				// Date and owner are captured before the width change re-lays out the columns, so
				// this same column can be scrolled back into view.
				Owner		owner	= this.owner;

				// Only modify the preferred column width if the resize would actually
				// result in a different number of columns showing
				dayView.PreferredColumnWidth = dayView.GetColumnWidth(0) + delta.X;

				// Now that preferredColumnWidth has been changed, make sure we keep the original
				// element (date) in view
				dayView.EnsureColumnInView( date, owner, false );
			}

			// Reset everything
			this.resizeColumnCount = this.origColumnCount = 0;
		}
		/// <summary>
		/// Whether to draw the adjustment bar when sizing.
		/// </summary>
		protected override bool DrawAdjustmentBarWhileSizing
		{
			get 
			{
				return false; // Since this adjustable element is a border element
			}
		}
		/// <summary>
		/// Called to determine the allowable range of movement when resizing is invoked.
		/// </summary>
		/// <param name="point">Location of mouse down in screen coordinates</param>
		/// <param name="range">out- Allowed movement beyond current</param>
		public override void GetAdjustmentRange(System.Drawing.Point point, out UIElementAdjustmentRangeParams range)
		{
			UltraDayView					dayView						= this.DayView;
			MainUIElement					mainElement					= this.GetAncestor( typeof( MainUIElement ) ) as MainUIElement;
			System.Drawing.Rectangle		elementRect					= this.Rect;

			range = new UIElementAdjustmentRangeParams();

			// We want the left edge of this border to be within its current element (at most to its current left location)
			range.maxDeltaLeft		= -Math.Max( 0, dayView.GetColumnWidth( 0 ) - dayView.MinimumColumnWidth );

			// We want the left edge of this border to be within its the DayView control (at most to its current right location)
			range.maxDeltaRight		= Math.Max( 0, mainElement.RectInsideBorders.Right - elementRect.Right );

			// Store original number of columns and the number of columns that would result from 
			// a resize upon the specified width
			this.origColumnCount = this.resizeColumnCount = CalculateTotalPossibleColumns( dayView.GetColumnWidth( 0 ) );
			
			// The control is repainted before the inverted borders are drawn, so a pending paint
			// does not wipe them out.
			dayView.Update();
			
			// Mark the rects where the borders of the columns would be
			this.InvertColumnBorders();
		}
		/// <summary>
		/// Method to retrieve designated object from the implementor.
		/// </summary>
		/// <param name="type">Type of object to retrieve.</param>
		/// <param name="checkParentElementContexts">If true, will get the context from the element's ancestors if not found in itself.</param>
		/// <returns>The object requested or null if not found</returns>
		public override object GetContext( Type type, bool checkParentElementContexts ) 
		{
			// The owner is returned from this element, not from an ancestor, so descendants
			// resolve to the owner of this column.
			if ( typeof( Owner ).IsAssignableFrom( type ) && this.owner != null )
				return this.owner;

			return base.GetContext( type, checkParentElementContexts );
		}

		/// <summary>
		/// Returns the descendant element of the specified type that satisfies all the provided contexts
		/// </summary>
		/// <param name="type">Type of element to identify. Note that this method does not include the current element, only its descendants.</param>
		/// <param name="contexts">Array of one or more contexts that the identified element must have. Specify null if not context-dependent.</param>
		/// <returns>The first element of the specified type that implements all the specified contexts.</returns>
		public override UIElement GetDescendant( Type type, params object[] contexts )
		{
			// Matches itself when asked for its own type with exactly a date and an owner, in
			// either order. An omitted owner matches only an owner-less day.
			if ( UIElement.IsContextOfType(this, type)	&&
				 contexts != null
				 && contexts.Length == 2 )
			{
				object		context0		= contexts[ 0 ];
				object		context1		= contexts[ 1 ];

				DateTime	date			= context0 is DateTime ? (DateTime)context0 :
											  context1 is DateTime ? (DateTime)context1 : DateTime.MinValue;

				Owner		owner			= context0 is Owner  ? context0 as Owner : 
											  context1 is Owner  ? context1 as Owner : null;

				if ( date != DateTime.MinValue 
					 && date == this.Date
					 && owner == this.Owner )
				{
					return this;
				}
			}

			return base.GetDescendant(type, contexts);
		}

		/// <summary>
		/// Returns the application styling role of the element.
		/// </summary>
		public override Infragistics.Win.AppStyling.UIRole UIRole
		{
			get
			{
				UltraScheduleControlBase		control			= this.Control as UltraScheduleControlBase;
				UltraScheduleControlRoleBase	controlRole		= control != null ? control.ScheduleControlRole : null;

				ScheduleControlBaseApplicationStylingRole role = this.Date == DateTime.Today ?
					ScheduleControlBaseApplicationStylingRole.Today :
					ScheduleControlBaseApplicationStylingRole.Day;

				// controlRole is null when the control is not a schedule control, so this line
				// assumes that it is.
				return controlRole.GetRole( role );
			}
		}
		#endregion //Overrides

		#region Non-Public Overrides

		/// <summary>
		/// Called when we abort the resizing when moving left and right borders in day view.
		/// </summary>
		protected override void OnCaptureAborted()
		{
			// Erase the rect indicating what column borders would be moved.
			this.InvertColumnBorders();
			
			base.OnCaptureAborted();
		}

		/// <summary>
		/// Worker method used to determine when new X deltas are passed in
		/// </summary>
		/// <param name="newDeltaX">New delta</param>
		protected override void OnNewDeltaX( int newDeltaX )
		{
			// Determine number of columns with the increase or decrease in width
			int totalPossibleColumns = CalculateTotalPossibleColumns( this.DayView.GetColumnWidth( 0 ) + newDeltaX );

			// If the number of in-view columns changes, erase the borders of one group and refresh the other
			if ( totalPossibleColumns != this.resizeColumnCount )
			{
				// Erase those column borders
				this.InvertColumnBorders();
				// Update the resizeColumnCount
				this.resizeColumnCount = totalPossibleColumns;
				// Show the new column borders
				this.InvertColumnBorders();
			}
			
			base.OnNewDeltaX( newDeltaX );
		}
		/// <summary>
		/// Initialize appearance for this element. Mostly only border color appearance will initialize.
		/// </summary>
		/// <param name="appearance">Appearance object to resolve.</param>
		/// <param name="requestedProps">Requested appearance properties.</param>
		protected override void InitAppearance( ref AppearanceData appearance, ref AppearancePropFlags requestedProps )
		{
			UltraDayView				dayView						= this.DayView;

			dayView.ResolveDayAppearance( ref appearance, ref requestedProps, this.Date, this.Owner );

			base.InitAppearance( ref appearance, ref requestedProps );
 
			// Keep back color from influencing our appearance
			requestedProps &= ~AppearancePropFlags.BackColor;

			// Also, we don't want the border color to influence the color of our borders
			requestedProps &= ~AppearancePropFlags.BorderColor;
		}

		/// <summary>
		/// Positions the child time slots (and child selection overlays) and appointments.		
		/// </summary>
		protected override void PositionChildElements()
		{
			UIElementsCollection		oldElements					= this.ChildElements;

			// We want to bypass the cache of child elements because we want the code below to 
			// create all new elements because this day element may no longer represent the 
			// same date for which it created the children.
			//
			this.childElementsCollection = null;

			// Create the child time slot elements
			this.CreateTimeSlotElements( oldElements );

			// Create child appointments next
			this.CreateAppointmentElements( oldElements );

			// Create more items indicators for day element
			this.CreateMoreActivityIndicatorElements( oldElements );
		}
		#endregion // Non-Public Overrides

		#region Accessors

		/// <summary>
		/// Returns the represented date
		/// </summary>
		public DateTime Date
		{
			get 
			{
				// Since this day element represents a range onm the specified date, return the first date in the range
				return ( ( (DateTime)this.GetContext( typeof( DateTime ) ) ).Date );
			}
		}

		/// <summary>
		/// The owner associated with the element
		/// </summary>
		public Owner Owner
		{
			get
			{
				return this.owner;
			}
		}

		/// <summary>
		/// Returns the associated <see cref="UltraDayView"/>
		/// </summary>
		internal UltraDayView DayView
		{
			get
			{
				return (UltraDayView) this.Control;
			}
		}

		internal bool IsFirstVisibleDay
		{
			get
			{
				return this.isFirstVisibleDay;
			}
			set
			{
				this.isFirstVisibleDay = value;
			}
		}

		internal VisibleDay VisibleDay
		{
			get
			{
				UltraDayView	dayView = this.DayView;
				DateTime		date	= ( (DateTime)this.GetContext( typeof( DateTime ) ) ).Date;

				Debug.Assert( dayView != null
							  && dayView.VisibleDays.Contains( date ), "VisibleDay not found for this represented date!" );

				return dayView.VisibleDays[ date ];
			}
		}

		internal InViewColumn InViewColumn
		{
			get 
			{
				return this.inViewColumn;
			}
			set 
			{ 
				this.inViewColumn = value; 
			}
		}

		/// <summary>
		/// Returns the associated <see cref="AllDayEventAreaDayUIElement"/>.
		/// </summary>
		internal AllDayEventAreaDayUIElement AssociatedAllDayEventAreaDayElement
		{
			get
			{
				UltraDayView dayView = this.DayView;

				if ( dayView == null )
					return null;

				bool appointmentGroupingInEffect = dayView.IsAppointmentGroupingInEffect;
				DateTime date = this.Date;
				Owner owner = this.Owner;

				UIElement groupContainer = appointmentGroupingInEffect ? 
					this.GetAncestor( typeof(GroupUIElement) ) : 
					this.ControlElement;

				if ( groupContainer != null )
				{
					object[] allDayEventAreaDayElementContext = 
						appointmentGroupingInEffect ? 
						new object[] { date, owner } : 
						new object[] { date };

					AllDayEventAreaDayUIElement allDayEventAreaDayElement = 
						groupContainer.GetDescendant(
							typeof(AllDayEventAreaDayUIElement), 
							allDayEventAreaDayElementContext) as AllDayEventAreaDayUIElement;

					return allDayEventAreaDayElement;
				}

				return null;
			}
		}

		private int AppointmentPadding
		{
			get
			{
				return this.DayView.ViewStyleResolved == ViewStyle.Office2007 ?
					8 :
					TimeSlotUIElement.COLOR_BAR_WIDTH;
			}
		}
		#endregion //Accessors

		#region Methods

		internal void SetPrimaryContext( object context )
		{
			this.PrimaryContext = context;
		}

		internal void Initialize( DateTime date, Owner owner )
		{
			// The cached accessible object holds the old date and owner name, so it is rebuilt
			// after re-initialisation.
			this.accessibleInstance = null;

			this.PrimaryContext = date;
			this.owner = owner;
		}

		internal bool IsXCoordinateInElement( int xCoordinate )
		{
			System.Drawing.Rectangle	elementRect		= this.Rect;
			return elementRect.Contains( xCoordinate, elementRect.Top );
		}

		internal bool IsYCoordinateInElement( int yCoordinate )
		{
			System.Drawing.Rectangle	elementRect		= this.Rect;
			return elementRect.Contains( elementRect.Left, yCoordinate );
		}
		#endregion // Methods

		#region Private Methods

		private int CalculateTotalPossibleColumns( int columnWidth )
		{
			UltraDayView				dayView						= this.DayView;
			return dayView.GetInViewColumnCount( columnWidth );
		}

		private void CreateTimeSlotElements( UIElementsCollection oldElements )
		{
			UltraDayView				dayView						= this.DayView;
			System.Drawing.Rectangle	rect						= this.RectInsideBorders;

			// i counts rows on screen; createdElementIndex is the matching index into the full
			// slot list.
			for ( int i = 0, createdElementIndex = dayView.FirstVisibleTimeSlotIndex; i < dayView.TotalVisibleTimeSlots; i++, createdElementIndex++ )
			{
				// Get the old time slot (if any) and reuse it. Otherwise, create a new one
				TimeSlotUIElement oldTimeSlotUIElement = 
					UIElement.ExtractExistingElement(oldElements, typeof(TimeSlotUIElement), true) as TimeSlotUIElement;

				// Slot elements are recreated rather than reused while slots are being selected or
				// appointments dragged.
				if (	null == oldTimeSlotUIElement 
						|| dayView.IsStateActive( UltraDayViewState.SelectingTimeSlots ) 
						|| dayView.IsStateActive( UltraDayViewState.DraggingAppointments ) )
				{
					// We don't want to reuse the old element when we are in the middle of a selection or when dragging
					// action the scrolling doesn't update the cells correctly.
					oldTimeSlotUIElement = new TimeSlotUIElement( this, createdElementIndex, i == 0, this.IsFirstVisibleDay );
				}
				else
				{
					oldTimeSlotUIElement.Initialize( createdElementIndex, i == 0, this.IsFirstVisibleDay );
				}

				System.Drawing.Rectangle timeSlotRect = rect;
				timeSlotRect.Y		+= i * dayView.TimeSlotHeight;
				timeSlotRect.Height = dayView.TimeSlotHeight;

				Debug.Assert( timeSlotRect.Height != 0, "TimeSlot Height set to 0!" );

				oldTimeSlotUIElement.Rect = timeSlotRect;
				this.ChildElements.Add( oldTimeSlotUIElement );
			}
		}

		#region CreateAppointmentElements

		private void CreateAppointmentElements( UIElementsCollection oldElements )
		{
			UltraDayView				dayView						= this.DayView;
			UltraCalendarInfo			calInfo						= dayView.CalendarInfo;
			DateTime					logicalDate					= (DateTime)this.PrimaryContext;
			DateTime					startDate;
			DateTime					endDate;
			calInfo.GetLogicalDayExtent( logicalDate, out startDate, out endDate );
			System.Drawing.Rectangle	rect						= this.RectInsideBorders;
			bool						isOffice2007				= dayView.ViewStyleResolved == ViewStyle.Office2007;

			bool isGroupingInEffect		= DayViewGroupingStyle.NoGrouping != dayView.GroupingStyle;
			Owner owner					= this.Owner;

			// Initialize the appointment collection up front.
			//
			AppointmentsSubsetCollection appointments;
			if (dayView.IsPrint)
			{
				if (dayView.TotalVisibleTimeSlots == 0)
					return;

				DateTime firstSlotStartTime = dayView.FirstVisibleTimeSlot.StartTime;
				// Print range: the first visible slot's time of day is rebased onto whichever
				// calendar date of the logical day it falls in. When the logical day crosses
				// midnight, a slot earlier than the day's start belongs to the end date.
				if (firstSlotStartTime.TimeOfDay >= startDate.TimeOfDay)
				{
					startDate = startDate.Date;
					startDate = startDate.Add(dayView.FirstVisibleTimeSlot.StartTime.TimeOfDay);
				}
				else
				{
					startDate = endDate.Date;
					startDate = startDate.Add(dayView.FirstVisibleTimeSlot.StartTime.TimeOfDay);
				}

				TimeSlot lastSlot = dayView.TimeSlots[dayView.LastVisibleTimeSlotIndex];
				// A last slot that starts before the first slot wraps past midnight, so its end
				// time is rebased onto the logical day's end date.
				if (lastSlot.StartTime >= dayView.FirstVisibleTimeSlot.StartTime)
				{
					endDate = startDate.Date;
					endDate = endDate.Add(lastSlot.EndTime.TimeOfDay);
					// Add 1 minute to the end date time so appointments that overlap this range 
					// are also returned.
					//
					endDate = endDate.Add(new TimeSpan(TimeSpan.TicksPerMinute));
				}
				else
				{
					endDate = endDate.Date;
					endDate = endDate.Add(lastSlot.EndTime.TimeOfDay);
					// Add 1 minute to the end date time so appointments that overlap this range 
					// are also returned.
					//
					endDate = endDate.Add(new TimeSpan(TimeSpan.TicksPerMinute));
				}

				// Print needs all appointments for the entire grid range
				appointments = calInfo.GetAppointmentsInRange( startDate, endDate );
			}
			else
			{
				appointments = calInfo.GetDay( logicalDate.Date, true ).Appointments;
			}

			int visibleApptCount = 0;
			// Sized one larger than the collection so the auto-created appointment fits even when
			// every listed appointment is visible.
			ApptHelper[] apptHelpers = new ApptHelper[ appointments.Count + 1 ];
			Owner[] ownerArr = new Owner[] { owner };

			foreach (Appointment appt in appointments)
			{
				// Skip over invisible appointments.
				if (!appt.VisibleResolved)
					continue;

				if (isGroupingInEffect && !appt.IsAssociatedWithOwners(ownerArr))
					continue;

				if (dayView.DisplayAppointmentInAllDayEventArea(appt))
					continue;
	
				// The index cannot overrun here: at most appointments.Count entries are written in
				// this loop, and one spare entry remains for the auto-created one.
				apptHelpers[visibleApptCount] = new ApptHelper(dayView, appt, (DateTime)this.PrimaryContext);
				visibleApptCount++;
			}

			// Only the print path builds a fresh range collection, so only that one is disposed
			// here. The day's own collection is left alone.
			if (dayView.IsPrint)
				appointments.Dispose();

			// Add the auto-created appointment. Change it too.
			//
			Appointment autoCreatedAppt = dayView.AutoCreatedAppointment;
			if (null != autoCreatedAppt)
			{
				// See if it should be associated with the current owner based on the current
				// filtering criteria.
				//
				if (!isGroupingInEffect || autoCreatedAppt.IsAssociatedWithOwners(ownerArr))
				{
					// The auto-created appointment is not in the day's collection, so it is tested
					// against the logical day range before it is added. The range test is
					// inclusive at both ends.
					if (!dayView.DisplayAppointmentInAllDayEventArea(autoCreatedAppt) &&
						!(startDate > autoCreatedAppt.EndDateTime || endDate < autoCreatedAppt.StartDateTime))
					{
						apptHelpers[visibleApptCount] = new ApptHelper(dayView, autoCreatedAppt, (DateTime)this.PrimaryContext);
						visibleApptCount++;
					}
				}
			}

			if (visibleApptCount == 0)
				return;

			TimeSlotHelper[] timeSlotHelpers = new TimeSlotHelper[ dayView.TimeSlots.Count ];
			for ( int i = 0; i < dayView.TimeSlots.Count; i++ )
				timeSlotHelpers[ i ] = new TimeSlotHelper();
			
			// Work thru the appointments, determining the maximum needed number of columns
			for ( int i = 0; i < visibleApptCount; i++ )
			{
				ApptHelper ah = apptHelpers[ i ];

				int firstFreeColumnIndex = 0;
				for ( int timeSlotIndex = ah.StartingTimeSlot ; timeSlotIndex <= ah.EndingTimeSlot; timeSlotIndex++ )
				{
					// Returns -1 when all MAX_TIME_SLOT_COLUMNS are taken. The -1 is ignored by
					// the max above, so the appointment still gets column 0 in that case.
					int firstFreeColIndex = timeSlotHelpers[timeSlotIndex].GetFirstFreeColumn( ah, isOffice2007 );
					if ( firstFreeColumnIndex < firstFreeColIndex )
						firstFreeColumnIndex = firstFreeColIndex;
				}

				for ( int timeSlotIndex = ah.StartingTimeSlot; timeSlotIndex <= ah.EndingTimeSlot; timeSlotIndex++ )
				{
					timeSlotHelpers[timeSlotIndex].AddAppt( ah, firstFreeColumnIndex );
					// TimeSlotColumn stays -1 only for an appointment that spans no slot at all;
					// the layout pass below skips such appointments.
					ah.TimeSlotColumn = firstFreeColumnIndex;
				}
			}

			// Initialize the largest col counts for each appointment.
			//
			for ( int i = 0; i < visibleApptCount; i++ )
			{
				ApptHelper ah = apptHelpers[ i ];

				for ( int timeSlotIndex = ah.StartingTimeSlot; timeSlotIndex <= ah.EndingTimeSlot; timeSlotIndex++ )
					ah.SetLargestColumnCount( 
						timeSlotHelpers[ timeSlotIndex ].GetMaxUsedColumn( ah, isOffice2007 ) + 1 );
			}

			// Note that this algorithm is not 100% accurate, in that more passes would be needed here to do some
			// additional checks for appts that may be larger that the ones directly on a given appt
			//
			bool changeOccurred = false;
			do
			{
				changeOccurred = false;

				for ( int i = 0; i < visibleApptCount; i++ )
				{
					ApptHelper thisApptHelper = apptHelpers[ i ];

					for ( int timeSlotIndex = thisApptHelper.StartingTimeSlot; timeSlotIndex <= thisApptHelper.EndingTimeSlot; timeSlotIndex++ )
					{
						TimeSlotHelper th = timeSlotHelpers[ timeSlotIndex ];

						int maxUsedCol = th.GetMaxUsedColumn( thisApptHelper, isOffice2007 );

						for ( int k = 0; k <= maxUsedCol; k++ )
						{
							ApptHelper apptHelper = th.Appts[ k ];

							// See if the larget col count for this appt is less than the larget col count for this appt
							//
							if ( null != apptHelper
								 && thisApptHelper != apptHelper
								 && apptHelper.LargestColumnCount > thisApptHelper.LargestColumnCount
								 )
							{
								// Only the last comparison in the scan decides changeOccurred. A
								// raise that is followed by a non-raise in the same scan does not
								// force another pass.
								changeOccurred = thisApptHelper.SetLargestColumnCount( apptHelper.LargestColumnCount );
							}
						}
					}
				}
			}
			while ( changeOccurred );
			

			InViewColumn inViewColumn = this.InViewColumn;
			bool appointmentShadowVisibleResolved = dayView.AppointmentShadowVisibleResolved;
			int interApptSpacing = INTER_APPT_SPACING;

			/////////////////////////////////////////////////////////////////////////////
			// Create the appts in 2 iterations. First create the unselected appts and 
			// then the selected appts, so the borders of the selected appts are always showing.
			/////////////////////////////////////////////////////////////////////////////
			for ( int pass = 0; pass < 2; pass++ )
			{
				bool selectedElements = 0 == pass ? false : true;

				int indexStart, indexEnd, incr;
				if ( 0 == pass )
				{
					indexStart = 0;
					indexEnd  = visibleApptCount;
					incr = +1;
				}
				else
				{
					indexStart = visibleApptCount - 1;
					indexEnd = -1;
					incr = -1;
				}

				for ( int i = indexStart; i != indexEnd; i += incr )
				{
					ApptHelper ah = apptHelpers[ i ];

					if ( ah.Appt.Selected != selectedElements )
						continue;
					
					// Appointments lying wholly outside the scrolled slots are not created; they
					// only raise a more-items flag. Office2007 keeps the flag per column, other
					// styles keep it on the control. Column flags are read later by
					// CreateMoreActivityIndicatorElements, so that call must follow this one.
					if ( !ah.IsVisible )
					{
						if ( ah.EndingTimeSlot < dayView.FirstVisibleTimeSlotIndex )
						{
							if ( isOffice2007 )
								inViewColumn.ShowMoreItemsUpIndicator = true;
							else
								dayView.ShowMoreItemsUpIndicator	  = true;
						}
						else
						{
							if ( isOffice2007 )
								inViewColumn.ShowMoreItemsDownIndicator = true;
							else	
								dayView.ShowMoreItemsDownIndicator		= true;
						}

						continue;
					}
            
					if ( ah.TimeSlotColumn == -1 )
						continue;

					AppointmentUIElement apptElement = null;

					// We need to have separate elements for each appt segment since the max col
					// for each might be different.
					//
					if ( !dayView.IsStateActive( UltraDayViewState.ResizingAppointment ) )
						apptElement = 
							UIElement.ExtractExistingElement( oldElements, typeof(AppointmentUIElement), true ) 
							as AppointmentUIElement;
            
					if ( null == apptElement )
						apptElement = new AppointmentUIElement( this, ah.Appt );
					else
						apptElement.Initialize( ah.Appt );
    
					System.Drawing.Rectangle apptRect = rect;

					// Padding is subtracted before the split, and each later column is shifted by
					// INTER_APPT_SPACING. For example, with width 100, padding 8 and 2 columns,
					// the widths come from 92 and column 1 is shifted by the column-0 width plus
					// 4.
					int[] columWidths = GetAppointmentColumnWidths( apptRect.Width - this.AppointmentPadding, ah.LargestColumnCount );

					// Adjust the appts location and size due to where it is and how many total columns there are
					//
					if ( 0 != ah.TimeSlotColumn )
					{
						apptRect.X += this.GetWidthOfPreviousColumns( columWidths, ah.TimeSlotColumn );
					}

					if ( !isOffice2007 )
					{
						// Consider the time slot border too.
						apptRect.X     += 1;
						// This width change is discarded: the width is reassigned from the column
						// widths on the next statement.
						apptRect.Width -= 1;
					}

					apptRect.Width = columWidths[ ah.TimeSlotColumn ];
					apptRect.X    += interApptSpacing * ah.TimeSlotColumn;

					apptRect.Y += ( ah.StartingTimeSlot - dayView.FirstVisibleTimeSlotIndex ) * dayView.TimeSlotHeight;
					// Moves up one pixel so the appointment border overlaps the slot border line.
					apptRect.Y -= 1;

					int newTop;
					apptRect.Height = this.GetAppointmentHeight( ah, dayView, isOffice2007, out newTop );
					// Office2007 places by minute offsets instead of slot rows; newTop comes from
					// GetAppointmentHeight.
					if ( isOffice2007 )
						apptRect.Y = newTop;

					apptElement.Rect = apptRect;
    
					// Create the shadow elements next to the appt element.
					// 
					if ( isOffice2007 )
					{
						if ( appointmentShadowVisibleResolved )
							this.CreateAppointmentShadowElements( oldElements, apptElement, isOffice2007 );
					}

					this.ChildElements.Add( apptElement );

					if ( ah.Appt.Selected )
					{
						// In Office2007, locked appointments get no grab handles. Handles are
						// added only on edges that show a border, but an element is still pulled
						// from the old elements either way.
						if ( !isOffice2007 || !ah.Appt.LockedResolved )
						{
							// Create the indicator elements on top and bottom.
							//
							Border3DSide sides = apptElement.BorderSides;
							bool showTopIndicator = 
								( sides & Border3DSide.Top ) == Border3DSide.Top;
							bool showBottomIndicator =
								( sides & Border3DSide.Bottom ) == Border3DSide.Bottom;

							// Top indicator.
							//
							AppointmentSelectedUIElement selectedElement = 
								UIElement.ExtractExistingElement( oldElements, typeof(AppointmentSelectedUIElement), true ) as AppointmentSelectedUIElement;
							if ( null == selectedElement )
								selectedElement = new AppointmentSelectedUIElement( this, ah.Appt );
							else
								selectedElement.Appointment = ah.Appt;

							if ( isOffice2007 )
							{
								apptRect = apptElement.Rect;
								// Centres a square grab handle on the top edge: half above and
								// half below, centred horizontally.
								apptRect.Y -= ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE / 2;
								apptRect.X += ( apptElement.Rect.Width / 2 ) - ( ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE / 2 );
								apptRect.Width = ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE;
								apptRect.Height = ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE;
							}
							else
							{
								apptRect = apptElement.Rect;
								apptRect.Y -= TimeSlotUIElement.COLOR_BAR_WIDTH - 1;
								apptRect.Height = TimeSlotUIElement.COLOR_BAR_WIDTH;
							}

							selectedElement.Rect = apptRect;
							if ( showTopIndicator )
								this.ChildElements.Add( selectedElement );

							selectedElement = null;

							// Bottom indicator.
							//
							selectedElement = 
								UIElement.ExtractExistingElement( oldElements, typeof(AppointmentSelectedUIElement), true ) as AppointmentSelectedUIElement;
							if ( null == selectedElement )
								selectedElement = new AppointmentSelectedUIElement( this, ah.Appt );
							else
								selectedElement.Appointment = ah.Appt;

							if ( isOffice2007 )
							{
								apptRect = apptElement.Rect;
								apptRect.Y  = apptElement.Rect.Bottom - 1;
								apptRect.Y -= ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE / 2;
								apptRect.X += ( apptElement.Rect.Width / 2 ) - ( ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE / 2 );
								apptRect.Width = ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE;
								apptRect.Height = ScheduleDrawUtility.OFFICE2007_APPOINTMENT_GRAB_HANDLE_SIZE;
							}
							else
							{
								apptRect = apptElement.Rect;
								apptRect.Y  = apptRect.Bottom - 1;
								apptRect.Height = TimeSlotUIElement.COLOR_BAR_WIDTH;
							}

							selectedElement.Rect = apptRect;
							if ( showBottomIndicator )
								this.ChildElements.Add( selectedElement );
						}
					}
					else
					{
						if ( appointmentShadowVisibleResolved && !isOffice2007 )
							this.CreateAppointmentShadowElements( oldElements, apptElement, false );
					}
				}
			}
		}

		#endregion // CreateAppointmentElements

		#region CreateAppointmentShadowElements

		private void CreateAppointmentShadowElements( UIElementsCollection oldElements, AppointmentUIElement appointmentElement, bool isOffice2007 )
		{
			Appointment	appointment = appointmentElement.Appointment;

			if ( isOffice2007 )
			{
				AppointmentShadowUIElement shadowElement = 
					UIElement.ExtractExistingElement( oldElements, typeof(AppointmentShadowUIElement), true ) as AppointmentShadowUIElement;

				if ( null == shadowElement )
					shadowElement = new AppointmentShadowUIElement( this, appointment, UIElementShadowPosition.BottomAndRightEdge );
				else
					shadowElement.Initialize( appointment, UIElementShadowPosition.BottomAndRightEdge );

				shadowElement.Rect = AppointmentShadowUIElement.GetRect( appointmentElement, UIElementShadowPosition.BottomAndRightEdge );
				this.ChildElements.Add( shadowElement );
				return;
			}

			// Not Office2007, AppointmentShadowPosition is BottomEdge
			AppointmentShadowUIElement bottomEdgeElement = 
						UIElement.ExtractExistingElement( oldElements, typeof(AppointmentShadowUIElement), true ) as AppointmentShadowUIElement;

			if ( null == bottomEdgeElement )
				bottomEdgeElement = new AppointmentShadowUIElement( this, appointment, UIElementShadowPosition.BottomEdge );
			else
				bottomEdgeElement.Initialize( appointment, UIElementShadowPosition.BottomEdge );

			AppointmentShadowUIElement rightEdgeElement = 
						UIElement.ExtractExistingElement( oldElements, typeof(AppointmentShadowUIElement), true ) as AppointmentShadowUIElement;

			if ( null == rightEdgeElement )
				rightEdgeElement = new AppointmentShadowUIElement( this, appointment, UIElementShadowPosition.RightEdge );
			else
				rightEdgeElement.Initialize( appointment, UIElementShadowPosition.RightEdge );

			bottomEdgeElement.Rect = AppointmentShadowUIElement.GetRect( appointmentElement, UIElementShadowPosition.BottomEdge );
			rightEdgeElement.Rect = AppointmentShadowUIElement.GetRect( appointmentElement, UIElementShadowPosition.RightEdge );
			this.ChildElements.Add( bottomEdgeElement );
			this.ChildElements.Add( rightEdgeElement );
		}
		#endregion // CreateAppointmentShadowElements

		#region GetWidthOfPreviousColumns

		private int GetWidthOfPreviousColumns( int[] columWidths, int currentColumn )
		{
			int returnValue = 0;
			for ( int i = 0; i < currentColumn; i++ )
				returnValue += columWidths[ i ];

			return returnValue;
		}
		#endregion // GetWidthOfPreviousColumns

		#region GetAppointmentHeight

		private int GetAppointmentHeight( ApptHelper apptHelper, UltraDayView dayView, bool isOffice2007, out int top )
		{
			top = 0;

			Appointment appointment = apptHelper.Appt;
			if ( appointment == null )
				return 0;

			int height			= 0;
			int timeSlotHeight	= dayView.TimeSlotHeight;

			// Classic style uses whole-slot rows, clipped at the last visible slot. For example,
			// slots 4..6 at 20 px give 60 px.
			if ( !isOffice2007 )
			{
				// Don't extend the appointment beyond the last visible time slot
				int lastTimeSlot = Math.Min( apptHelper.EndingTimeSlot, dayView.LastVisibleTimeSlotIndex );
				height = ( lastTimeSlot - apptHelper.StartingTimeSlot + 1 ) * timeSlotHeight;
			}
			else
			{
				int					timeSlotInterval	= (int)dayView.TimeSlotInterval;
				UltraCalendarInfo	calInfo				= dayView.CalendarInfo;
				DateTime			apptStart			= appointment.StartDateTime;
				DateTime			apptEnd				= appointment.EndDateTime;
				// Office2007 uses a minute-accurate height. For example, 30-minute slots 20 px
				// high give 0.667 px per minute, so a 45-minute appointment is 30 px.
				double				pixelsPerMinute		= (double)timeSlotHeight / (double)timeSlotInterval;

				TimeSlot			startingTimeSlot	= dayView.TimeSlots[ apptHelper.StartingTimeSlot ];
				TimeSlotUIElement	firstSlotElement	= this.GetDescendant( typeof(TimeSlotUIElement), dayView.FirstVisibleTimeSlot ) as TimeSlotUIElement;
				TimeSlot			lastVisibleSlot		= dayView.TimeSlots[ dayView.LastVisibleTimeSlotIndex ];
				TimeSlotUIElement	lastSlotElement		= this.GetDescendant( typeof(TimeSlotUIElement), lastVisibleSlot ) as TimeSlotUIElement;

				bool startsInView			= apptStart >= firstSlotElement.StartDateTime && apptStart < lastSlotElement.EndDateTime;
				bool startsBeforeView		= !startsInView && apptStart < firstSlotElement.StartDateTime;
				// An appointment that began on an earlier calendar date is drawn from the logical
				// day's start, offset above the first visible slot.
				bool startsOnEarlierDate	= apptStart.Date < firstSlotElement.StartDateTime.Date;

				DateTime dayStart	= this.Date;
				DateTime dayEnd		= dayStart;
				calInfo.GetLogicalDayExtent( this.Date, out dayStart, out dayEnd );

				int minutes = 0;

				if ( startsOnEarlierDate )
				{
					if ( firstSlotElement != null )
					{
						// The appointment is clipped to the start of the logical day
						apptStart	= dayStart;
						// Minutes between the clipped start and the first visible slot set how far
						// above that slot the top lies.
						minutes		= (int)firstSlotElement.StartDateTime.Subtract( apptStart ).TotalMinutes;
						top			= firstSlotElement.Rect.Top - (int)( minutes * pixelsPerMinute );
					}
				}
				else if ( startsInView )
				{
					TimeSlotUIElement startingSlotElement = this.GetDescendant( typeof(TimeSlotUIElement), startingTimeSlot ) as TimeSlotUIElement;
					if ( startingSlotElement != null )
					{
						minutes = (int)apptStart.Subtract( startingSlotElement.StartDateTime ).TotalMinutes;

						bool isLastTimeSlot = startingTimeSlot.Index == dayView.TimeSlots.Count - 1;
						// In the last slot the minute offset is dropped. This pairs with the
						// rounding of starts inside the last slot in DoDateRangesIntersect.
						top = startingSlotElement.Rect.Top + ( isLastTimeSlot ? 0 : (int)( minutes * pixelsPerMinute ) );
					}
				}
				else if ( startsBeforeView && firstSlotElement != null )
				{
					minutes	= (int)firstSlotElement.StartDateTime.Subtract( apptStart ).TotalMinutes;
					top		= firstSlotElement.Rect.Top - (int)( minutes * pixelsPerMinute );
				}

				// Clip the appointment to the end of the logical day
				bool endsAfterDay = apptEnd > dayEnd;
				if ( endsAfterDay )
					apptEnd = dayEnd;

				int durationMinutes = (int)apptEnd.Subtract( apptStart ).TotalMinutes;
				height = (int)( durationMinutes * pixelsPerMinute );

				// Adds 5 px to an appointment clipped at the day's end.
				if ( endsAfterDay )
					height += 5;
			}

			// Never shorter than one slot, so short or zero-length appointments stay clickable.
			return Math.Max( height, timeSlotHeight );
		}
		#endregion // GetAppointmentHeight

		#region InvertColumnBorders

		/// <summary>
		/// This is an XOR-style toggle: calling it twice with the same resizeColumnCount erases
		/// what the first call drew. Callers pair the calls, and the count must not change between
		/// a draw and its erase.
		/// </summary>
		private void InvertColumnBorders()
		{
			// Make sure there's something to invert
			if ( this.resizeColumnCount < 1 )
				return;

			UltraDayView				dayView			= this.DayView;
			MainUIElement				mainElement		= this.GetAncestor( typeof( MainUIElement ) ) as MainUIElement;
			if ( null == mainElement )
				return;

			System.Drawing.Rectangle	borderRect		= this.Rect;
			
			// We want to show the borders across the remaining area of the day
			System.Drawing.Rectangle	remainingRect	= mainElement.RectInsideBorders;
			remainingRect.X += dayView.TimeSlotDescriptorAreaMetrics.ContainerWidth;
			remainingRect.Width = dayView.DayAreaWidth;

			// Get this borders dimensions, but modify the width and height in terms of showing just borders
			// We want them to cover the remaining rectangle by three pixels (so two are on both sides)
			borderRect.Width	= 2;
			// Height is computed before Y moves, so it spans from the day area's top to this
			// element's bottom.
			borderRect.Height	= borderRect.Bottom - remainingRect.Top;
			borderRect.Y		= remainingRect.Y;
			
			// Given the number of possible columns that would result, draw that many borders
			// We won't show the left border in this batch
			for ( int i = 1; i <= this.resizeColumnCount; i++ )
			{
				// Border i sits at the right edge of column i out of resizeColumnCount equal
				// columns, moved 2 px left. For example, with a width of 600, 3 columns and a left
				// of 50, the borders fall at 248, 448 and 648.
				borderRect.X = remainingRect.Left - 2 + ( ( remainingRect.Width * i ) / this.resizeColumnCount );
				this.InvertRect( borderRect );
			}
		}
		#endregion // InvertColumnBorders

		#region CreateMoreActivityIndicatorElements

		private void CreateMoreActivityIndicatorElements( UIElementsCollection oldElements )
		{
			UltraDayView				dayView = this.DayView;

			// Office2007 uses indicators instead of the uparrow or downarrow in the status bar
			if ( dayView.ViewStyleResolved != ViewStyle.Office2007 )
				return;

			System.Drawing.Rectangle	rect				= this.RectInsideBorders;
			InViewColumn				inViewColumn		= this.InViewColumn;
			VisibleDay					visibleDay			= this.VisibleDay;
			// Indicators sit 5 px from the right edge, centred vertically in the first or last
			// visible slot row.
			System.Drawing.Size			elementSize			= Office2007MoreItemsIndicatorUIElement.elementSize;
			int							timeSlotHeight		= dayView.TimeSlotHeight;
		
			if ( inViewColumn.ShowMoreItemsUpIndicator )
			{
				Office2007MoreItemsIndicatorUIElement oldElement = UIElement.ExtractExistingElement( oldElements, typeof(Office2007MoreItemsIndicatorUIElement), true ) as Office2007MoreItemsIndicatorUIElement;
				if ( null == oldElement )
					oldElement = new Office2007MoreItemsIndicatorUIElement( this, true, visibleDay.Date );
				else
					oldElement.Initialize( true, visibleDay.Date );

				System.Drawing.Rectangle	elementRect		= rect;

				elementRect.Size = elementSize;
				elementRect.X = rect.Right - ( elementSize.Width + 5 );
				elementRect.Y = rect.Top + ( ( timeSlotHeight / 2 ) - elementSize.Height / 2 );

				oldElement.Rect = elementRect;

				this.ChildElements.Add( oldElement );
			}

			if ( inViewColumn.ShowMoreItemsDownIndicator )
			{
				Office2007MoreItemsIndicatorUIElement oldElement = UIElement.ExtractExistingElement( oldElements, typeof(Office2007MoreItemsIndicatorUIElement), true ) as Office2007MoreItemsIndicatorUIElement;
				if ( null == oldElement )
					oldElement = new Office2007MoreItemsIndicatorUIElement( this, false, visibleDay.Date );
				else
					oldElement.Initialize( false, visibleDay.Date );

				System.Drawing.Rectangle	elementRect		= rect;

				elementRect.Size = elementSize;
				elementRect.X = rect.Right - ( elementSize.Width + 5 );
				elementRect.Y = rect.Bottom - ( ( timeSlotHeight / 2 ) + elementSize.Height / 2 );

				oldElement.Rect = elementRect;

				this.ChildElements.Add( oldElement );
			}
		}
		#endregion // CreateMoreActivityIndicatorElements
		#endregion //Private Methods

		#region ApptHelper

		private class ApptHelper
		{
			internal UltraDayView	DayView;
			internal Appointment	Appt;
			internal int			StartingTimeSlot;
			internal int			EndingTimeSlot;
			internal int			TotalTimeSlots;
			internal int			StartTimeOffset				= 0;
			internal int			EndTimeOffset				= 0;
			internal int			TimeSlotColumn				= -1;
			private  int			largestColumnCount			= 0;

			#region Constructor

			internal ApptHelper( UltraDayView dayView, Appointment appt, DateTime date )
			{
				this.DayView = dayView;
				this.Appt = appt;
				this.SetStartingAndEndingTimeSlots( date );
				this.TotalTimeSlots = this.EndingTimeSlot - this.StartingTimeSlot + 1;
			}
			#endregion //Constructor

			#region Methods

			#region SetStartingAndEndingTimeSlots

			private void SetStartingAndEndingTimeSlots( DateTime date )
			{
				// Get the first time slot that the appt occurs on
				int startingTimeSlot = 0, endingTimeSlot = 0;
				this.DayView.GetTimeSlotIndexForAppointmentOnDate( this.Appt, date, out startingTimeSlot, out endingTimeSlot );
				UltraDayView dayView = DayView;
				UltraCalendarInfo calInfo = dayView.CalendarInfo;

				this.StartingTimeSlot = startingTimeSlot;
				this.EndingTimeSlot = endingTimeSlot;

				int startTimeOffset = 0, endTimeOffset = 0;

				bool isOffice2007 = dayView.ViewStyleResolved == ViewStyle.Office2007;
				if ( isOffice2007 )
				{
					// Minute offsets are measured from the logical day's start. The end offset has
					// one minute taken off, so an appointment ending exactly where another starts
					// does not count as overlapping. Both offsets are floored at 0.
					DateTime logDay = date.Add( calInfo.LogicalDayOffset );
					DateTime startTime = this.Appt.StartDateTime;

					TimeSpan diff = startTime.Subtract( logDay );
					startTimeOffset = Math.Max(0, (int)diff.TotalMinutes);

					diff = this.Appt.EndDateTime.Subtract( logDay );
					endTimeOffset = Math.Max(0, (int)(diff.TotalMinutes - 1));
				}

				this.StartTimeOffset = startTimeOffset;
				this.EndTimeOffset = endTimeOffset;
			}
			#endregion // SetStartingAndEndingTimeSlots
			#endregion //Methods

			#region Properties

			#region IsVisible

			internal bool IsVisible
			{
				get 
				{
					// Visible if any slot it spans is visible.
					for ( int i = this.StartingTimeSlot; i <= this.EndingTimeSlot; i++ )
						if ( this.DayView.TimeSlots[i].IsVisible )
							return true;

					return false;
				}
			}
			#endregion // IsVisible

			#region LargestColumnCount
			
			internal int LargestColumnCount
			{
				get{ return this.largestColumnCount; }
			}

			/// <summary>
			/// Only raises the value; it returns true only when the value grew, which drives the
			/// propagation loop.
			/// </summary>
			internal bool SetLargestColumnCount( int value )
			{
				if ( value > this.largestColumnCount )
				{
					this.largestColumnCount = value;
					return true;
				}

				return false;
			}
			#endregion // LargestColumnCount
			#endregion //Properties
		}
		#endregion // ApptHelper

		#region TimeSlotHelper

		private class TimeSlotHelper
		{
			#region Member Variables

			private ApptHelper[]			appts					= null;
			private int						maxIndex				= 0;

			#endregion // Member Variables

			#region Accessors

			#region Appts

			internal ApptHelper[] Appts
			{
				get
				{
					// The array is allocated on first write. GetMaxUsedColumn's Office2007 branch
					// reads the field directly and expects AddAppt to have run first.
					if ( null == this.appts )
						this.appts = new ApptHelper[ MAX_TIME_SLOT_COLUMNS ];

					return this.appts;
				}
			}
			#endregion // Appts
			#endregion // Accessors

			#region Methods

			#region AddAppt

			internal void AddAppt( ApptHelper appt, int index )
			{
				if ( index > maxIndex )
				{
					this.maxIndex = index;
				}

				this.Appts[index] = appt;
			}
			#endregion // AddAppt

			#region GetMaxUsedColumn

			internal int GetMaxUsedColumn( ApptHelper apptHelper, bool isOffice2007 )
			{
				if ( isOffice2007 )
				{
					// Office2007 counts the other appointments here that actually overlap
					// apptHelper in minutes, not just those sharing the slot.
					int count = 0;
					for(int i = 0; i < DayUIElement.MAX_TIME_SLOT_COLUMNS; i++)
					{
						if(this.appts[i] != null && this.appts[i] != apptHelper && DayUIElement.TimeSlotHelper.DoDateRangesIntersect(this.appts[i], apptHelper))
						{
							count++;
						}
					}
					return count;
				}

				// Outside Office2007 this is the highest column index ever used in this slot,
				// whoever is asking.
				return maxIndex;
			}
			#endregion // GetMaxUsedColumn

			#region GetFirstFreeColumn
			internal int GetFirstFreeColumn( ApptHelper apptHelper, bool isOffice2007 )
			{
				if ( null == this.appts )
					return 0;

				for ( int i = 0; i < DayUIElement.MAX_TIME_SLOT_COLUMNS; i++ )
				{
					if ( null == this.appts[ i ] )
						return i;

					// Office2007 may stack a non-overlapping appointment in an occupied column of
					// the same slot.
					if(isOffice2007 && DayUIElement.TimeSlotHelper.DoDateRangesIntersect(this.appts[i], apptHelper) == false)
						return i;
				}

				Debug.Assert( false, "Cannot find first available column to draw appointment in!!!" );

				// Just in case
				return -1;
			}
			#endregion // GetFirstFreeColumn

			#region DoDateRangesIntersect
			internal static bool DoDateRangesIntersect( ApptHelper x, ApptHelper y )
			{
				if(x == null || y == null)
					return false;

				if(x == y)
					return false;

				int xStart = x.StartTimeOffset;
				int xEnd = x.EndTimeOffset;

				int yStart = y.StartTimeOffset;
				int yEnd = y.EndTimeOffset;

				// Each range is stretched to at least one slot length. For example, with a
				// 30-minute interval, a 10-minute appointment at offset 60 covers 60..89.
				int timeSlotMinutes = (int)x.DayView.TimeSlotInterval - 1;
				int offsetDiff = xStart + timeSlotMinutes;

				xEnd = Math.Max(xEnd, offsetDiff);

				offsetDiff = yStart + timeSlotMinutes;
				yEnd = Math.Max(yEnd, offsetDiff);

                // If an appointment starts within the time range of the last slot...round up
                // this beginning time to the begining point of the last slot. If this occurs without rounding
                // the beginning of an appt (e.g. 4:20 when TSI is 60) the appointment would start in the 
                // 4:00 slot. Ideally it should be assigned to the 4:15 slot.

                int timeSlotStart = 0, timeSlotEnd = 0;
                DayUIElement.TimeSlotHelper.GetLastTimeSlotOffsets(x.DayView, out timeSlotStart, out timeSlotEnd);

	            // A start inside the last slot is snapped to that slot's start, so both ranges are
	            // compared on the slot the appointment is drawn in.
	            if(xStart > timeSlotStart && xStart <= timeSlotEnd)
                    xStart = timeSlotStart;

	            if(yStart > timeSlotStart && yStart <= timeSlotEnd)
		            yStart = timeSlotStart;

				// start within the other
				if(yStart >= xStart && yStart <= xEnd)
					return true;
				// end within the other
				if(yEnd >= xStart && yEnd <= xEnd)
					return true;

				// start within the other
				if(xStart >= yStart && xStart <= yEnd)
					return true;
				// end within the other
				if(xEnd >= yStart && xEnd <= yEnd)
					return true;

				return false;
			}
			#endregion // DoDateRangesIntersect

			#region GetLastTimeSlotOffsets
			internal static void GetLastTimeSlotOffsets(UltraDayView dayView, out int startTime, out int endTime)
			{
				startTime = endTime = 0;

				UltraCalendarInfo calInfo = dayView.CalendarInfo;
				TimeSpan logicalDayDuration = calInfo.LogicalDayDuration;

				TimeSlotsCollection slots = dayView.TimeSlots;
				int count = slots.Count;

				TimeSlot lastTimeSlot = slots[count - 1];
				TimeSpan lastTimeSlotDuration = lastTimeSlot.TimeSpanned;

				endTime = (int)logicalDayDuration.TotalMinutes;
				// Offsets of the last slot from the logical day's start. For example, a 24 h day
				// with a 30-minute last slot gives 1410..1440.
				startTime = endTime - (int)lastTimeSlotDuration.TotalMinutes;
			}
			#endregion // GetLastTimeSlotOffsets
			#endregion // Methods
		}
		#endregion // TimeSlotHelper

        #region DayUIElementAccessibleObject

        internal class DayUIElementAccessibleObject : UIElementAccessibleObject
        {
            #region Member Variables

            private DayUIElement dayElement;

            #endregion  // Member Variables

            #region Constructor

            public DayUIElementAccessibleObject(DayUIElement dayElement, AccessibleRole role, string name, string description)
                : base(dayElement, role, name, description)
            {
                if (dayElement == null)
                    throw new ArgumentNullException("dayElement");

                this.dayElement = dayElement;
            }

            #endregion  // Constructor

            #region Methods


            #region GetChild

            public override AccessibleObject GetChild(int index)
            {
                int count;
                UIElement[] elements;
                this.GetAccessibleChildrenHelper(out elements, out count);

                // An index outside the range returns null rather than throwing.
                UIElement element = index >= 0 && index < count ? elements[index] : null;
                if (element == null)
                    return null;

                return element.AccessibilityInstance;
            }

            #endregion  // GetChild

            #region GetChildCount

            public override int GetChildCount()
            {
                int count;
                UIElement[] elements;
                this.GetAccessibleChildrenHelper(out elements, out count);

                return count;
            }

            #endregion  // GetChildCount

            #region GetAccessibleChildrenHelper

            private void GetAccessibleChildrenHelper(out UIElement[] elements, out int count)
            {
                ArrayList timeSlots = UltraDayView.DayViewAccessibleObject.GetChildUIElements(this.dayElement, typeof(TimeSlotUIElement));
                ArrayList appointments = UltraDayView.DayViewAccessibleObject.GetChildUIElements(this.dayElement, typeof(AppointmentUIElement));
                ArrayList moreItems = UltraDayView.DayViewAccessibleObject.GetChildUIElements(this.dayElement, typeof(Office2007MoreItemsIndicatorUIElement));

                // Children are ordered slots first, then appointments, then indicators; GetChild
                // indices follow this order.
                ArrayList allChildElements = new ArrayList(timeSlots.Count + appointments.Count + moreItems.Count);
                allChildElements.AddRange(timeSlots);
                allChildElements.AddRange(appointments);
                allChildElements.AddRange(moreItems);

                elements = (UIElement[])allChildElements.ToArray(typeof(UIElement));
                count = elements.Length;
            }

            #endregion  // GetAccessibleChildrenHelper

            #region GetFocused

            public override AccessibleObject GetFocused()
            {
                return null;
            }

            #endregion  // GetFocused

            #region GetSelected

            public override AccessibleObject GetSelected()
            {
                return null;
            }

            #endregion  // GetSelected

            #region Parent

            public override AccessibleObject Parent
            {
                get
                {
                    UltraDayView dayView = this.dayElement.DayView;
                    if (dayView == null)
                        return null;

                    bool isGroupingInEffect = dayView.IsAppointmentGroupingInEffect;
                    // The accessible parent is the group when appointments are grouped, otherwise
                    // the day view element.
                    UIElement parent = isGroupingInEffect
                        ? this.dayElement.GetAncestor(typeof(GroupUIElement))
                        : this.dayElement.GetAncestor(typeof(UltraDayViewUIElement));

                    if (parent == null)
                        return null;

                    return parent.AccessibilityInstance;
                }
            }

            #endregion  // Parent

            #region Select

            public override void Select(AccessibleSelection flags)
            {
            }

            #endregion  // Select

            #region State

            public override AccessibleStates State
            {
                get
                {
                    AccessibleStates states = new AccessibleStates();

                    UltraDayView dayView = dayElement.DayView;
                    if (dayView == null)
                        return states;

                    if (!dayView.Visible)
                        states |= AccessibleStates.Invisible;

                    UltraCalendarInfo calendarInfo = dayView.CalendarInfo;
                    if (calendarInfo.IsDateDisabled(this.dayElement.Date))
                        states |= AccessibleStates.Unavailable;

                    if (this.dayElement.Adjustable)
                        states |= AccessibleStates.Sizeable;

                    // An empty Bounds is treated as scrolled off screen.
                    if (this.Bounds.IsEmpty)
                        states |= AccessibleStates.Offscreen;
                    
                    return states;
                }
            }

            #endregion  // State

            #region Navigate

            public override AccessibleObject Navigate(AccessibleNavigation navdir)
            {
                UltraDayView dayView = this.dayElement.DayView;
                if (dayView == null || dayView.UIElement == null)
                    return null;

                UIElement element = null;
                int index = -1;
                ArrayList elements;
                switch (navdir)
                {
                    case AccessibleNavigation.FirstChild:
                    case AccessibleNavigation.LastChild:
                        elements = UltraDayView.DayViewAccessibleObject.GetChildUIElements(this.dayElement, typeof(TimeSlotUIElement));
                        if (elements != null && elements.Count > 0)
                        {
                            index = navdir == AccessibleNavigation.FirstChild ? 0 : elements.Count - 1;
                            element = elements[index] as TimeSlotUIElement;
                        }
                        break;

                    case AccessibleNavigation.Previous:
                    case AccessibleNavigation.Next:
                    case AccessibleNavigation.Left:
                    case AccessibleNavigation.Right:
                        UIElement containerElement = dayView.UIElement;
                        if (containerElement != null)
                        {
                            ArrayList allDayElements = new ArrayList();
                            // Left and right, or previous and next, move through every day element
                            // under the control in the order they are collected. Nothing is
                            // returned at either end.
                            UltraDayView.DayViewAccessibleObject.GetDescendantUIElements(containerElement, typeof(DayUIElement), ref allDayElements, true);

                            int currentIndex = allDayElements.IndexOf(this.dayElement);
                            bool isBackward =
                                navdir == AccessibleNavigation.Left ||
                                navdir == AccessibleNavigation.Previous;

                            index = isBackward ? currentIndex - 1 : currentIndex + 1;
                            if (index >= 0 && index < allDayElements.Count)
                            {
                                element = allDayElements[index] as DayUIElement;
                            }
                        }
                        break;

                    case AccessibleNavigation.Up:
                        // Up goes to the matching all-day area cell of the same date, and of the
                        // same owner when grouping is on.
                        element = this.dayElement.AssociatedAllDayEventAreaDayElement;
                        break;
                }

                if (element == null)
                    return null;

                return element.AccessibilityInstance;
            }

            #endregion  // Navigate

            #endregion // Methods
        }

        #endregion  // DayUIElementAccessibleObject
	}
}
